/*
 * Builds the side panel of project commands: new, open, save, save as, export as picture, undo and
 * redo. It also shows a notice for the photo, scanner and camera import buttons, and filters TWAIN
 * messages into new layers. Each button handler calls into the shared WorkArea. WorkArea events
 * keep the Enabled state of the save, export, undo and redo buttons in step with the project.
 * Saving goes through SaveProject and SaveProc, or through a programmatic save-as click. While the
 * work area serializes, it reports progress to a ProgressDlg that is found among the parent form's
 * owned forms. Localize must run before any command, because every command takes its strings from
 * the stored localizer.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.IO;
using Bradanor.SA.Core;
using Bradanor.SA.Gui;
using Bradanor.SA.IO;
using Bradanor.SA.MarshalDialogs;
using Bradanor.SA.TWAIN;
using Bradanor.SA.Tools;

namespace Bradanor.SA.Panels
{
	/// <summary>
	/// Summary description for ProjectPanel.
	/// </summary>
	public class ProjectPanel : System.Windows.Forms.UserControl, ILocalizable, IMessageFilter
	{
		private Bradanor.SA.Gui.GradientPanel gradientPanel;
		private Bradanor.SA.Core.WorkArea workArea;
		private Bradanor.SA.Gui.SkinButton createBtn;
		private Bradanor.SA.Gui.SkinButton openBtn;
		private Bradanor.SA.Gui.SkinButton saveBtn;
		private Bradanor.SA.Gui.SkinButton saveAsBtn;
		private Bradanor.SA.Gui.SkinButton exportToFileBtn;
		private Bradanor.SA.Gui.SkinButton importFromFileBtn;
		private Bradanor.SA.Gui.SkinButton importFromTWAINBtn;
		private Bradanor.SA.Gui.SkinButton importFromCameraBtn;
		private System.Windows.Forms.ToolTip toolTip;
		/// <summary>
		/// Set only at the end of a successful Localize. Titles, filters and messages in the
		/// command handlers are read from it.
		/// </summary>
		private Localizer m_localizer;
		/// <summary>
		/// Created and initialized in ProjectPanel_Load, read by PreFilterMessage, and finished in
		/// Dispose.
		/// </summary>
		private Twain m_twain;
		private Bradanor.SA.Gui.SkinButton redoBtn;
		private Bradanor.SA.Gui.SkinButton undoBtn;
		/// <summary>
		/// One save dialog serves project save-as, picture export and part export. Its Tag tells
		/// saveDlg_InitDone which of these is running.
		/// </summary>
		private ExSaveFileDialog saveDlg;
		private ExOpenFileDialog openDlg;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Records whether this panel is installed as an application message filter. EndingScan
		/// checks it before removing the filter and then clears it.
		/// </summary>
		private bool m_msgfilter = false;
		/// <summary>
		/// Passed to workArea.SaveProject. SaveProject refreshes it from the options panel, and
		/// saveAsBtn_Click overwrites it with the dialog's checkbox.
		/// </summary>
		private bool m_bSaveWithSnapshots = true;

		/// <summary>
		/// The work area is held for the life of the panel. Only the serialize events are hooked
		/// here, so progress reporting works before Load.
		/// </summary>
		public ProjectPanel(WorkArea workarea)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			workArea = workarea;
			workArea.EndSerialize += new EventHandler(workArea_EndSerialize);
			workArea.SerializeHook += new WorkArea.SerializeHookHandler(workArea_SerializeHook);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// Lets the TWAIN session end before the control's components are released.
				if(m_twain != null)
				{
					m_twain.Finish();
				}
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ProjectPanel));
			this.gradientPanel = new Bradanor.SA.Gui.GradientPanel();
			this.redoBtn = new Bradanor.SA.Gui.SkinButton();
			this.undoBtn = new Bradanor.SA.Gui.SkinButton();
			this.importFromCameraBtn = new Bradanor.SA.Gui.SkinButton();
			this.importFromTWAINBtn = new Bradanor.SA.Gui.SkinButton();
			this.importFromFileBtn = new Bradanor.SA.Gui.SkinButton();
			this.exportToFileBtn = new Bradanor.SA.Gui.SkinButton();
			this.saveAsBtn = new Bradanor.SA.Gui.SkinButton();
			this.saveBtn = new Bradanor.SA.Gui.SkinButton();
			this.openBtn = new Bradanor.SA.Gui.SkinButton();
			this.createBtn = new Bradanor.SA.Gui.SkinButton();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.saveDlg = new Bradanor.SA.MarshalDialogs.ExSaveFileDialog();
			this.openDlg = new Bradanor.SA.MarshalDialogs.ExOpenFileDialog();
			this.gradientPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.redoBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.undoBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.importFromCameraBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.importFromTWAINBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.importFromFileBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.exportToFileBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.saveAsBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.saveBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.openBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.createBtn)).BeginInit();
			this.SuspendLayout();
			// 
			// gradientPanel
			// 
			this.gradientPanel.Caption = null;
			this.gradientPanel.CenterBackground = false;
			this.gradientPanel.Controls.Add(this.redoBtn);
			this.gradientPanel.Controls.Add(this.undoBtn);
			this.gradientPanel.Controls.Add(this.importFromCameraBtn);
			this.gradientPanel.Controls.Add(this.importFromTWAINBtn);
			this.gradientPanel.Controls.Add(this.importFromFileBtn);
			this.gradientPanel.Controls.Add(this.exportToFileBtn);
			this.gradientPanel.Controls.Add(this.saveAsBtn);
			this.gradientPanel.Controls.Add(this.saveBtn);
			this.gradientPanel.Controls.Add(this.openBtn);
			this.gradientPanel.Controls.Add(this.createBtn);
			this.gradientPanel.CornerRadius = 0;
			this.gradientPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gradientPanel.EndColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(229)), ((System.Byte)(178)));
			this.gradientPanel.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
			this.gradientPanel.HorizontalScroll = false;
			this.gradientPanel.InnerShadow = false;
			this.gradientPanel.Location = new System.Drawing.Point(0, 0);
			this.gradientPanel.Name = "gradientPanel";
			this.gradientPanel.ShadowAnchors = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.None));
			this.gradientPanel.ShowShadow = false;
			this.gradientPanel.Size = new System.Drawing.Size(232, 490);
			this.gradientPanel.StartColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(229)), ((System.Byte)(178)));
			this.gradientPanel.TabIndex = 4;
			this.gradientPanel.VerticalScroll = false;
			// 
			// redoBtn
			// 
			this.redoBtn.BackColor = System.Drawing.Color.Transparent;
			this.redoBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.redoBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.redoBtn.ForeColor = System.Drawing.Color.DarkGreen;
			this.redoBtn.Location = new System.Drawing.Point(119, 8);
			this.redoBtn.LockResize = false;
			this.redoBtn.Name = "redoBtn";
			this.redoBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("redoBtn.NormalSkin")));
			this.redoBtn.ShowShadow = false;
			this.redoBtn.Size = new System.Drawing.Size(97, 30);
			this.redoBtn.TabIndex = 20;
			this.redoBtn.Text = "Redo";
			this.redoBtn.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.redoBtn.TextOffset = 15;
			this.redoBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(0)), ((System.Byte)(0)));
			this.redoBtn.Click += new System.EventHandler(this.redoBtn_Click);
			this.redoBtn.MouseEnter += new System.EventHandler(this.createBtn_MouseEnter);
			this.redoBtn.MouseLeave += new System.EventHandler(this.createBtn_MouseLeave);
			this.redoBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.createBtn_MouseDown);
			// 
			// undoBtn
			// 
			this.undoBtn.BackColor = System.Drawing.Color.Transparent;
			this.undoBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.undoBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.undoBtn.ForeColor = System.Drawing.Color.DarkGreen;
			this.undoBtn.Location = new System.Drawing.Point(16, 8);
			this.undoBtn.LockResize = false;
			this.undoBtn.Name = "undoBtn";
			this.undoBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("undoBtn.NormalSkin")));
			this.undoBtn.ShowShadow = false;
			this.undoBtn.Size = new System.Drawing.Size(97, 30);
			this.undoBtn.TabIndex = 19;
			this.undoBtn.Text = "Undo";
			this.undoBtn.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.undoBtn.TextOffset = -15;
			this.undoBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(0)), ((System.Byte)(0)));
			this.undoBtn.Click += new System.EventHandler(this.undoBtn_Click);
			this.undoBtn.MouseEnter += new System.EventHandler(this.createBtn_MouseEnter);
			this.undoBtn.MouseLeave += new System.EventHandler(this.createBtn_MouseLeave);
			this.undoBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.createBtn_MouseDown);
			// 
			// importFromCameraBtn
			// 
			this.importFromCameraBtn.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(229)), ((System.Byte)(178)));
			this.importFromCameraBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.importFromCameraBtn.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.importFromCameraBtn.ForeColor = System.Drawing.Color.DarkGreen;
			this.importFromCameraBtn.HaloOnPress = true;
			this.importFromCameraBtn.Location = new System.Drawing.Point(24, 400);
			this.importFromCameraBtn.LockResize = false;
			this.importFromCameraBtn.Name = "importFromCameraBtn";
			this.importFromCameraBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("importFromCameraBtn.NormalSkin")));
			this.importFromCameraBtn.ShowShadow = false;
			this.importFromCameraBtn.Size = new System.Drawing.Size(184, 32);
			this.importFromCameraBtn.TabIndex = 18;
			this.importFromCameraBtn.Text = "Load from camera";
			this.importFromCameraBtn.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.importFromCameraBtn.TextOffset = -27;
			this.importFromCameraBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.importFromCameraBtn.Click += new System.EventHandler(this.importFromCameraBtn_Click);
			this.importFromCameraBtn.MouseEnter += new System.EventHandler(this.createBtn_MouseEnter);
			this.importFromCameraBtn.MouseLeave += new System.EventHandler(this.createBtn_MouseLeave);
			this.importFromCameraBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.createBtn_MouseDown);
			// 
			// importFromTWAINBtn
			// 
			this.importFromTWAINBtn.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(229)), ((System.Byte)(178)));
			this.importFromTWAINBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.importFromTWAINBtn.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.importFromTWAINBtn.ForeColor = System.Drawing.Color.DarkGreen;
			this.importFromTWAINBtn.HaloOnPress = true;
			this.importFromTWAINBtn.Location = new System.Drawing.Point(24, 352);
			this.importFromTWAINBtn.LockResize = false;
			this.importFromTWAINBtn.Name = "importFromTWAINBtn";
			this.importFromTWAINBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("importFromTWAINBtn.NormalSkin")));
			this.importFromTWAINBtn.ShowShadow = false;
			this.importFromTWAINBtn.Size = new System.Drawing.Size(184, 32);
			this.importFromTWAINBtn.TabIndex = 17;
			this.importFromTWAINBtn.Text = "Load from TWAIN";
			this.importFromTWAINBtn.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.importFromTWAINBtn.TextOffset = -27;
			this.importFromTWAINBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.importFromTWAINBtn.Click += new System.EventHandler(this.importFromTWAINBtn_Click);
			this.importFromTWAINBtn.MouseEnter += new System.EventHandler(this.createBtn_MouseEnter);
			this.importFromTWAINBtn.MouseLeave += new System.EventHandler(this.createBtn_MouseLeave);
			this.importFromTWAINBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.createBtn_MouseDown);
			// 
			// importFromFileBtn
			// 
			this.importFromFileBtn.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(229)), ((System.Byte)(178)));
			this.importFromFileBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.importFromFileBtn.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.importFromFileBtn.ForeColor = System.Drawing.Color.DarkGreen;
			this.importFromFileBtn.HaloOnPress = true;
			this.importFromFileBtn.Location = new System.Drawing.Point(24, 160);
			this.importFromFileBtn.LockResize = false;
			this.importFromFileBtn.Name = "importFromFileBtn";
			this.importFromFileBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("importFromFileBtn.NormalSkin")));
			this.importFromFileBtn.ShowShadow = false;
			this.importFromFileBtn.Size = new System.Drawing.Size(184, 32);
			this.importFromFileBtn.TabIndex = 16;
			this.importFromFileBtn.Text = "Open photo";
			this.importFromFileBtn.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.importFromFileBtn.TextOffset = -27;
			this.importFromFileBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.importFromFileBtn.Click += new System.EventHandler(this.importFromFileBtn_Click);
			this.importFromFileBtn.MouseEnter += new System.EventHandler(this.createBtn_MouseEnter);
			this.importFromFileBtn.MouseLeave += new System.EventHandler(this.createBtn_MouseLeave);
			this.importFromFileBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.createBtn_MouseDown);
			// 
			// exportToFileBtn
			// 
			this.exportToFileBtn.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(229)), ((System.Byte)(178)));
			this.exportToFileBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.exportToFileBtn.Enabled = false;
			this.exportToFileBtn.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.exportToFileBtn.ForeColor = System.Drawing.Color.DarkGreen;
			this.exportToFileBtn.HaloOnPress = true;
			this.exportToFileBtn.Location = new System.Drawing.Point(24, 304);
			this.exportToFileBtn.LockResize = false;
			this.exportToFileBtn.Name = "exportToFileBtn";
			this.exportToFileBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("exportToFileBtn.NormalSkin")));
			this.exportToFileBtn.ShowShadow = false;
			this.exportToFileBtn.Size = new System.Drawing.Size(184, 32);
			this.exportToFileBtn.TabIndex = 14;
			this.exportToFileBtn.Text = "Save as picture";
			this.exportToFileBtn.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.exportToFileBtn.TextOffset = -27;
			this.exportToFileBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.exportToFileBtn.Click += new System.EventHandler(this.exportToFileBtn_Click);
			this.exportToFileBtn.MouseEnter += new System.EventHandler(this.createBtn_MouseEnter);
			this.exportToFileBtn.MouseLeave += new System.EventHandler(this.createBtn_MouseLeave);
			this.exportToFileBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.createBtn_MouseDown);
			// 
			// saveAsBtn
			// 
			this.saveAsBtn.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(229)), ((System.Byte)(178)));
			this.saveAsBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.saveAsBtn.Enabled = false;
			this.saveAsBtn.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.saveAsBtn.ForeColor = System.Drawing.Color.DarkGreen;
			this.saveAsBtn.HaloOnPress = true;
			this.saveAsBtn.Location = new System.Drawing.Point(24, 256);
			this.saveAsBtn.LockResize = false;
			this.saveAsBtn.Name = "saveAsBtn";
			this.saveAsBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("saveAsBtn.NormalSkin")));
			this.saveAsBtn.ShowShadow = false;
			this.saveAsBtn.Size = new System.Drawing.Size(184, 32);
			this.saveAsBtn.TabIndex = 13;
			this.saveAsBtn.Text = "Save project as";
			this.saveAsBtn.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.saveAsBtn.TextOffset = -27;
			this.saveAsBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.saveAsBtn.Click += new System.EventHandler(this.saveAsBtn_Click);
			this.saveAsBtn.MouseEnter += new System.EventHandler(this.createBtn_MouseEnter);
			this.saveAsBtn.MouseLeave += new System.EventHandler(this.createBtn_MouseLeave);
			this.saveAsBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.createBtn_MouseDown);
			// 
			// saveBtn
			// 
			this.saveBtn.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(229)), ((System.Byte)(178)));
			this.saveBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.saveBtn.Enabled = false;
			this.saveBtn.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.saveBtn.ForeColor = System.Drawing.Color.DarkGreen;
			this.saveBtn.HaloOnPress = true;
			this.saveBtn.Location = new System.Drawing.Point(24, 208);
			this.saveBtn.LockResize = false;
			this.saveBtn.Name = "saveBtn";
			this.saveBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("saveBtn.NormalSkin")));
			this.saveBtn.ShowShadow = false;
			this.saveBtn.Size = new System.Drawing.Size(184, 32);
			this.saveBtn.TabIndex = 12;
			this.saveBtn.Text = "Save project";
			this.saveBtn.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.saveBtn.TextOffset = -27;
			this.saveBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.saveBtn.Click += new System.EventHandler(this.saveBtn_Click);
			this.saveBtn.MouseEnter += new System.EventHandler(this.createBtn_MouseEnter);
			this.saveBtn.MouseLeave += new System.EventHandler(this.createBtn_MouseLeave);
			this.saveBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.createBtn_MouseDown);
			// 
			// openBtn
			// 
			this.openBtn.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(229)), ((System.Byte)(178)));
			this.openBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.openBtn.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.openBtn.ForeColor = System.Drawing.Color.DarkGreen;
			this.openBtn.HaloOnPress = true;
			this.openBtn.Location = new System.Drawing.Point(24, 112);
			this.openBtn.LockResize = false;
			this.openBtn.Name = "openBtn";
			this.openBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("openBtn.NormalSkin")));
			this.openBtn.ShowShadow = false;
			this.openBtn.Size = new System.Drawing.Size(184, 32);
			this.openBtn.TabIndex = 11;
			this.openBtn.Text = "Open project";
			this.openBtn.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.openBtn.TextOffset = -27;
			this.openBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.openBtn.Click += new System.EventHandler(this.openBtn_Click);
			this.openBtn.MouseEnter += new System.EventHandler(this.createBtn_MouseEnter);
			this.openBtn.MouseLeave += new System.EventHandler(this.createBtn_MouseLeave);
			this.openBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.createBtn_MouseDown);
			// 
			// createBtn
			// 
			this.createBtn.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(229)), ((System.Byte)(178)));
			this.createBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.createBtn.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.createBtn.ForeColor = System.Drawing.Color.DarkGreen;
			this.createBtn.HaloOnPress = true;
			this.createBtn.Location = new System.Drawing.Point(24, 64);
			this.createBtn.LockResize = false;
			this.createBtn.Name = "createBtn";
			this.createBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("createBtn.NormalSkin")));
			this.createBtn.ShowShadow = false;
			this.createBtn.Size = new System.Drawing.Size(184, 32);
			this.createBtn.TabIndex = 10;
			this.createBtn.Text = "New";
			this.createBtn.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.createBtn.TextOffset = -27;
			this.createBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.createBtn.Click += new System.EventHandler(this.createBtn_Click);
			this.createBtn.MouseEnter += new System.EventHandler(this.createBtn_MouseEnter);
			this.createBtn.MouseLeave += new System.EventHandler(this.createBtn_MouseLeave);
			this.createBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.createBtn_MouseDown);
			// 
			// toolTip
			// 
			this.toolTip.Active = false;
			// 
			// saveDlg
			// 
			this.saveDlg.ControlsCaptions = new Bradanor.SA.MarshalDialogs.FileDlgControlsCaptions("", "", "", "", "", "", "");
			this.saveDlg.Layout = new Bradanor.SA.MarshalDialogs.DialogLayout("", "Bradanor.SA.Gui.PreviewPane", "", "");
			this.saveDlg.InitDone += new System.EventHandler(this.saveDlg_InitDone);
			this.saveDlg.SelectionChanged += new System.EventHandler(this.openDlg_SelectionChanged);
			// 
			// openDlg
			// 
			this.openDlg.ControlsCaptions = new Bradanor.SA.MarshalDialogs.FileDlgControlsCaptions("", "", "", "", "", "", "");
			this.openDlg.Layout = new Bradanor.SA.MarshalDialogs.DialogLayout("", "Bradanor.SA.Gui.PreviewPane", "", "");
			this.openDlg.SelectionChanged += new System.EventHandler(this.openDlg_SelectionChanged);
			// 
			// ProjectPanel
			// 
			this.Controls.Add(this.gradientPanel);
			this.Name = "ProjectPanel";
			this.Size = new System.Drawing.Size(232, 490);
			this.VisibleChanged += new System.EventHandler(this.ProjectPanel_VisibleChanged);
			this.Load += new System.EventHandler(this.ProjectPanel_Load);
			this.gradientPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.redoBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.undoBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.importFromCameraBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.importFromTWAINBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.importFromFileBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.exportToFileBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.saveAsBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.saveBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.openBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.createBtn)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region ILocalizable Members

		public void Localize(Localizer localizer)
		{
			try
			{
				// A null localizer changes nothing and keeps the earlier one. m_localizer is
				// stored last, so an exception partway through leaves the previous localizer in
				// use.
				if (localizer == null)
					return;

				// The localizer's own Description is filled from the resource set it reads from.
				localizer.Description = localizer.GetString(XmlNodes.description);

				// One font and one colour are shared by the eight large buttons, so they stay
				// uniform whatever the designer set.
				Font headerFont = localizer.GetFont(XmlNodes.projectPanel);
				Color headerColor = localizer.GetColor(XmlNodes.projectPanel, XmlAttributes.textColor);

				// The panel background texture comes from the same projectPanel node as the header
				// font and colour.
				gradientPanel.TextureImage = localizer.GetImage(XmlNodes.projectPanel, XmlAttributes.textureImageFileName);

				createBtn.Text = localizer.GetString(XmlNodes.createBtn);
				toolTip.SetToolTip(createBtn, localizer.GetHint(XmlNodes.createBtn));
				createBtn.NormalSkin = localizer.GetImage(XmlNodes.createBtn, XmlAttributes.normalSkinFileName);
				createBtn.ActiveSkin = localizer.GetImage(XmlNodes.createBtn, XmlAttributes.activeSkinFileName);
				createBtn.PressedSkin = localizer.GetImage(XmlNodes.createBtn, XmlAttributes.pressedSkinFileName);
				createBtn.ForeColor = headerColor;
				createBtn.Font = headerFont;

				openBtn.Text = localizer.GetString(XmlNodes.openBtn);
				toolTip.SetToolTip(openBtn, localizer.GetHint(XmlNodes.openBtn));
				openBtn.NormalSkin = localizer.GetImage(XmlNodes.openBtn, XmlAttributes.normalSkinFileName);
				openBtn.ActiveSkin = localizer.GetImage(XmlNodes.openBtn, XmlAttributes.activeSkinFileName);
				openBtn.PressedSkin = localizer.GetImage(XmlNodes.openBtn, XmlAttributes.pressedSkinFileName);
				openBtn.ForeColor = headerColor;
				openBtn.Font = headerFont;

				saveBtn.Text = localizer.GetString(XmlNodes.saveBtn);
				toolTip.SetToolTip(saveBtn, localizer.GetHint(XmlNodes.saveBtn));
				saveBtn.NormalSkin = localizer.GetImage(XmlNodes.saveBtn, XmlAttributes.normalSkinFileName);
				saveBtn.ActiveSkin = localizer.GetImage(XmlNodes.saveBtn, XmlAttributes.activeSkinFileName);
				saveBtn.PressedSkin = localizer.GetImage(XmlNodes.saveBtn, XmlAttributes.pressedSkinFileName);
				saveBtn.ForeColor = headerColor;
				saveBtn.Font = headerFont;

				saveAsBtn.Text = localizer.GetString(XmlNodes.saveAsBtn);
				toolTip.SetToolTip(saveAsBtn, localizer.GetHint(XmlNodes.saveAsBtn));
				saveAsBtn.NormalSkin = localizer.GetImage(XmlNodes.saveAsBtn, XmlAttributes.normalSkinFileName);
				saveAsBtn.ActiveSkin = localizer.GetImage(XmlNodes.saveAsBtn, XmlAttributes.activeSkinFileName);
				saveAsBtn.PressedSkin = localizer.GetImage(XmlNodes.saveAsBtn, XmlAttributes.pressedSkinFileName);
				saveAsBtn.ForeColor = headerColor;
				saveAsBtn.Font = headerFont;

				importFromFileBtn.Text = localizer.GetString(XmlNodes.importFromFileBtn);
				toolTip.SetToolTip(importFromFileBtn, localizer.GetHint(XmlNodes.importFromFileBtn));
				importFromFileBtn.NormalSkin = localizer.GetImage(XmlNodes.importFromFileBtn, XmlAttributes.normalSkinFileName);
				importFromFileBtn.ActiveSkin = localizer.GetImage(XmlNodes.importFromFileBtn, XmlAttributes.activeSkinFileName);
				importFromFileBtn.PressedSkin = localizer.GetImage(XmlNodes.importFromFileBtn, XmlAttributes.pressedSkinFileName);
				importFromFileBtn.ForeColor = headerColor;
				importFromFileBtn.Font = headerFont;

				importFromCameraBtn.Text = localizer.GetString(XmlNodes.importFromCameraBtn);
				toolTip.SetToolTip(importFromCameraBtn, localizer.GetHint(XmlNodes.importFromCameraBtn));
				importFromCameraBtn.NormalSkin = localizer.GetImage(XmlNodes.importFromCameraBtn, XmlAttributes.normalSkinFileName);
				importFromCameraBtn.ActiveSkin = localizer.GetImage(XmlNodes.importFromCameraBtn, XmlAttributes.activeSkinFileName);
				importFromCameraBtn.PressedSkin = localizer.GetImage(XmlNodes.importFromCameraBtn, XmlAttributes.pressedSkinFileName);
				importFromCameraBtn.ForeColor = headerColor;
				importFromCameraBtn.Font = headerFont;

				importFromTWAINBtn.Text = localizer.GetString(XmlNodes.importFromTWAINBtn);
				toolTip.SetToolTip(importFromTWAINBtn, localizer.GetHint(XmlNodes.importFromTWAINBtn));
				importFromTWAINBtn.NormalSkin = localizer.GetImage(XmlNodes.importFromTWAINBtn, XmlAttributes.normalSkinFileName);
				importFromTWAINBtn.ActiveSkin = localizer.GetImage(XmlNodes.importFromTWAINBtn, XmlAttributes.activeSkinFileName);
				importFromTWAINBtn.PressedSkin = localizer.GetImage(XmlNodes.importFromTWAINBtn, XmlAttributes.pressedSkinFileName);
				importFromTWAINBtn.ForeColor = headerColor;
				importFromTWAINBtn.Font = headerFont;

				exportToFileBtn.Text = localizer.GetString(XmlNodes.exportToFileBtn);
				toolTip.SetToolTip(exportToFileBtn, localizer.GetHint(XmlNodes.exportToFileBtn));
				exportToFileBtn.NormalSkin = localizer.GetImage(XmlNodes.exportToFileBtn, XmlAttributes.normalSkinFileName);
				exportToFileBtn.ActiveSkin = localizer.GetImage(XmlNodes.exportToFileBtn, XmlAttributes.activeSkinFileName);
				exportToFileBtn.PressedSkin = localizer.GetImage(XmlNodes.exportToFileBtn, XmlAttributes.pressedSkinFileName);
				exportToFileBtn.ForeColor = headerColor;
				exportToFileBtn.Font = headerFont;

				// Undo and redo keep their designer font and colour but also get a disabled skin,
				// because their Enabled state follows the undo stack.
				undoBtn.Text = localizer.GetString(XmlNodes.undoBtn);
				toolTip.SetToolTip(undoBtn, localizer.GetHint(XmlNodes.undoBtn));
				undoBtn.NormalSkin = localizer.GetImage(XmlNodes.undoBtn, XmlAttributes.normalSkinFileName);
				undoBtn.ActiveSkin = localizer.GetImage(XmlNodes.undoBtn, XmlAttributes.activeSkinFileName);
				undoBtn.PressedSkin = localizer.GetImage(XmlNodes.undoBtn, XmlAttributes.pressedSkinFileName);
				undoBtn.DisabledSkin = localizer.GetImage(XmlNodes.undoBtn, XmlAttributes.disabledSkinFileName);

				redoBtn.Text = localizer.GetString(XmlNodes.redoBtn);
				toolTip.SetToolTip(redoBtn, localizer.GetHint(XmlNodes.redoBtn));
				redoBtn.NormalSkin = localizer.GetImage(XmlNodes.redoBtn, XmlAttributes.normalSkinFileName);
				redoBtn.ActiveSkin = localizer.GetImage(XmlNodes.redoBtn, XmlAttributes.activeSkinFileName);
				redoBtn.PressedSkin = localizer.GetImage(XmlNodes.redoBtn, XmlAttributes.pressedSkinFileName);
				redoBtn.DisabledSkin = localizer.GetImage(XmlNodes.redoBtn, XmlAttributes.disabledSkinFileName);


				m_localizer = localizer;
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		#endregion


		private void createBtn_Click(object sender, EventArgs e)
		{
			// The parent is fetched before any dialog, so the same form is checked after save-as
			// and notified at the end.
			Form parent = FindForm();
			// Only a modified project prompts. Answering No discards the changes and goes straight
			// to NewProject.
			if(workArea.IsModified)
			{
				DialogResult answer = MessageShower.ShowWarningYesNoCancel(m_localizer.GetString(XmlNodes.saveWarning));
				if(answer==DialogResult.Yes)
				{
					// Save-as runs synchronously. The new project is created only if the project
					// was saved, or if there is no parent form. Otherwise the command stops and
					// the current project stays.
					saveAsBtn.InvokeClick();
					if(parent!=null && workArea.IsModified)
					{
						return;
					}
				}
				else if(answer==DialogResult.Cancel)
				{
					return;
				}
			}
			// After a new project, save and export are enabled only if the new project already has
			// layers.
			workArea.NewProject();
			exportToFileBtn.Enabled = workArea.HasLayers;
			saveAsBtn.Enabled = workArea.HasLayers;
			saveBtn.Enabled = workArea.HasLayers;
			// Forms that implement IActionNotify are told to switch to the view for a new project.
			// Any other parent is left as it is.
			if(parent is IActionNotify)
			{
				((IActionNotify)parent).SwitchView(Actions.New);
			}
		}

		/// <summary>
		/// Public, so the same prompt, dialog and load sequence is shared by the button and by any
		/// outside caller.
		/// </summary>
		public void OpenProject()
		{
			if(workArea.IsModified)
			{
				DialogResult answer = MessageShower.ShowWarningYesNoCancel(m_localizer.GetString(XmlNodes.saveWarning));
				if(answer==DialogResult.Yes)
				{
					// Same rule as for New: opening continues only if the project was saved.
					SaveProject();
					// SaveProject can stop early at either of its warnings, or ask for a file
					// through save-as. In each of these cases IsModified stays true and the open
					// is abandoned.
					if(FindForm()!=null && workArea.IsModified)
					{
						return;
					}
				}
				else if(answer==DialogResult.Cancel)
				{
					return;
				}
			}
			openDlg.Title = m_localizer.GetString(XmlNodes.loadProjectDlgTitle);
			string startupPath = Path.GetDirectoryName(Application.ExecutablePath);

			// Drops a trailing separator so the appended "\Data\Projects" has exactly one
			// backslash.
			if(startupPath.EndsWith("\\"))
				startupPath = startupPath.Substring(0, startupPath.Length - 1);

			// For an executable in folder X, the dialog opens in X\Data\Projects.
			openDlg.InitialDirectory = startupPath + "\\Data\\Projects";
			openDlg.Filter = m_localizer.GetString(XmlNodes.projectFilter);

			if(openDlg.ShowDialog() == DialogResult.OK)
			{
				// The view is switched before LoadProject, so the load happens in the new-project
				// view.
				if(FindForm() is IActionNotify)
				{
					((IActionNotify)FindForm()).SwitchView(Actions.New);
				}
				// LoadProject reports failure by returning false. Only a localized error box
				// results; the view switch is not undone.
				if(!workArea.LoadProject(openDlg.FileName))
				{
					MessageShower.ShowError(m_localizer.GetString(XmlNodes.loadProjectError));
				}
			}
		}

		private void openBtn_Click(object sender, EventArgs e)
		{
			OpenProject();
		}

		/// <summary>
		/// Called by the work area during serialization. It finds the progress dialog owned by the
		/// parent form and passes its Cancel state back on every step. Without such a dialog
		/// nothing is reported or cancelled.
		/// </summary>
		private void workArea_SerializeHook(object sender, SerializeProgressEventArgs args)
		{
			ProgressDlg progressDlg = null;
			Form parent = FindForm();
			if(parent != null)
			{
				// The loop does not stop at the first match. If several progress dialogs are
				// owned, the last one in OwnedForms receives the progress.
				foreach(Form ownedform in parent.OwnedForms)
				{
					if(ownedform is ProgressDlg)
					{
						progressDlg = ownedform as ProgressDlg;
					}
				}
				if(progressDlg!=null)
				{
					args.Cancel = progressDlg.CancelPressed;
					// Integer percentage, rounded down: 37 of 150 gives 3700/150 = 24. A Maximum
					// of zero raises DivideByZeroException.
					progressDlg.Progress = (100*args.CurrentProgress)/args.Maximum;
				}
			}
		}

		/// <summary>
		/// Closes every visible progress dialog once serialization ends, whether the save finished
		/// or was cancelled.
		/// </summary>
		private void workArea_EndSerialize(object sender, System.EventArgs e)
		{
			Form parent = FindForm();

			if(parent != null)
			{
				foreach(Form ownedform in parent.OwnedForms)
				{
					// Only visible dialogs are closed here. A dialog that is already hidden is
					// left for CloseProgressDlg.
					if(ownedform is ProgressDlg && ownedform.Visible)
					{
						ownedform.Close();
					}
				}
			}
		}
		/// <summary>
		/// Two confirmations come first. Answering Yes to the unchanged-points warning stops the
		/// save. Answering No to the empty-document warning stops it too. Nothing is written while
		/// a project is still loading.
		/// </summary>
		public void SaveProject()
		{
			// The warning appears only when none of the three point groups has moved. If any one
			// of them changed, it is skipped.
			if(!workArea.IsEarsPositionChanged && !workArea.IsEyesPositionChanged && !workArea.IsLipsPositionChanged)
			{
				DialogResult answer = MessageShower.ShowWarningYesNo1(m_localizer.GetString(XmlNodes.noPointsChangeWarning));
				if(answer==DialogResult.Yes)
				{
					return;
				}
			}

			// Refreshed from the options panel on each save, so it replaces any earlier save-as
			// choice.
			m_bSaveWithSnapshots = OptionsPanel.Instance.SaveWithSnapshotFlag;

			// With no layers, Yes to the warning goes on and saves an empty document.
			if(!workArea.HasLayers)
			{
				DialogResult dlgResult = MessageShower.ShowWarningYesNo1(m_localizer.GetString(XmlNodes.saveEmptyDocumentWarning));
				if(dlgResult==DialogResult.No)
				{
					return;
				}
			}

			// A project that is still loading makes the method return silently after the prompts,
			// with no view switch and no save.
			if(!workArea.IsLoading)
			{
				if(FindForm() is IActionNotify)
				{
					((IActionNotify)FindForm()).SwitchView(Actions.New);
				}
				SaveProc();
			}
		}
		
		private void saveBtn_Click(object sender, EventArgs e)
		{
			SaveProject();
		}

		/// <summary>
		/// An empty ProjectFileName means the project was never saved, so the user is sent to
		/// save-as to choose a file.
		/// </summary>
		private void SaveProc()
		{
			if(workArea.ProjectFileName != string.Empty)
			{
				// This second check matters because saveAsBtn_Click also calls SaveProc directly.
				if(workArea.IsLoading)
				{
					return;
				}
				else
				{
					// The dialog must be owned by the parent form before SaveProject starts,
					// because the serialize handlers find it through OwnedForms.
					ProgressDlg progressDlg = new ProgressDlg();
					progressDlg.Owner = FindForm();
					progressDlg.Localize(m_localizer);
					progressDlg.Closed += new EventHandler(progressDlg_Closed);
					progressDlg.Show();
					// Save failure is signalled by a false return. Closing the progress dialog is
					// left to workArea_EndSerialize, or to CloseProgressDlg in the save-as path.
					if(!workArea.SaveProject(workArea.ProjectFileName, m_bSaveWithSnapshots))
						MessageShower.ShowError(m_localizer.GetString(XmlNodes.saveProjectError));
				}
			}
			else
			{
				// No loop can form. saveAsBtn_Click sets ProjectFileName before it calls back into
				// SaveProc, so the second pass takes the file branch.
				saveAsBtn.InvokeClick();
			}
		}

		private void progressDlg_Closed(object sender, EventArgs e)
		{
			ProgressDlg progressDlg = sender as ProgressDlg;
			// The handler unsubscribes itself. Delegates compare by target and method, so the new
			// delegate removes the one added in SaveProc.
			progressDlg.Closed -= new EventHandler(progressDlg_Closed);
		}

		private void CloseProgressDlg()
		{
			Form parent = FindForm();
			// Matching dialogs are gathered first and closed afterwards, so nothing is closed
			// while OwnedForms is being walked.
			ArrayList forms = new ArrayList();
			if(parent != null)
			{
				foreach(Form ownedform in parent.OwnedForms)
				{
					if(ownedform is ProgressDlg)
					{
						forms.Add(ownedform);
					}
				}
				foreach(ProgressDlg progressDlg in forms)
				{
					progressDlg.Close();
				}
			}
		}

		/// <summary>
		/// Project save-as. The non-null saveDlg.Tag makes saveDlg_InitDone show the snapshot
		/// checkbox. saveAsBtn.Tag is null after a confirmed choice and an empty string after a
		/// cancel.
		/// </summary>
		private void saveAsBtn_Click(object sender, EventArgs e)
		{
			// A failed save is written to the console and shown to the user. The finally block
			// still closes any progress dialog, so none is left open after a failure.
			try//avoid to leave crash progress form 
			{
				saveDlg.Title = m_localizer.GetString(XmlNodes.saveProjectDlgTitle);
				
				string startupPath = Path.GetDirectoryName(Application.ExecutablePath);

				if(startupPath.EndsWith("\\"))
					startupPath = startupPath.Substring(0, startupPath.Length - 1);

				saveDlg.InitialDirectory = startupPath + "\\Data\\Projects";
				saveDlg.Filter = m_localizer.GetString(XmlNodes.projectFilter);

				// The current project file is offered again if there is one. Otherwise the
				// localized default name with .hpr is suggested, so "Project" gives "Project.hpr".
				if(workArea.ProjectFileName != string.Empty)
				{
					saveDlg.FileName = workArea.ProjectFileName;
				}
				else
				{
					saveDlg.FileName = m_localizer.GetString(XmlNodes.projectFileName) + ".hpr";
				}

				saveDlg.Tag = "Save with snapshots";
				if(saveDlg.ShowDialog() == DialogResult.OK)
				{
					
					// The name is stored before saving. SaveProc then sees a non-empty
					// ProjectFileName and saves instead of reopening save-as.
					workArea.ProjectFileName = saveDlg.FileName;
					// The user's checkbox choice replaces the value taken from the options panel
					// for this save.
					m_bSaveWithSnapshots = ((PreviewPane)saveDlg.RightControl).SaveWithSnapshots;
					Form parent = FindForm();

					ProgressDlg progressDlg = null;
					// A null parent throws NullReferenceException here. The catch below reports it
					// as a save error.
					foreach(Form ownedform in parent.OwnedForms)
					{
						if(ownedform is ProgressDlg)
						{
							progressDlg = ownedform as ProgressDlg;
						}
					}
					// If no progress dialog exists yet, SaveProc creates one and saves. If the
					// save path already opened one, the project is saved directly under it, so a
					// second dialog is never shown.
					if(progressDlg==null || !progressDlg.Created)
					{
						SaveProc();
					}
					else
					{
						if(!workArea.SaveProject(workArea.ProjectFileName, m_bSaveWithSnapshots))
							MessageShower.ShowError(m_localizer.GetString(XmlNodes.saveProjectError));
					}
					// saveAsBtn.Tag records the outcome: null after a confirmed save and an empty
					// string after a cancel.
					saveAsBtn.Tag = null;
				}
				else
				{
					saveAsBtn.Tag = "";
				}
			}
			catch(Exception ex)
			{
				// Only the exception message reaches the console. The user sees the generic
				// localized save error.
				System.Console.WriteLine(ex.Message);
				MessageShower.ShowError(m_localizer.GetString(XmlNodes.saveProjectError));
			}
			finally
			{
				// Runs on success, cancel and exception. Resetting Tag keeps the checkbox hidden
				// when the same dialog is later used for image export.
				CloseProgressDlg();
				saveDlg.Tag = null;
			}
		}

		/// <summary>
		/// Any existing file is deleted first. PNG and GIF are written with their transparency.
		/// Every other format is first drawn onto a white bitmap of the same size, so transparent
		/// pixels become white.
		/// </summary>
		public void SaveAsImage(System.Drawing.Image original, string strFileName, System.Drawing.Imaging.ImageFormat imgFormat)
		{
			// A null image returns without touching the file system.
			if(original != null)
			{
				if(File.Exists(strFileName))
				{
					// A file with the same name is removed before any writer runs.
					File.Delete(strFileName);
				}

				if (imgFormat == System.Drawing.Imaging.ImageFormat.Png)
				{
					original.Save(strFileName, imgFormat);
					return;
				}
				else if (imgFormat == System.Drawing.Imaging.ImageFormat.Gif)
				{
					ToolHelper.SaveGifWithTransparentSupport(original, strFileName);
					return;
				}

				// For example, a 640 by 480 layer image exported as JPEG becomes a 640 by 480
				// bitmap. Its transparent areas are filled with white before encoding.
				System.Drawing.Image image = new Bitmap(original.Width, original.Height);
				System.Drawing.Graphics gr = System.Drawing.Graphics.FromImage(image);
				gr.FillRectangle(System.Drawing.Brushes.White, 0, 0, 
					image.Width, image.Height);
				gr.DrawImage(original, 0, 0);
				image.Save(strFileName, imgFormat);
				// The Graphics object is disposed before the bitmap it draws on. The source image
				// is not disposed here.
				gr.Dispose();
				image.Dispose();
				gr = null;
				image = null;
			}
		}

		private void importFromFileBtn_Click(object sender, System.EventArgs e)
		{
			// The text comes from the shared Localizer.Instance rather than m_localizer, so this
			// notice also works before Localize has run.
			string msg = Localizer.Instance.GetString(XmlNodes.demoVersion);
			// Fallback text is used when the localized demo message is missing or empty.
			if (msg.Length == 0)
				msg = "This option available only in full version!";

			MessageShower.ShowInformOK(msg);
		}

		private void exportToFileBtn_Click(object sender, System.EventArgs e)
		{
			// An empty project exports nothing and shows no message.
			if(workArea.HasLayers)
			{
				saveDlg.Title = m_localizer.GetString(XmlNodes.saveImageDlgTitle);
				
				string startupPath = Path.GetDirectoryName(Application.ExecutablePath);

				if(startupPath.EndsWith("\\"))
					startupPath = startupPath.Substring(0, startupPath.Length - 1);

				// The export folder is created if it is missing, so the dialog always opens in an
				// existing directory.
				string strDir = startupPath + "\\Data\\ImageOut";
				if(!Directory.Exists(strDir))
				{
					Directory.CreateDirectory(strDir);
				}
				saveDlg.InitialDirectory = strDir;
				saveDlg.Filter = m_localizer.GetString(XmlNodes.flatImageFilter);
				// The suggested .jpg name matches the first filter entry, which is case 1 below.
				saveDlg.FileName = m_localizer.GetString(XmlNodes.projectFileName) + ".jpg";
				
				if(workArea.HasLayers)
				{
					if(saveDlg.ShowDialog() == DialogResult.OK)
					{
						System.Drawing.Image image = null;

						// The flattened image is built only after the user confirms. A null result
						// writes nothing and reports nothing.
						image = workArea.CreateFlatImage();

						if(image != null)
						{
							// FilterIndex is 1-based. The case numbers must follow the order of
							// the entries in the flatImageFilter string. An index outside 1 to 7
							// writes nothing.
							switch(saveDlg.FilterIndex)
							{
								case 1://jpg
									SaveAsImage(image, saveDlg.FileName, System.Drawing.Imaging.ImageFormat.Jpeg);
									break;
								case 2://png
									SaveAsImage(image, saveDlg.FileName, System.Drawing.Imaging.ImageFormat.Png);
									break;
								case 3://gif
									SaveAsImage(image, saveDlg.FileName, System.Drawing.Imaging.ImageFormat.Gif);
									break;
								case 4://tif
									SaveAsImage(image, saveDlg.FileName, System.Drawing.Imaging.ImageFormat.Tiff);
									break;
								case 5://bmp
									SaveAsImage(image, saveDlg.FileName, System.Drawing.Imaging.ImageFormat.Bmp);
									break;
								case 6://tga
									// The cast needs CreateFlatImage to return a Bitmap. Any other
									// Image type raises InvalidCastException.
									TgaCodec.SaveImage((Bitmap)image, saveDlg.FileName);
									break;
								case 7://wmf, emf
									// The extension test ignores case. Any extension other than
									// .wmf, including none, is saved as EMF.
									if(Path.GetExtension(saveDlg.FileName.ToUpper()) == ".WMF")
									{
										SaveAsImage(image, saveDlg.FileName, System.Drawing.Imaging.ImageFormat.Wmf);
									}
									else
									{
										SaveAsImage(image, saveDlg.FileName, System.Drawing.Imaging.ImageFormat.Emf);
									}
									break;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Exports only the active layer, as a part file in the catalog folder derived from its
		/// part info. That folder is created if it is missing.
		/// </summary>
		private void exportAsPartBtn_Click(object sender, EventArgs e)
		{
			if(workArea.HasActiveLayer)
			{
				saveDlg.Title = m_localizer.GetString(XmlNodes.saveHmpDlgTitle);
				string strDir = HMFilePart.CatalogFromPart(workArea.ActiveLayer.PartInfo);
				if(!Directory.Exists(strDir))
				{
					Directory.CreateDirectory(strDir);
				}
				saveDlg.InitialDirectory = strDir;
				saveDlg.Filter = m_localizer.GetString(XmlNodes.hmpFilter);
				// Suggests the layer's own file name with an .hmp extension, placed inside the
				// part's catalog folder.
				string fileName = workArea.ActiveLayer.LayerInfo.m_strFileName;
				if(fileName!=string.Empty)
				{
					// For a layer loaded from "nose.png", the suggestion is the catalog folder
					// plus "\nose.hmp".
					fileName = strDir + "\\" + Path.GetFileNameWithoutExtension(fileName) +".hmp";
					saveDlg.FileName = fileName;
				}
				else
				{
					saveDlg.FileName = m_localizer.GetString(XmlNodes.projectFileName) + ".hmp";
				}
				if(saveDlg.ShowDialog() == DialogResult.OK)
				{
					// The chosen path goes straight to the layer. A cancel leaves everything
					// unchanged.
					workArea.ActiveLayer.SaveAsPart(saveDlg.FileName);
				}
			}
		}

		private void undoBtn_Click(object sender, EventArgs e)
		{
			workArea.Undo();
		}

		private void redoBtn_Click(object sender, EventArgs e)
		{
			workArea.Redo();
		}

		private void ProjectPanel_Load(object sender, EventArgs e)
		{
			// These subscriptions are made at Load. The serialize events are wired in the
			// constructor, so progress handling works even before the panel is shown.
			workArea.ActiveLayerChanged += new WorkArea.ActiveLayerChangedHandler(workArea_ActiveLayerChanged);
			workArea.AddUndoEvent += new WorkArea.AddUndoHandler(workArea_AddUndoEvent);
			workArea.ProjectLoaded += new EventHandler(workArea_ProjectLoaded);
			workArea.LayerAdded += new EventHandler(workArea_LayerAdded);

			// Undo and redo start out matching the work area's current history, before any undo
			// event arrives.
			undoBtn.Enabled = workArea.CanUndo;
			redoBtn.Enabled = workArea.CanRedo;

			//Twain
			m_twain = new Twain();
			// FindForm must return a form by the time Load runs. Scanner and camera buttons are
			// enabled only if a TWAIN source can acquire.
			m_twain.Init(FindForm().Handle);
			importFromTWAINBtn.Enabled = importFromCameraBtn.Enabled = m_twain.CanAcquire;
		}

		private void workArea_AddUndoEvent(object sender, EventArgs args)
		{
			// Called whenever the work area adds an undo step. Both buttons are re-read, because a
			// new step can also clear the redo history.
			undoBtn.Enabled = workArea.CanUndo;
			redoBtn.Enabled =  workArea.CanRedo;
		}

		private void ProjectPanel_VisibleChanged(object sender, EventArgs e)
		{
			// This runs on hide as well as on show, so it also refreshes the buttons when the
			// panel disappears.
			exportToFileBtn.Enabled = workArea.HasLayers;
			undoBtn.Enabled = workArea.CanUndo;
			redoBtn.Enabled = workArea.CanRedo;
		}

		private void workArea_ActiveLayerChanged(object sender, EventArgs args)
		{
			// Skipped while hidden. ProjectPanel_VisibleChanged refreshes the same buttons when
			// the panel is shown again.
			if (this.Visible)
			{
				exportToFileBtn.Enabled = workArea.HasLayers;
				undoBtn.Enabled = workArea.CanUndo;
				redoBtn.Enabled = workArea.CanRedo;
			}
		}

		/// <summary>
		/// Shared hover handler for all panel buttons. A blank or whitespace-only hint is not
		/// shown. Leaving or pressing a button hides the hint.
		/// </summary>
		private void createBtn_MouseEnter(object sender, System.EventArgs e)
		{
			Form parentForm = FindForm();
			if(parentForm!=null && parentForm is IActionNotify)
			{
				// ToolTip.GetToolTip returns an empty string for a control without a hint, so Trim
				// never sees null here.
				string strHint = toolTip.GetToolTip(sender as Control);
				if(strHint.Trim().Length!=0)
				{
					((IActionNotify)parentForm).ShowHint(strHint);
				}
			}
		}

		private void createBtn_MouseLeave(object sender, System.EventArgs e)
		{
			// Hints go through the parent form, so a parent that is not IActionNotify shows and
			// hides nothing.
			Form parentForm = FindForm();
			if(parentForm!=null && parentForm is IActionNotify)
			{
				((IActionNotify)parentForm).HideHint();
			}
		}

		private void createBtn_MouseDown(object sender, MouseEventArgs e)
		{
			// Pressing hides the hint as well, so it is not left on screen while the click is
			// handled.
			Form parentForm = FindForm();
			if(parentForm!=null && parentForm is IActionNotify)
			{
				((IActionNotify)parentForm).HideHint();
			}
		}

		private void importFromTWAINBtn_Click(object sender, System.EventArgs e)
		{
			// Same notice and fallback text as importFromFileBtn_Click.
			string msg = Localizer.Instance.GetString(XmlNodes.demoVersion);
			if (msg.Length == 0)
				msg = "This option available only in full version!";

			MessageShower.ShowInformOK(msg);
		}

		/// <summary>
		/// Removes the filter only once, even if several TWAIN commands arrive. It then gives focus
		/// back to the form after the scanner UI.
		/// </summary>
		private void EndingScan() 
		{ 
			if(m_msgfilter == true) 
			{
				Application.RemoveMessageFilter(this);
				m_msgfilter=false;
				this.FindForm().Activate();
			}
		} 
		/// <summary>
		/// Installed through Application.AddMessageFilter during a scan. It returns false for
		/// messages the TWAIN source does not claim, so they are dispatched as usual. It returns
		/// true for TWAIN messages, so they do not reach the form.
		/// </summary>
		public bool PreFilterMessage(ref Message m)
		{
			TwainCommand cmd;   

			// PassMessage decides whether the message belongs to the TWAIN source.
			// TwainCommand.Not means it does not.
			cmd = m_twain.PassMessage(ref m);  
			if (cmd == TwainCommand.Not)  
				return false;	

			switch (cmd)  
			{ 
				case TwainCommand.TransferReady: 
				{
					// Pictures are taken before the filter is removed and the source closed. Null
					// handles are skipped, and each readable picture becomes a new layer in the
					// order the source returned them.
					ArrayList pics = m_twain.TransferPictures();
					EndingScan();
					m_twain.CloseSrc();
					for(int i = 0; i < pics.Count; i++)
					{
						// Each entry in the returned list is unboxed as an IntPtr. A zero pointer
						// is skipped without an error.
						IntPtr bih = (IntPtr) pics[i];
						if(bih != IntPtr.Zero)
						{
							// If TwainImageToGdiImage returns null, that picture is dropped, and
							// the remaining pictures still become layers.
							Image bmp = m_twain.TwainImageToGdiImage(bih);
							if(bmp!=null)
							{
								workArea.AddLayer(bmp);
							}
						}
					}
					break;
				}
				// A null command and a close request end the scan in the same way as CloseOk: the
				// filter is removed and the source closed.
				case TwainCommand.Null:
				case TwainCommand.CloseRequest:  
				{
					EndingScan();
					m_twain.CloseSrc();  
					break;
				}  
				case TwainCommand.CloseOk:   
				{
					EndingScan();
					m_twain.CloseSrc();  
					break;
				}
				// Device events are claimed and swallowed without any action.
				case TwainCommand.DeviceEvent:
				{
					break;
				}
			}

			return true;
		}

		private void importFromCameraBtn_Click(object sender, System.EventArgs e)
		{
			// Same notice and fallback text as the other import buttons.
			string msg = Localizer.Instance.GetString(XmlNodes.demoVersion);
			if (msg.Length == 0)
				msg = "This option available only in full version!";

			MessageShower.ShowInformOK(msg);
		}

		private void workArea_ProjectLoaded(object sender, System.EventArgs e)
		{
			exportToFileBtn.Enabled = workArea.HasLayers;
			// Save stays enabled after a load or a new layer, whatever HasLayers reports.
			// CanSaveProject reads this state.
			saveAsBtn.Enabled = true;
			saveBtn.Enabled = true;
		}

		private void workArea_LayerAdded(object sender, System.EventArgs e)
		{
			// Unlike the New command, a layer addition turns save and save-as on unconditionally,
			// while export still follows HasLayers.
			exportToFileBtn.Enabled = workArea.HasLayers;
			saveAsBtn.Enabled = true;
			saveBtn.Enabled = true;
		}

		/// <summary>
		/// Shared by both file dialogs for the preview pane. A file that fails to load clears the
		/// preview instead of leaving the previous thumbnail.
		/// </summary>
		private void openDlg_SelectionChanged(object sender, EventArgs e)
		{
			ExFileDialog comDlg = sender as ExFileDialog;
			PreviewPane pane = comDlg.RightControl as PreviewPane;
			// A blank selection leaves whatever preview is already shown.
			if(comDlg.FileName.Trim()!="")
			{
				if(pane!=null)
				{
					try
					{
						Image originalImage = HMImageLoader.ImageFromFile(comDlg.FileName);
						// The thumbnail is resampled to the pane's current size.
						Image image = DrawHelper.GetResampleThumb(originalImage, pane.Size);
						pane.pictureBox.Image = image;
					}
					catch(System.Exception ex)
					{
						System.Console.WriteLine(ex.Message);
						pane.pictureBox.Image = null;
					}
				}
			}
		}

		/// <summary>
		/// A non-null Tag means a project save. The snapshot checkbox is shown and preset from the
		/// options panel. Image export shows no checkbox.
		/// </summary>
		private void saveDlg_InitDone(object sender, EventArgs e)
		{
			ExFileDialog comDlg = sender as ExFileDialog;
			// saveAsBtn_Click sets Tag just before ShowDialog and clears it in its finally block.
			// Picture export and part export leave it null.
			if(comDlg.Tag != null)
			{
				PreviewPane pane = comDlg.RightControl as PreviewPane;
				pane.ShowSnapshotCheckbox(true);
				pane.SaveWithSnapshots = OptionsPanel.Instance.SaveWithSnapshotFlag;
			}
			else
			{
				PreviewPane pane = comDlg.RightControl as PreviewPane;
				pane.ShowSnapshotCheckbox(false);
			}
		}

		/// <summary>
		/// Reflects saveBtn.Enabled. It starts false and becomes true after a load or a layer
		/// addition, or after New when the new project already has layers.
		/// </summary>
		public bool CanSaveProject
		{
			get
			{
				return saveBtn.Enabled;
			}
		}
	}
}
