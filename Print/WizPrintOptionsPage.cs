/*
 * Lets the user pick a printer, adjust page setup, start the system add-printer tool, and choose
 * what to print: the current work-area image, every project image, or the image files in a folder.
 * The three radio buttons decide what the thumbnail view shows, and OnWizardNext turns the checked
 * thumbnails into DrawImages entries. Those entries are an empty string for the current image,
 * thumbnail indices as text for project images, or full paths for folder files. Several handlers
 * call m_localizer without a null check, so Localize has to run before them. Printer installation
 * runs on a worker thread, and the printer list is refilled on the UI thread afterwards.
 */
namespace Bradanor.SA.Print
{
    using System;
    using System.IO;
    using Bradanor.SA.Core;
    using System.ComponentModel;
    using System.Windows.Forms;
    using Bradanor.SA.Gui;
    using System.Collections;
    using Bradanor.SA.IO;
    using System.Drawing;
    using System.Globalization;
    using System.Runtime.InteropServices;
    using System.Drawing.Printing;
    using System.Drawing.Drawing2D;
    using System.Diagnostics;
    using System.Threading;
    using System.Text;

    /// <summary>
    /// Summary description for WizPrintOptionsPage.
    /// </summary>
    public class WizPrintOptionsPage : UserControl, ILocalizable, IWizardPage
	{
		
		private SkinButton prnOptionsBtn;
        private Bradanor.SA.Core.WorkArea m_workArea = null;
		/// <summary>
		/// Backing list for DrawImages, created in the constructor; ClearDrawImages relies on it
		/// being non-null.
		/// </summary>
		private ArrayList	m_images;
		/// <summary>
		/// True while a worker thread waits on installPrnProc; it blocks a second launch, and
		/// Dispose kills the process when it is set.
		/// </summary>
		private bool		m_bInstallPrnStarted = false;
		/// <summary>
		/// Set up in InitializeComponent to run rundll32 with the shell's AddPrinter shortcut.
		/// </summary>
		private Process installPrnProc;
		private System.ComponentModel.IContainer components;

		[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Auto)]
		private struct DEVNAMES 
		{
			public short dnDriverOffset;
			public short dnDeviceOffset;
			public short dnOutputOffset;
			public short dnDefault;
		}

		private Bradanor.SA.IO.Localizer	m_localizer = null;
		private System.Windows.Forms.ToolTip toolTip;
		private GradientPanel gradientPanel;
		private SkinCombo printersCombo;
		private SkinButton browseBtn;
		private SkinEdit catalogTextBox;
		private SkinRadioButton selCatalogBtn;
		private SkinRadioButton curImageBtn;
		private SkinButton prnInstallBtn;
		private SkinLabel selPaperLabel;
		private SkinLabel instPrinterLabel;
		private SkinButton selAllBtn;
		private SkinLabel howPrnLabel;
		private SkinLabel imageLabel;
		private ThumbView customListView;
		private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
		private System.Windows.Forms.PageSetupDialog pageSetupDialog;
		private System.Drawing.Printing.PrintDocument printDocument;
		private SkinRadioButton allImagesBtn;
		

		public WizPrintOptionsPage()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// User painting with double buffering lets OnPaintBackground tile the skin image
			// without flicker.
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
			UpdateStyles();
			DrawImages = new ArrayList();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );

			// A still-running add-printer tool is killed when the page is disposed, after base
			// disposal.
			if(m_bInstallPrnStarted)
				installPrnProc.Kill();

		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(WizPrintOptionsPage));
			this.howPrnLabel = new Bradanor.SA.Gui.SkinLabel();
			this.printersCombo = new Bradanor.SA.Gui.SkinCombo();
			this.selPaperLabel = new Bradanor.SA.Gui.SkinLabel();
			this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
			this.pageSetupDialog = new System.Windows.Forms.PageSetupDialog();
			this.printDocument = new System.Drawing.Printing.PrintDocument();
			this.prnOptionsBtn = new Bradanor.SA.Gui.SkinButton();
			this.installPrnProc = new System.Diagnostics.Process();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.gradientPanel = new Bradanor.SA.Gui.GradientPanel();
			this.allImagesBtn = new Bradanor.SA.Gui.SkinRadioButton();
			this.customListView = new Bradanor.SA.Gui.ThumbView();
			this.selAllBtn = new Bradanor.SA.Gui.SkinButton();
			this.browseBtn = new Bradanor.SA.Gui.SkinButton();
			this.catalogTextBox = new Bradanor.SA.Gui.SkinEdit();
			this.selCatalogBtn = new Bradanor.SA.Gui.SkinRadioButton();
			this.curImageBtn = new Bradanor.SA.Gui.SkinRadioButton();
			this.imageLabel = new Bradanor.SA.Gui.SkinLabel();
			this.prnInstallBtn = new Bradanor.SA.Gui.SkinButton();
			this.instPrinterLabel = new Bradanor.SA.Gui.SkinLabel();
			((System.ComponentModel.ISupportInitialize)(this.howPrnLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.printersCombo)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.selPaperLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.prnOptionsBtn)).BeginInit();
			this.gradientPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.allImagesBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.customListView)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.selAllBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.browseBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.catalogTextBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.selCatalogBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.curImageBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.imageLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.prnInstallBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.instPrinterLabel)).BeginInit();
			this.SuspendLayout();
			// 
			// howPrnLabel
			// 
			this.howPrnLabel.BackColor = System.Drawing.Color.Transparent;
			this.howPrnLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.howPrnLabel.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(98)), ((System.Byte)(139)), ((System.Byte)(48)));
			this.howPrnLabel.Location = new System.Drawing.Point(4, 3);
			this.howPrnLabel.Name = "howPrnLabel";
			this.howPrnLabel.Size = new System.Drawing.Size(228, 16);
			this.howPrnLabel.TabIndex = 3;
			this.howPrnLabel.Text = "How printer need to select:";
			// 
			// printersCombo
			// 
			this.printersCombo.Anchor = ((System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Left) 
|System.Windows.Forms.AnchorStyles.Top);
			this.printersCombo.BackColor = System.Drawing.SystemColors.Window;
			this.printersCombo.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.printersCombo.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.printersCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.printersCombo.DropDownWidth = 240;
			this.printersCombo.ExpandButtonNormal = ((System.Drawing.Image)(resources.GetObject("printersCombo.ExpandButtonNormal")));
			this.printersCombo.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.printersCombo.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(98)), ((System.Byte)(139)), ((System.Byte)(48)));
			this.printersCombo.IntegralHeight = false;
			this.printersCombo.ItemHeight = 26;
			this.printersCombo.Location = new System.Drawing.Point(4, 21);
			this.printersCombo.Name = "printersCombo";
			this.printersCombo.Size = new System.Drawing.Size(230, 32);
			this.printersCombo.TabIndex = 4;
			this.printersCombo.MouseDown += new System.Windows.Forms.MouseEventHandler(this.prnOptionsBtn_MouseDown);
			this.printersCombo.SelectedIndexChanged += new System.EventHandler(this.printersCombo_SelectedIndexChanged);
			this.printersCombo.MouseEnter += new System.EventHandler(this.prnOptionsBtn_MouseEnter);
			this.printersCombo.MouseLeave += new System.EventHandler(this.prnOptionsBtn_MouseLeave);
			// 
			// selPaperLabel
			// 
			this.selPaperLabel.Anchor = ((System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Left) 
|System.Windows.Forms.AnchorStyles.Top);
			this.selPaperLabel.BackColor = System.Drawing.Color.Transparent;
			this.selPaperLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.selPaperLabel.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(98)), ((System.Byte)(139)), ((System.Byte)(48)));
			this.selPaperLabel.Location = new System.Drawing.Point(0, 63);
			this.selPaperLabel.Name = "selPaperLabel";
			this.selPaperLabel.Size = new System.Drawing.Size(136, 16);
			this.selPaperLabel.TabIndex = 6;
			this.selPaperLabel.Text = "Select paper:";
			// 
			// pageSetupDialog
			// 
			this.pageSetupDialog.Document = this.printDocument;
			// 
			// printDocument
			// 
			this.printDocument.OriginAtMargins = true;
			// 
			// prnOptionsBtn
			// 
			this.prnOptionsBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.prnOptionsBtn.BackColor = System.Drawing.Color.Transparent;
			this.prnOptionsBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.prnOptionsBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.prnOptionsBtn.ForeColor = System.Drawing.Color.White;
			this.prnOptionsBtn.Location = new System.Drawing.Point(143, 56);
			this.prnOptionsBtn.LockResize = false;
			this.prnOptionsBtn.Name = "prnOptionsBtn";
			this.prnOptionsBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("prnOptionsBtn.NormalSkin")));
			this.prnOptionsBtn.ShowShadow = false;
			this.prnOptionsBtn.Size = new System.Drawing.Size(89, 32);
			this.prnOptionsBtn.TabIndex = 11;
			this.prnOptionsBtn.Text = "Print Options";
			this.prnOptionsBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.prnOptionsBtn.Click += new System.EventHandler(this.prnOptionsBtn_Click);
			this.prnOptionsBtn.MouseEnter += new System.EventHandler(this.prnOptionsBtn_MouseEnter);
			this.prnOptionsBtn.MouseLeave += new System.EventHandler(this.prnOptionsBtn_MouseLeave);
			this.prnOptionsBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.prnOptionsBtn_MouseDown);
			// 
			// installPrnProc
			// 
			this.installPrnProc.StartInfo.Arguments = "shell32.dll,SHHelpShortcuts_RunDLL AddPrinter";
			this.installPrnProc.StartInfo.FileName = "rundll32.exe";
			this.installPrnProc.SynchronizingObject = this;
			// 
			// toolTip
			// 
			this.toolTip.Active = false;
			// 
			// gradientPanel
			// 
			this.gradientPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
|System.Windows.Forms.AnchorStyles.Left) 
|System.Windows.Forms.AnchorStyles.Right)));
			this.gradientPanel.Caption = null;
			this.gradientPanel.CenterBackground = false;
			this.gradientPanel.Controls.Add(this.allImagesBtn);
			this.gradientPanel.Controls.Add(this.customListView);
			this.gradientPanel.Controls.Add(this.selAllBtn);
			this.gradientPanel.Controls.Add(this.browseBtn);
			this.gradientPanel.Controls.Add(this.catalogTextBox);
			this.gradientPanel.Controls.Add(this.selCatalogBtn);
			this.gradientPanel.Controls.Add(this.curImageBtn);
			this.gradientPanel.CornerRadius = 10;
			this.gradientPanel.EndColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(229)), ((System.Byte)(178)));
			this.gradientPanel.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
			this.gradientPanel.HorizontalScroll = false;
			this.gradientPanel.InnerShadow = false;
			this.gradientPanel.Location = new System.Drawing.Point(0, 136);
			this.gradientPanel.Name = "gradientPanel";
			this.gradientPanel.ShadowAnchors = System.Windows.Forms.AnchorStyles.None;
			this.gradientPanel.ShadowStyle = Bradanor.SA.Gui.ShadowStyle.Bottom;
			this.gradientPanel.ShowShadow = true;
			this.gradientPanel.Size = new System.Drawing.Size(233, 400);
			this.gradientPanel.StartColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(229)), ((System.Byte)(178)));
			this.gradientPanel.TabIndex = 12;
			this.gradientPanel.VerticalScroll = false;
			// 
			// allImagesBtn
			// 
			this.allImagesBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
|System.Windows.Forms.AnchorStyles.Right)));
			this.allImagesBtn.BackColor = System.Drawing.Color.Transparent;
			this.allImagesBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.allImagesBtn.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.allImagesBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.allImagesBtn.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(98)), ((System.Byte)(139)), ((System.Byte)(48)));
			this.allImagesBtn.Location = new System.Drawing.Point(8, 24);
			this.allImagesBtn.Name = "allImagesBtn";
			this.allImagesBtn.Size = new System.Drawing.Size(219, 24);
			this.allImagesBtn.TabIndex = 20;
			this.allImagesBtn.Text = "All images in project";
			this.allImagesBtn.MouseEnter += new System.EventHandler(this.prnOptionsBtn_MouseEnter);
			this.allImagesBtn.MouseLeave += new System.EventHandler(this.prnOptionsBtn_MouseLeave);
			this.allImagesBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.prnOptionsBtn_MouseDown);
			this.allImagesBtn.CheckedChanged += new System.EventHandler(this.allImages_CheckedChanged);
			// 
			// customListView
			// 
			this.customListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
|System.Windows.Forms.AnchorStyles.Left) 
|System.Windows.Forms.AnchorStyles.Right)));
			this.customListView.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(229)), ((System.Byte)(178)));
			this.customListView.Checkboxes = true;
			this.customListView.CornerRadius = 10;
			this.customListView.EndColor = System.Drawing.Color.Transparent;
			this.customListView.FirstVisibleRow = 0;
			this.customListView.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(98)), ((System.Byte)(139)), ((System.Byte)(48)));
			this.customListView.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.customListView.LoadFromDirectory = false;
			this.customListView.Location = new System.Drawing.Point(0, 104);
			this.customListView.Name = "customListView";
			this.customListView.Scrollable = false;
			this.customListView.Size = new System.Drawing.Size(232, 256);
			this.customListView.StartColor = System.Drawing.Color.Transparent;
			this.customListView.TabIndex = 19;
			this.customListView.ThumbBackImage = ((System.Drawing.Image)(resources.GetObject("customListView.ThumbBackImage")));
			this.customListView.ThumbTextAlign = System.Drawing.ContentAlignment.BottomCenter;
			// 
			// selAllBtn
			// 
			this.selAllBtn.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.selAllBtn.BackColor = System.Drawing.Color.Transparent;
			this.selAllBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.selAllBtn.Enabled = false;
			this.selAllBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.selAllBtn.ForeColor = System.Drawing.Color.DarkGreen;
			this.selAllBtn.Location = new System.Drawing.Point(17, 364);
			this.selAllBtn.LockResize = false;
			this.selAllBtn.Name = "selAllBtn";
			this.selAllBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("selAllBtn.NormalSkin")));
			this.selAllBtn.ShowShadow = false;
			this.selAllBtn.Size = new System.Drawing.Size(194, 25);
			this.selAllBtn.TabIndex = 18;
			this.selAllBtn.Tag = "";
			this.selAllBtn.Text = "Select all";
			this.selAllBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.selAllBtn.Click += new System.EventHandler(this.selAllBtn_Click);
			this.selAllBtn.MouseEnter += new System.EventHandler(this.prnOptionsBtn_MouseEnter);
			this.selAllBtn.MouseLeave += new System.EventHandler(this.prnOptionsBtn_MouseLeave);
			this.selAllBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.prnOptionsBtn_MouseDown);
			// 
			// browseBtn
			// 
			this.browseBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.browseBtn.BackColor = System.Drawing.Color.Transparent;
			this.browseBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.browseBtn.Enabled = false;
			this.browseBtn.Location = new System.Drawing.Point(185, 69);
			this.browseBtn.LockResize = false;
			this.browseBtn.Name = "browseBtn";
			this.browseBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("browseBtn.NormalSkin")));
			this.browseBtn.ShowShadow = false;
			this.browseBtn.Size = new System.Drawing.Size(40, 32);
			this.browseBtn.TabIndex = 16;
			this.browseBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.browseBtn.Click += new System.EventHandler(this.folderBtn_Click);
			this.browseBtn.MouseEnter += new System.EventHandler(this.prnOptionsBtn_MouseEnter);
			this.browseBtn.MouseLeave += new System.EventHandler(this.prnOptionsBtn_MouseLeave);
			this.browseBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.prnOptionsBtn_MouseDown);
			// 
			// catalogTextBox
			// 
			this.catalogTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
|System.Windows.Forms.AnchorStyles.Right)));
			this.catalogTextBox.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(188)), ((System.Byte)(200)), ((System.Byte)(113)));
			this.catalogTextBox.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.catalogTextBox.Enabled = false;
			this.catalogTextBox.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.catalogTextBox.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(98)), ((System.Byte)(139)), ((System.Byte)(48)));
			this.catalogTextBox.Location = new System.Drawing.Point(8, 69);
			this.catalogTextBox.Name = "catalogTextBox";
			this.catalogTextBox.Size = new System.Drawing.Size(175, 32);
			this.catalogTextBox.TabIndex = 15;
			this.catalogTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.catalogTextBox.MouseEnter += new System.EventHandler(this.prnOptionsBtn_MouseEnter);
			this.catalogTextBox.MouseLeave += new System.EventHandler(this.prnOptionsBtn_MouseLeave);
			this.catalogTextBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.prnOptionsBtn_MouseDown);
			// 
			// selCatalogBtn
			// 
			this.selCatalogBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
|System.Windows.Forms.AnchorStyles.Right)));
			this.selCatalogBtn.BackColor = System.Drawing.Color.Transparent;
			this.selCatalogBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.selCatalogBtn.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.selCatalogBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.selCatalogBtn.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(98)), ((System.Byte)(139)), ((System.Byte)(48)));
			this.selCatalogBtn.Location = new System.Drawing.Point(8, 44);
			this.selCatalogBtn.Name = "selCatalogBtn";
			this.selCatalogBtn.Size = new System.Drawing.Size(219, 24);
			this.selCatalogBtn.TabIndex = 14;
			this.selCatalogBtn.Text = "From selected catalog";
			this.selCatalogBtn.MouseEnter += new System.EventHandler(this.prnOptionsBtn_MouseEnter);
			this.selCatalogBtn.MouseLeave += new System.EventHandler(this.prnOptionsBtn_MouseLeave);
			this.selCatalogBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.prnOptionsBtn_MouseDown);
			this.selCatalogBtn.CheckedChanged += new System.EventHandler(this.selCatalogBtn_CheckedChanged);
			// 
			// curImageBtn
			// 
			this.curImageBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
|System.Windows.Forms.AnchorStyles.Right)));
			this.curImageBtn.BackColor = System.Drawing.Color.Transparent;
			this.curImageBtn.Checked = true;
			this.curImageBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.curImageBtn.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.curImageBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.curImageBtn.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(98)), ((System.Byte)(139)), ((System.Byte)(48)));
			this.curImageBtn.Location = new System.Drawing.Point(8, 3);
			this.curImageBtn.Name = "curImageBtn";
			this.curImageBtn.Size = new System.Drawing.Size(219, 24);
			this.curImageBtn.TabIndex = 13;
			this.curImageBtn.TabStop = true;
			this.curImageBtn.Text = "Current image";
			this.curImageBtn.MouseEnter += new System.EventHandler(this.prnOptionsBtn_MouseEnter);
			this.curImageBtn.MouseLeave += new System.EventHandler(this.prnOptionsBtn_MouseLeave);
			this.curImageBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.prnOptionsBtn_MouseDown);
			this.curImageBtn.CheckedChanged += new System.EventHandler(this.curImageBtn_CheckedChanged);
			// 
			// imageLabel
			// 
			this.imageLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
|System.Windows.Forms.AnchorStyles.Right)));
			this.imageLabel.BackColor = System.Drawing.Color.Transparent;
			this.imageLabel.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.imageLabel.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(98)), ((System.Byte)(139)), ((System.Byte)(48)));
			this.imageLabel.Location = new System.Drawing.Point(8, 120);
			this.imageLabel.Name = "imageLabel";
			this.imageLabel.Size = new System.Drawing.Size(216, 16);
			this.imageLabel.TabIndex = 13;
			this.imageLabel.Text = "I  m  a  g  e";
			this.imageLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// prnInstallBtn
			// 
			this.prnInstallBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.prnInstallBtn.BackColor = System.Drawing.Color.Transparent;
			this.prnInstallBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.prnInstallBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.prnInstallBtn.ForeColor = System.Drawing.Color.White;
			this.prnInstallBtn.Location = new System.Drawing.Point(144, 88);
			this.prnInstallBtn.LockResize = false;
			this.prnInstallBtn.Name = "prnInstallBtn";
			this.prnInstallBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("prnInstallBtn.NormalSkin")));
			this.prnInstallBtn.ShowShadow = false;
			this.prnInstallBtn.Size = new System.Drawing.Size(89, 32);
			this.prnInstallBtn.TabIndex = 10;
			this.prnInstallBtn.Text = "Install";
			this.prnInstallBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.prnInstallBtn.Click += new System.EventHandler(this.prnInstallBtn_Click);
			this.prnInstallBtn.MouseEnter += new System.EventHandler(this.prnOptionsBtn_MouseEnter);
			this.prnInstallBtn.MouseLeave += new System.EventHandler(this.prnOptionsBtn_MouseLeave);
			this.prnInstallBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.prnOptionsBtn_MouseDown);
			// 
			// instPrinterLabel
			// 
			this.instPrinterLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
|System.Windows.Forms.AnchorStyles.Right)));
			this.instPrinterLabel.BackColor = System.Drawing.Color.Transparent;
			this.instPrinterLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.instPrinterLabel.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(98)), ((System.Byte)(139)), ((System.Byte)(48)));
			this.instPrinterLabel.Location = new System.Drawing.Point(2, 97);
			this.instPrinterLabel.Name = "instPrinterLabel";
			this.instPrinterLabel.Size = new System.Drawing.Size(136, 16);
			this.instPrinterLabel.TabIndex = 14;
			this.instPrinterLabel.Text = "Install printer:";
			// 
			// WizPrintOptionsPage
			// 
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(229)), ((System.Byte)(178)));
			this.Controls.Add(this.instPrinterLabel);
			this.Controls.Add(this.imageLabel);
			this.Controls.Add(this.gradientPanel);
			this.Controls.Add(this.printersCombo);
			this.Controls.Add(this.prnOptionsBtn);
			this.Controls.Add(this.prnInstallBtn);
			this.Controls.Add(this.selPaperLabel);
			this.Controls.Add(this.howPrnLabel);
			this.Name = "WizPrintOptionsPage";
			this.Size = new System.Drawing.Size(234, 536);
			this.Load += new System.EventHandler(this.WizPrintOptionsPage_Load);
			((System.ComponentModel.ISupportInitialize)(this.howPrnLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.printersCombo)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.selPaperLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.prnOptionsBtn)).EndInit();
			this.gradientPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.allImagesBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.customListView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.selAllBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.browseBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.catalogTextBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.selCatalogBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.curImageBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.imageLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.prnInstallBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.instPrinterLabel)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		private void folderBtn_Click(object sender, System.EventArgs e)
		{
			// The browser opens at the folder already shown in the text box.
			folderBrowserDialog.SelectedPath = catalogTextBox.Text;
			if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
			{
				catalogTextBox.Text = folderBrowserDialog.SelectedPath;
				IniListViewFromCatalog();
				selAllBtn.Text =  m_localizer.GetString(XmlNodes.WizPrintOptionsPage_btSelAllCatText);
				// A non-null Tag means the next selAllBtn click checks every thumbnail; see
				// selAllBtn_Click.
				selAllBtn.Tag = 1;
			}	
				
		}

		private void WizPrintOptionsPage_Load(object sender, System.EventArgs e)
		{
			printersCombo.BringToFront();
			catalogTextBox.BringToFront();
			printersCombo.Items.Clear();
			// A new PrinterSettings carries the default printer's name, so the default printer
			// becomes the selected entry.
			PrinterSettings settings = new PrinterSettings();
			for (int i = 0; i < PrinterSettings.InstalledPrinters.Count; i++)
			{
				string name = PrinterSettings.InstalledPrinters[i];
				printersCombo.Items.Add(name);
				if (settings.PrinterName == name)
					printersCombo.SelectedIndex = i;
			}
			string strPath = Path.GetDirectoryName(Application.ExecutablePath);
			// The trailing backslash is trimmed so that a root such as "C:\" gives
			// "C:\Data\ImageOut" rather than a doubled separator.
			if (strPath.EndsWith(@"\"))
				strPath = strPath.Substring(0, strPath.Length - 1);
			string strFolder = strPath + @"\Data\ImageOut";
			if (!Directory.Exists(strFolder))
				Directory.CreateDirectory(strFolder);
			catalogTextBox.Text = strFolder;
			// Margins are in hundredths of an inch: 39 is about 0.39 in, or about 9.9 mm on each
			// side.
			pageSetupDialog.PageSettings.Margins = new Margins(39, 39, 39, 39);
		}

		private void prnOptionsBtn_Click(object sender, System.EventArgs e)
		{
			try
			{
				// With no printer selected there is nothing for the dialog to set up, so only a
				// warning is shown.
				if (printersCombo.SelectedIndex == -1)
				{
					if(null != m_localizer)
						MessageShower.ShowWarningOK( m_localizer.GetString(XmlNodes.WizPrintOptionsPage_DialogPrinterWarningText));
					return;
				}
				
				// The dialog's printer is synced with the combo so that it opens on the printer
				// the user chose here.
				if(pageSetupDialog.PrinterSettings.PrinterName != printersCombo.SelectedItem.ToString())
				{
					pageSetupDialog.PrinterSettings.PrinterName = printersCombo.SelectedItem.ToString();
				}
				
				// On metric regions the margins are converted from hundredths of an inch to
				// hundredths of a millimetre before the Windows dialog opens. For example, 39 becomes
				// about 99, which the dialog shows as 9.9 mm. Mono's dialog takes and returns
				// hundredths of an inch and converts for display itself, so there nothing is converted.
				if (RegionInfo.CurrentRegion.IsMetric && System.Type.GetType("Mono.Runtime") == null)
				{
					Margins margins = PrinterUnitConvert.Convert(pageSetupDialog.PageSettings.Margins, PrinterUnit.Display, PrinterUnit.HundredthsOfAMillimeter);
					pageSetupDialog.PageSettings.Margins = margins;
				}
                DialogResult res = pageSetupDialog.ShowDialog();
				if (res == DialogResult.OK)
				{
					// The user may pick another printer inside the dialog; reselecting it here
					// fires printersCombo_SelectedIndexChanged, which updates printDocument. If no
					// entry matches, the old selection stays.
					for (int j = 0; j < printersCombo.Items.Count; j++)
					{
						string strPrinterName = printersCombo.Items[j].ToString();
						if (pageSetupDialog.PrinterSettings.PrinterName == strPrinterName)
							printersCombo.SelectedIndex = j;
					}
				}
				else
				{
					// On cancel, the earlier conversion is undone so the stored margins are back
					// in hundredths of an inch; otherwise the next opening would convert 99 again,
					// to about 251.
					if (RegionInfo.CurrentRegion.IsMetric && System.Type.GetType("Mono.Runtime") == null)
					{
						Margins margins = PrinterUnitConvert.Convert(pageSetupDialog.PageSettings.Margins, PrinterUnit.HundredthsOfAMillimeter, PrinterUnit.Display);
						pageSetupDialog.PageSettings.Margins = margins;
					}
				}
			}
			catch (Exception ex)
			{
				MessageShower.ShowInformOK(ex.Message);
			}
		}

		/// <summary>
		/// Runs both when this radio is checked and when it is unchecked, so it also keeps the
		/// folder and select-all controls in step with the whole group.
		/// </summary>
		private void curImageBtn_CheckedChanged(object sender, System.EventArgs e)
		{
			catalogTextBox.Enabled = selCatalogBtn.Checked;
			selAllBtn.Enabled = selCatalogBtn.Checked || allImagesBtn.Checked ;
			browseBtn.Enabled = selCatalogBtn.Checked;
			ClearDrawImages();
			// In current-image mode the preview is the view's background image rather than a
			// thumbnail item.
			if (m_workArea != null && curImageBtn.Checked)
			{
				// Fit to size as needed
				customListView.Scrollable = false;

				Image img = m_workArea.CreateFlatImage();
				customListView.BackgroundImage = img;
				customListView.ClearItems();
				if (img != null)
				{
					// The empty string is the DrawImages marker for the current image, the same
					// one OnWizardNext adds.
					DrawImages.Add(string.Empty);
				}
			}
			else
			{
				// Leaving current-image mode, or having no work area, drops the preview.
				customListView.BackgroundImage = null;
			}
		}

		internal bool AllImages
		{
			get 
			{ 
				return allImagesBtn.Checked; 
			}
		}

		internal bool CurrentImage
		{
			get 
			{ 
				return curImageBtn.Checked; 
			}
		}

		internal bool FromCatalog 
		{ 
			get
			{
				return selCatalogBtn.Checked;
			}
		}

		private void allImages_CheckedChanged(object sender, System.EventArgs e)
		{
            ClearDrawImages();
			catalogTextBox.Enabled = selCatalogBtn.Checked;
			selAllBtn.Enabled = selCatalogBtn.Checked || allImagesBtn.Checked ;
			browseBtn.Enabled = selCatalogBtn.Checked;
			// The project thumbnails are rebuilt each time this mode is entered, so they reflect
			// the work area as it is now.
			if (m_workArea != null && allImagesBtn.Checked)
			{
				customListView.Scrollable = true;
				IniListViewFromProject();
			}
			else
			{
				customListView.BackgroundImage = null;
				// Leaving this mode resets selAllBtn so that its next click checks all thumbnails.
				selAllBtn.Text =  m_localizer.GetString(XmlNodes.WizPrintOptionsPage_btSelAllCatText);
				selAllBtn.Tag = 1;
			}
		}

		/// <summary>
		/// Enabled states are not set here; the handler of whichever radio button this selection
		/// unchecks updates them.
		/// </summary>
		private void selCatalogBtn_CheckedChanged(object sender, System.EventArgs e)
		{
			if (m_workArea != null && selCatalogBtn.Checked)
			{
				customListView.Scrollable = true;
				IniListViewFromCatalog();
			}
			else
			{
				customListView.BackgroundImage = null;
				selAllBtn.Text =  m_localizer.GetString(XmlNodes.WizPrintOptionsPage_btSelAllCatText);
				selAllBtn.Tag = 1;
			}
		}

		/// <summary>
		/// Print targets produced by OnWizardNext; the meaning of each entry depends on the radio
		/// button that was checked, as described at the top.
		/// </summary>
		public ArrayList DrawImages
		{
			get 
			{ 
				return m_images;
			}
			set 
			{
				m_images = value;
            }
		}

		private void IniListViewFromProject()
		{
			// Indices in the view define the entries OnWizardNext records. With layers present and
			// two snapshot images, index 0 is the flattened image and 1 and 2 are the snapshots.
			customListView.ClearItems();
			ClearDrawImages();
			WaitDlg waitDlg = new WaitDlg();
			waitDlg.Owner = FindForm();
			waitDlg.InfoText = m_localizer.GetString(XmlNodes.WaitDlg_dlgCounterText);
			waitDlg.Show();
			// The flattened work-area image is added first, and only when the work area has
			// layers.
			if (m_workArea.HasLayers)
				customListView.AddItem(m_workArea.CreateFlatImage(), string.Empty, Size.Empty);

			SnapShot shot = SnapShot.Instance;
			if (shot != null)
			{
				for (int i = 0; i < shot.Items.Count; i++)
				{
					// Only SnapShotItem entries that have an image are added; anything else in the
					// list is skipped.
					if (shot.Items[i] is SnapShotItem)
					{
						SnapShotItem item = shot.Items[i] as SnapShotItem;
						if (item.Image != null)
							customListView.AddItem(item.Image, string.Empty, Size.Empty);
					}
				}
			}
			waitDlg.Close();
		}
        
        protected override void OnPaintBackground(PaintEventArgs pe)
        {
            if (BackgroundImage == null)			//If we dont have a bitmap defined
            {
                base.OnPaintBackground(pe);			//Let .NET handle it
                return;
            }

            // Tile the bitmap across background
            using (TextureBrush brush = new TextureBrush(BackgroundImage, WrapMode.Tile))
            {
                //Fill in our form with the brush
                pe.Graphics.FillRectangle(brush, DisplayRectangle);
            }
        }

		private void IniListViewFromCatalog()
		{
			// A blank or missing folder returns at once and leaves the current thumbnails in
			// place.
			string strCatalog = catalogTextBox.Text;
			if (strCatalog.Trim().Length == 0)
				return;
			DirectoryInfo dirFolder =	new DirectoryInfo(strCatalog);
			if (!dirFolder.Exists)
				return;
			customListView.ClearItems();
			ClearDrawImages();
			// Every file in the folder is tried; files the loader returns as null, such as
			// non-images, add no thumbnail.
			FileInfo[] arrFiles = dirFolder.GetFiles();
			WaitDlg waitDlg = new WaitDlg();
			waitDlg.Owner = FindForm();
			waitDlg.InfoText = m_localizer.GetString(XmlNodes.WaitDlg_dlgCounterText);
			waitDlg.Show();
			foreach (FileInfo fInfo in arrFiles)
			{
				Image image = HMImageLoader.ImageFromFile(fInfo.FullName);
				try
				{
					if (image != null)
						customListView.AddItem(image, fInfo.Name, Size.Empty);
				}
				finally
				{
					// The loaded image is disposed right after AddItem, so AddItem has to take
					// what it needs before returning.
					if (image != null)
						image.Dispose();
				}
			}
			waitDlg.Close();
		}

		public Bradanor.SA.Core.WorkArea WorkArea
		{
			get 
			{ 
				return m_workArea; 
			}
			set 
			{
				// Subscribing to MouseUp and ActiveLayerChanged lets the current-image preview
				// follow edits in the work area.
				m_workArea = value;
				if (m_workArea != null)
				{
					m_workArea.MouseUp += new System.Windows.Forms.MouseEventHandler(this.workArea_MouseUp);
					m_workArea.ActiveLayerChanged +=new Bradanor.SA.Core.WorkArea.ActiveLayerChangedHandler(this.workArea_ActiveLayerChanged);
				}
			}
		}

		public PrintDocument PrintDocument
		{
			get 
			{ 
				return printDocument; 
			}
		}

		private void workArea_ActiveLayerChanged(object sender, System.EventArgs args)
		{
			// The preview is rebuilt only while the page is visible in current-image mode.
			// DrawImages is cleared, and OnWizardNext adds the marker again.
			if (m_workArea != null && curImageBtn.Checked &&  this.Visible)
			{
				Image image = m_workArea.CreateFlatImage();
				customListView.BackgroundImage = image;
				ClearDrawImages();
			}
		}

		private void workArea_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// A mouse release in the work area is treated like a layer change, so finished edits
			// refresh the preview.
			workArea_ActiveLayerChanged(sender, EventArgs.Empty);
		}

		private void ClearDrawImages()
		{
			DrawImages.Clear();
		}

		private void RunPrinterInstallProc()
		{
			// The flag is raised before Start so that prnInstallBtn_Click cannot start a second
			// thread while this one waits.
			m_bInstallPrnStarted = true;
			try
			{
				installPrnProc.Start();
				// Blocks this worker thread, not the UI thread, until the add-printer tool closes.
				installPrnProc.WaitForExit();
			}
			catch (Exception ex)
			{
				// The add-printer tool exists only on Windows; the list below is refreshed anyway.
				Console.WriteLine(ex.Message);
			}
			m_bInstallPrnStarted = false;

			// The combo is refilled on the UI thread.
			try
			{
				// Controls may only be touched on the UI thread, so the refill is posted there,
				// and only while the page still has a live handle.
				if (!IsDisposed && IsHandleCreated)
					BeginInvoke(new MethodInvoker(this.RefreshPrintersCombo));
			}
			catch (InvalidOperationException)
			{
				// The page was closed while the tool was running.
			}
		}

		private void RefreshPrintersCombo()
		{
			printersCombo.Items.Clear();
			// With no printers installed, the combo stays empty and is disabled.
			printersCombo.Enabled = (PrinterSettings.InstalledPrinters.Count > 0);

			PrinterSettings settings = new PrinterSettings();
			for (int i = 0; i < PrinterSettings.InstalledPrinters.Count; i++)
			{
				string name = PrinterSettings.InstalledPrinters[i];
				printersCombo.Items.Add(name);
				// Selecting the default printer fires printersCombo_SelectedIndexChanged, which
				// validates it and copies it to printDocument.
				if (settings.PrinterName == name)
					printersCombo.SelectedIndex = i;
			}
			printersCombo.Invalidate();
		}
		private void prnInstallBtn_Click(object sender, System.EventArgs e)
		{
			// Clicks are ignored while the add-printer tool is already running.
			if(!m_bInstallPrnStarted)
			{
				Thread installThread = new Thread(new ThreadStart(this.RunPrinterInstallProc));
				installThread.Start();
			}	
		}

		public void Localize(Bradanor.SA.IO.Localizer localizer)
		{
			try
			{
				// A null localizer is ignored and any earlier one is kept.
				if(null == localizer)
					return;
				m_localizer = localizer;
	            // The page and its panel reuse the background image of the control three parents
	            // up, so the page must be hosted at that depth when Localize runs.
	            this.BackgroundImage = gradientPanel.TextureImage = this.Parent.Parent.Parent.BackgroundImage;
                customListView.ThumbBackImage = localizer.GetImage(XmlNodes.ThumbItem, XmlAttributes.Disabled);
                browseBtn.NormalSkin = localizer.GetImage(XmlNodes.PrintOptionsBrowse);
                browseBtn.ActiveSkin = localizer.GetImage(XmlNodes.PrintOptionsBrowse, XmlAttributes.Active);
                browseBtn.PressedSkin = localizer.GetImage(XmlNodes.PrintOptionsBrowse, XmlAttributes.Pressed);
                prnInstallBtn.NormalSkin = localizer.GetImage(XmlNodes.PrintBut);
                prnInstallBtn.ActiveSkin = localizer.GetImage(XmlNodes.PrintBut, XmlAttributes.Active);
                prnInstallBtn.PressedSkin = localizer.GetImage(XmlNodes.PrintBut, XmlAttributes.Pressed);
                prnInstallBtn.Text = localizer.GetString(XmlNodes.PrintBut);
                prnOptionsBtn.NormalSkin = localizer.GetImage(XmlNodes.PrintOptions);
                prnOptionsBtn.ActiveSkin = localizer.GetImage(XmlNodes.PrintOptions, XmlAttributes.Active);
                prnOptionsBtn.PressedSkin = localizer.GetImage(XmlNodes.PrintOptions, XmlAttributes.Pressed);
                prnOptionsBtn.Text = localizer.GetString(XmlNodes.PrintOptions);
                printersCombo.ExpandButtonNormal = localizer.GetImage(XmlNodes.PrintOptionsComboBoxButton);
                printersCombo.ExpandButtonActive = localizer.GetImage(XmlNodes.PrintOptionsComboBoxButton, XmlAttributes.Active);
                printersCombo.ExpandButtonPressed = localizer.GetImage(XmlNodes.PrintOptionsComboBoxButton, XmlAttributes.Pressed);
                selAllBtn.NormalSkin = localizer.GetImage(XmlNodes.PrintOptionsSelAllBt);
                selAllBtn.ActiveSkin = localizer.GetImage(XmlNodes.PrintOptionsSelAllBt, XmlAttributes.Active);
                selAllBtn.PressedSkin = localizer.GetImage(XmlNodes.PrintOptionsSelAllBt, XmlAttributes.Pressed);

                toolTip.SetToolTip(browseBtn, localizer.GetHint(XmlNodes.PrintOptionsBrowse));
                toolTip.SetToolTip(prnInstallBtn, localizer.GetHint(XmlNodes.PrintBut));
                toolTip.SetToolTip(prnOptionsBtn, localizer.GetHint(XmlNodes.PrintOptions));
           
                // selAllBtn gets its generic localized caption here; the radio handlers later
                // replace it with the select-all caption.
                selAllBtn.Text = localizer.GetString(XmlNodes.PrintOptionsSelAllBt);
                toolTip.SetToolTip(selAllBtn, localizer.GetHint(XmlNodes.PrintOptionsSelAllBt));
                curImageBtn.Text = localizer.GetString(XmlNodes.PrintOptionsCurImageBt);
                toolTip.SetToolTip(curImageBtn, localizer.GetHint(XmlNodes.PrintOptionsCurImageBt));
                allImagesBtn.Text = localizer.GetString(XmlNodes.PrintOptionsAllImagesBt);			
                toolTip.SetToolTip(allImagesBtn, localizer.GetHint(XmlNodes.PrintOptionsAllImagesBt));

                selCatalogBtn.Text = localizer.GetString(XmlNodes.PrintOptionsSelCatalog);
                toolTip.SetToolTip(selCatalogBtn, localizer.GetHint(XmlNodes.PrintOptionsSelCatalog));
                howPrnLabel.Text = localizer.GetString(XmlNodes.PrintOptionsHowPrinterSelect);			
                selPaperLabel.Text = localizer.GetString(XmlNodes.PrintOptionsSelectPaper);			
                instPrinterLabel.Text = localizer.GetString(XmlNodes.PrintOptionsInstallPrinter);			
                imageLabel.Text = localizer.GetString(XmlNodes.PrintOptionsImageLabel);
                customListView.Localize(localizer);
            }
			catch(Exception ex)
			{
				throw ex;
			}
		}


		private void printersCombo_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Selections made while the page cannot take focus, such as when it is hidden or
			// disabled, are not validated and give no warning.
			if (printersCombo.SelectedIndex == -1 || !this.CanFocus)
				return;
			try
			{
				PrinterSettings prnSettings = new PrinterSettings();
				prnSettings.PrinterName = printersCombo.SelectedItem.ToString();
				// A printer name that no longer resolves to a valid printer is rejected rather
				// than being given to printDocument.
				if (prnSettings.IsValid)
				{
                    printDocument.PrinterSettings.PrinterName = printersCombo.SelectedItem.ToString();
					toolTip.SetToolTip(printersCombo, printersCombo.SelectedItem.ToString());
				}
				else
				{
					MessageShower.ShowWarningOK(m_localizer.GetString(XmlNodes.WizPrintOptionsPage_InvalidPrinterName));
					// The combo reverts to printDocument's printer. If that name is not listed,
					// FindStringExact gives -1, the selection clears, and the -1 guard above stops
					// the handler from running again.
					printersCombo.SelectedIndex = printersCombo.FindStringExact(printDocument.PrinterSettings.PrinterName);
				}
			}
			catch (Exception ex)
			{
				MessageShower.ShowInformOK(ex.Message);
			}
		}

		public int OnWizardNext(IWizardSheet wizSheet)
		{
			// Returns -1 when no printer is installed and 0 in every other case.
			if (0 == PrinterSettings.InstalledPrinters.Count)
			{
				MessageShower.ShowWarningOK(WorkArea.Instance.Localizer.GetString(XmlNodes.WizPrintOptionsPage_z_String_5));
				return -1;
			}
            #region for printing
            if ( m_workArea != null)
            {
                ClearDrawImages();
                if (curImageBtn.Checked)
                {
                    Image img = m_workArea.CreateFlatImage();
                    // The preview becomes a thumbnail resampled to the view's size.
                    customListView.BackgroundImage = DrawHelper.GetResampleThumb(img, customListView.Size);
                    if (img != null)
                    {
                        DrawImages.Add(string.Empty);
                    }
                }
                else
                {
                    for (int j = 0; j < customListView.ThumbsCount; j++)
                    {
                        if (customListView.IsChecked(j))
                        {
                            // For project images the thumbnail index is stored as text, to be
                            // matched against the order in which IniListViewFromProject added
                            // items.
                            if (allImagesBtn.Checked)
                                DrawImages.Add(j.ToString());
                            else
                            {
                                // The item text is the file name set in IniListViewFromCatalog, so
                                // "C:\pics" and "a.png" give "C:\pics\a.png"; files removed since
                                // the list was loaded are skipped.
                                string strName = catalogTextBox.Text + @"\" + customListView.GetItemText(j);
                                if (File.Exists(strName))
                                    DrawImages.Add(strName);
                            }
                        }
                    }
                }
            }
            #endregion
            return 0;
        }

		public int OnWizardBack(IWizardSheet wizSheet)
		{
			return 0;
		}

		public void OnPageSetActive(IWizardSheet wizSheet)
		{
			// Covers printers being removed while the wizard was on another page.
			if ( 0 == PrinterSettings.InstalledPrinters.Count)
			{
				printersCombo.Items.Clear();
				printersCombo.Enabled = false;
			}
			// Re-running the mode handlers rebuilds the preview or thumbnails from the current
			// work area each time the page is shown.
			if (curImageBtn.Checked)
			{
				curImageBtn_CheckedChanged(this, EventArgs.Empty);
			}
			if (allImagesBtn.Checked)
			{
				customListView.BackgroundImage = null;
				selAllBtn.Text = m_localizer.GetString(XmlNodes.WizPrintOptionsPage_btSelAllCatText);
				selAllBtn.Tag = 1;

				allImages_CheckedChanged(this, EventArgs.Empty);
			}
		}

		public int OnWizardFinish(IWizardSheet wizSheet)
		{
			return 0;
		}

		/// <summary>
		/// Toggles between checking and unchecking all thumbnails. With Tag set to 1, a click
		/// clears Tag, checks every item and shows the "none" caption; the next click sets Tag back
		/// and unchecks every item.
		/// </summary>
		private void selAllBtn_Click(object sender, System.EventArgs e)
		{
			if (selAllBtn.Tag != null)
			{
				selAllBtn.Tag = null;
				selAllBtn.Text = m_localizer.GetString(XmlNodes.WizPrintOptionsPage_btNoSelAllCatText);
			}
			else
			{
				selAllBtn.Tag = 1;
				selAllBtn.Text = m_localizer.GetString(XmlNodes.WizPrintOptionsPage_btSelAllCatText);
			}
			
			for (int j = 0; j < customListView.ThumbsCount; j++)
				customListView.CheckItem(j, selAllBtn.Tag == null);
		}

        /// <summary>
        /// Any press hides the hint shown by the parent form.
        /// </summary>
        private void prnOptionsBtn_MouseDown(object sender, MouseEventArgs e)
        {
            Form parForm = this.FindForm();
            if (parForm != null && parForm is IActionNotify)
                ((IActionNotify)parForm).HideHint();
        }

        /// <summary>
        /// toolTip is inactive from InitializeComponent on, so its texts serve only as hint strings
        /// for the parent form. The catalog box shows its own path as the hint, and blank texts
        /// show nothing.
        /// </summary>
        private void prnOptionsBtn_MouseEnter(object sender, EventArgs e)
        {
            string strText = string.Empty;
            if (catalogTextBox.Equals(sender))
                strText = catalogTextBox.Text;
            else
                strText = toolTip.GetToolTip(sender as Control);

            Form parForm = this.FindForm();
            if (parForm != null && parForm is IActionNotify && strText.Trim().Length != 0)
            {
                ((IActionNotify)parForm).ShowHint(strText);
            }
        }

        private void prnOptionsBtn_MouseLeave(object sender, EventArgs e)
        {
            Form parForm = this.FindForm();
            if (parForm != null && parForm is IActionNotify)
                ((IActionNotify)parForm).HideHint();
        }
    }
}
