/*
 * Lets the user shift red, green, blue, saturation, hue, brightness, contrast and transparency on
 * the layers of the shared work area, using eight skinned scroll bars, or set the colour shifts at
 * once from a colour picker. Each scroll bar move records an undo step and writes all eight
 * values, scaled from positions treated as 0–100, into every selected or focused layer that has an
 * original image. In the other direction, active layer and layer info changes realign the bars
 * from the active layer through AlignScrollBars. Tag marks writes made here so the layer info
 * handler skips them. Localize supplies skins, texts and hint strings, and the owner shows the
 * hints through IActionNotify.
 */
namespace Bradanor.SA.Tools
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.ComponentModel;
	using System.Drawing.Imaging;
	using System.Data;
	using Bradanor.SA.IO;
	using Bradanor.SA.Core;
	using Bradanor.SA.Gui;

	/// <summary>
	/// A dialog for adjusting the colours of the selected layers.
	/// </summary>
	public class ColourerDlg : System.Windows.Forms.Form, Bradanor.SA.IO.ILocalizable
	{
		private Bradanor.SA.Gui.GradientPanel gradientPanel;
		private Bradanor.SA.Gui.SkinLabel greenLabel;
		private Bradanor.SA.Gui.SkinScrollBar greenScroll;
		private Bradanor.SA.Gui.SkinScrollBar transparencyScroll;
		private Bradanor.SA.Gui.SkinLabel transparencyLabel;
		private Bradanor.SA.Gui.SkinLabel contrastLabel;
		private Bradanor.SA.Gui.SkinScrollBar contrastScroll;
		private Bradanor.SA.Gui.SkinLabel brightnessLabel;
		private Bradanor.SA.Gui.SkinScrollBar brightnessScroll;
		private Bradanor.SA.Gui.SkinLabel hueLabel;
		private Bradanor.SA.Gui.SkinScrollBar hueScroll;
		private Bradanor.SA.Gui.SkinScrollBar saturationScroll;
		private Bradanor.SA.Gui.SkinLabel saturationLabel;
		private Bradanor.SA.Gui.SkinScrollBar blueScroll;
		private Bradanor.SA.Gui.SkinLabel blueLabel;
		private Bradanor.SA.Gui.SkinScrollBar redScroll;
		private Bradanor.SA.Gui.SkinLabel redLabel;
		private Bradanor.SA.Gui.SkinButton defineColorBtn;
		private Bradanor.SA.Gui.SkinButton closeBtn;
		/// <summary>
		/// Its texts are set in Localize, but it is made inactive in InitializeComponent, so it
		/// only stores hint strings for the mouse handlers to pass to the owner.
		/// </summary>
		private System.Windows.Forms.ToolTip toolTip;
		/// <summary>
		/// Owns the tooltip and is disposed with the form.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private ToolsManager toolsManager;
		/// <summary>
		/// The shared work area whose layers this dialog edits and whose events it subscribes to.
		/// </summary>
		private WorkArea workArea;
		/// <summary>
		/// Subscribes to the singleton's events here, and ColourerDlg_Closed removes them, so the
		/// work area stops calling into a closed dialog.
		/// </summary>
		public ColourerDlg()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			//
			// Initialize the Work Area
			//
			workArea = WorkArea.Instance;
			toolsManager = ToolsManager.Instance;
			//
			// Initialize the event handlers
			//
			workArea.ActiveLayerChanged += new Bradanor.SA.Core.WorkArea.ActiveLayerChangedHandler(this.workArea_ActiveLayerChanged);
			workArea.LayerInfoChanged += new Bradanor.SA.Core.WorkArea.LayerInfoChangedHandler(this.workArea_LayerInfoChanged);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed components are released, and only when called from Dispose rather than
			// from a finalizer.
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ColourerDlg));
			this.gradientPanel = new Bradanor.SA.Gui.GradientPanel();
			this.greenLabel = new Bradanor.SA.Gui.SkinLabel();
			this.greenScroll = new Bradanor.SA.Gui.SkinScrollBar();
			this.transparencyScroll = new Bradanor.SA.Gui.SkinScrollBar();
			this.transparencyLabel = new Bradanor.SA.Gui.SkinLabel();
			this.contrastLabel = new Bradanor.SA.Gui.SkinLabel();
			this.contrastScroll = new Bradanor.SA.Gui.SkinScrollBar();
			this.brightnessLabel = new Bradanor.SA.Gui.SkinLabel();
			this.brightnessScroll = new Bradanor.SA.Gui.SkinScrollBar();
			this.hueLabel = new Bradanor.SA.Gui.SkinLabel();
			this.hueScroll = new Bradanor.SA.Gui.SkinScrollBar();
			this.saturationScroll = new Bradanor.SA.Gui.SkinScrollBar();
			this.saturationLabel = new Bradanor.SA.Gui.SkinLabel();
			this.blueScroll = new Bradanor.SA.Gui.SkinScrollBar();
			this.blueLabel = new Bradanor.SA.Gui.SkinLabel();
			this.redScroll = new Bradanor.SA.Gui.SkinScrollBar();
			this.redLabel = new Bradanor.SA.Gui.SkinLabel();
			this.closeBtn = new Bradanor.SA.Gui.SkinButton();
			this.defineColorBtn = new Bradanor.SA.Gui.SkinButton();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.gradientPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.greenLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.transparencyLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.contrastLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.brightnessLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.hueLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.saturationLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.blueLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.redLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.closeBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.defineColorBtn)).BeginInit();
			this.SuspendLayout();
			// 
			// gradientPanel
			// 
			this.gradientPanel.Caption = null;
			this.gradientPanel.Controls.Add(this.greenLabel);
			this.gradientPanel.Controls.Add(this.greenScroll);
			this.gradientPanel.Controls.Add(this.transparencyScroll);
			this.gradientPanel.Controls.Add(this.transparencyLabel);
			this.gradientPanel.Controls.Add(this.contrastLabel);
			this.gradientPanel.Controls.Add(this.contrastScroll);
			this.gradientPanel.Controls.Add(this.brightnessLabel);
			this.gradientPanel.Controls.Add(this.brightnessScroll);
			this.gradientPanel.Controls.Add(this.hueLabel);
			this.gradientPanel.Controls.Add(this.hueScroll);
			this.gradientPanel.Controls.Add(this.saturationScroll);
			this.gradientPanel.Controls.Add(this.saturationLabel);
			this.gradientPanel.Controls.Add(this.blueScroll);
			this.gradientPanel.Controls.Add(this.blueLabel);
			this.gradientPanel.Controls.Add(this.redScroll);
			this.gradientPanel.Controls.Add(this.redLabel);
			this.gradientPanel.Controls.Add(this.closeBtn);
			this.gradientPanel.CornerRadius = 12;
			this.gradientPanel.EndColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(229)), ((System.Byte)(178)));
			this.gradientPanel.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
			this.gradientPanel.HorizontalScroll = false;
			this.gradientPanel.InnerShadow = true;
			this.gradientPanel.Location = new System.Drawing.Point(0, 0);
			this.gradientPanel.Name = "gradientPanel";
			this.gradientPanel.ShadowAnchors = System.Windows.Forms.AnchorStyles.None;
			this.gradientPanel.ShadowStyle = Bradanor.SA.Gui.ShadowStyle.MediumShadow;
			this.gradientPanel.ShowShadow = true;
			this.gradientPanel.Size = new System.Drawing.Size(210, 336);
			this.gradientPanel.StartColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(229)), ((System.Byte)(178)));
			this.gradientPanel.TabIndex = 2;
			this.gradientPanel.VerticalScroll = false;
			// 
			// greenLabel
			// 
			this.greenLabel.BackColor = System.Drawing.Color.Transparent;
			this.greenLabel.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(204)));
			this.greenLabel.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(98)), ((System.Byte)(139)), ((System.Byte)(48)));
			this.greenLabel.Location = new System.Drawing.Point(48, 50);
			this.greenLabel.Name = "greenLabel";
			this.greenLabel.Size = new System.Drawing.Size(114, 14);
			this.greenLabel.TabIndex = 50;
			this.greenLabel.Text = "Green";
			this.greenLabel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			// 
			// greenScroll
			// 
			this.greenScroll.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.greenScroll.EndBackColor = System.Drawing.Color.White;
			this.greenScroll.Location = new System.Drawing.Point(14, 66);
			this.greenScroll.Name = "greenScroll";
			this.greenScroll.Position = 0;
			this.greenScroll.Size = new System.Drawing.Size(183, 17);
			this.greenScroll.SkinGroup = new Bradanor.SA.Gui.SkinScrollBar.ScrollbarSkinGroups(((System.Drawing.Image)(resources.GetObject("resource"))), null, null, ((System.Drawing.Image)(resources.GetObject("resource1"))), null, null, ((System.Drawing.Image)(resources.GetObject("resource2"))), null, null);
			this.greenScroll.StartBackColor = System.Drawing.Color.FromArgb(((System.Byte)(175)), ((System.Byte)(211)), ((System.Byte)(148)));
			this.greenScroll.TabIndex = 49;
			this.greenScroll.PositionChanged += new Bradanor.SA.Gui.SkinScrollBar.PositionChangedHandler(this.redScroll_PositionChanged);
			this.greenScroll.MouseEnter += new System.EventHandler(this.defineColorBtn_MouseEnter);
			this.greenScroll.MouseLeave += new System.EventHandler(this.defineColorBtn_MouseLeave);
			this.greenScroll.MouseDown += new System.Windows.Forms.MouseEventHandler(this.defineColorBtn_MouseDown);
			// 
			// transparencyScroll
			// 
			this.transparencyScroll.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.transparencyScroll.EndBackColor = System.Drawing.Color.White;
			this.transparencyScroll.Location = new System.Drawing.Point(14, 306);
			this.transparencyScroll.Name = "transparencyScroll";
			this.transparencyScroll.Position = 0;
			this.transparencyScroll.Size = new System.Drawing.Size(183, 17);
			this.transparencyScroll.SkinGroup = new Bradanor.SA.Gui.SkinScrollBar.ScrollbarSkinGroups(((System.Drawing.Image)(resources.GetObject("resource3"))), null, null, ((System.Drawing.Image)(resources.GetObject("resource4"))), null, null, ((System.Drawing.Image)(resources.GetObject("resource5"))), null, null);
			this.transparencyScroll.StartBackColor = System.Drawing.Color.FromArgb(((System.Byte)(175)), ((System.Byte)(211)), ((System.Byte)(148)));
			this.transparencyScroll.TabIndex = 48;
			this.transparencyScroll.PositionChanged += new Bradanor.SA.Gui.SkinScrollBar.PositionChangedHandler(this.redScroll_PositionChanged);
			this.transparencyScroll.MouseEnter += new System.EventHandler(this.defineColorBtn_MouseEnter);
			this.transparencyScroll.MouseLeave += new System.EventHandler(this.defineColorBtn_MouseLeave);
			this.transparencyScroll.MouseDown += new System.Windows.Forms.MouseEventHandler(this.defineColorBtn_MouseDown);
			// 
			// transparencyLabel
			// 
			this.transparencyLabel.BackColor = System.Drawing.Color.Transparent;
			this.transparencyLabel.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(204)));
			this.transparencyLabel.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(98)), ((System.Byte)(139)), ((System.Byte)(48)));
			this.transparencyLabel.Location = new System.Drawing.Point(48, 290);
			this.transparencyLabel.Name = "transparencyLabel";
			this.transparencyLabel.Size = new System.Drawing.Size(114, 14);
			this.transparencyLabel.TabIndex = 47;
			this.transparencyLabel.Text = "Transparency";
			this.transparencyLabel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			// 
			// contrastLabel
			// 
			this.contrastLabel.BackColor = System.Drawing.Color.Transparent;
			this.contrastLabel.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(204)));
			this.contrastLabel.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(98)), ((System.Byte)(139)), ((System.Byte)(48)));
			this.contrastLabel.Location = new System.Drawing.Point(48, 250);
			this.contrastLabel.Name = "contrastLabel";
			this.contrastLabel.Size = new System.Drawing.Size(114, 14);
			this.contrastLabel.TabIndex = 46;
			this.contrastLabel.Text = "Contrast";
			this.contrastLabel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			// 
			// contrastScroll
			// 
			this.contrastScroll.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.contrastScroll.EndBackColor = System.Drawing.Color.White;
			this.contrastScroll.Location = new System.Drawing.Point(14, 266);
			this.contrastScroll.Name = "contrastScroll";
			this.contrastScroll.Position = 0;
			this.contrastScroll.Size = new System.Drawing.Size(183, 17);
			this.contrastScroll.SkinGroup = new Bradanor.SA.Gui.SkinScrollBar.ScrollbarSkinGroups(((System.Drawing.Image)(resources.GetObject("resource6"))), null, null, ((System.Drawing.Image)(resources.GetObject("resource7"))), null, null, ((System.Drawing.Image)(resources.GetObject("resource8"))), null, null);
			this.contrastScroll.StartBackColor = System.Drawing.Color.FromArgb(((System.Byte)(175)), ((System.Byte)(211)), ((System.Byte)(148)));
			this.contrastScroll.TabIndex = 45;
			this.contrastScroll.PositionChanged += new Bradanor.SA.Gui.SkinScrollBar.PositionChangedHandler(this.redScroll_PositionChanged);
			this.contrastScroll.MouseEnter += new System.EventHandler(this.defineColorBtn_MouseEnter);
			this.contrastScroll.MouseLeave += new System.EventHandler(this.defineColorBtn_MouseLeave);
			this.contrastScroll.MouseDown += new System.Windows.Forms.MouseEventHandler(this.defineColorBtn_MouseDown);
			// 
			// brightnessLabel
			// 
			this.brightnessLabel.BackColor = System.Drawing.Color.Transparent;
			this.brightnessLabel.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(204)));
			this.brightnessLabel.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(98)), ((System.Byte)(139)), ((System.Byte)(48)));
			this.brightnessLabel.Location = new System.Drawing.Point(48, 210);
			this.brightnessLabel.Name = "brightnessLabel";
			this.brightnessLabel.Size = new System.Drawing.Size(114, 14);
			this.brightnessLabel.TabIndex = 44;
			this.brightnessLabel.Text = "Brightness";
			this.brightnessLabel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			// 
			// brightnessScroll
			// 
			this.brightnessScroll.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.brightnessScroll.EndBackColor = System.Drawing.Color.White;
			this.brightnessScroll.Location = new System.Drawing.Point(14, 226);
			this.brightnessScroll.Name = "brightnessScroll";
			this.brightnessScroll.Position = 0;
			this.brightnessScroll.Size = new System.Drawing.Size(183, 17);
			this.brightnessScroll.SkinGroup = new Bradanor.SA.Gui.SkinScrollBar.ScrollbarSkinGroups(((System.Drawing.Image)(resources.GetObject("resource9"))), null, null, ((System.Drawing.Image)(resources.GetObject("resource10"))), null, null, ((System.Drawing.Image)(resources.GetObject("resource11"))), null, null);
			this.brightnessScroll.StartBackColor = System.Drawing.Color.FromArgb(((System.Byte)(175)), ((System.Byte)(211)), ((System.Byte)(148)));
			this.brightnessScroll.TabIndex = 43;
			this.brightnessScroll.PositionChanged += new Bradanor.SA.Gui.SkinScrollBar.PositionChangedHandler(this.redScroll_PositionChanged);
			this.brightnessScroll.MouseEnter += new System.EventHandler(this.defineColorBtn_MouseEnter);
			this.brightnessScroll.MouseLeave += new System.EventHandler(this.defineColorBtn_MouseLeave);
			this.brightnessScroll.MouseDown += new System.Windows.Forms.MouseEventHandler(this.defineColorBtn_MouseDown);
			// 
			// hueLabel
			// 
			this.hueLabel.BackColor = System.Drawing.Color.Transparent;
			this.hueLabel.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(204)));
			this.hueLabel.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(98)), ((System.Byte)(139)), ((System.Byte)(48)));
			this.hueLabel.Location = new System.Drawing.Point(48, 170);
			this.hueLabel.Name = "hueLabel";
			this.hueLabel.Size = new System.Drawing.Size(114, 14);
			this.hueLabel.TabIndex = 42;
			this.hueLabel.Text = "Hue";
			this.hueLabel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			// 
			// hueScroll
			// 
			this.hueScroll.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.hueScroll.EndBackColor = System.Drawing.Color.White;
			this.hueScroll.Location = new System.Drawing.Point(14, 186);
			this.hueScroll.Name = "hueScroll";
			this.hueScroll.Position = 0;
			this.hueScroll.Size = new System.Drawing.Size(183, 17);
			this.hueScroll.SkinGroup = new Bradanor.SA.Gui.SkinScrollBar.ScrollbarSkinGroups(((System.Drawing.Image)(resources.GetObject("resource12"))), null, null, ((System.Drawing.Image)(resources.GetObject("resource13"))), null, null, ((System.Drawing.Image)(resources.GetObject("resource14"))), null, null);
			this.hueScroll.StartBackColor = System.Drawing.Color.FromArgb(((System.Byte)(175)), ((System.Byte)(211)), ((System.Byte)(148)));
			this.hueScroll.TabIndex = 41;
			this.hueScroll.PositionChanged += new Bradanor.SA.Gui.SkinScrollBar.PositionChangedHandler(this.redScroll_PositionChanged);
			this.hueScroll.MouseEnter += new System.EventHandler(this.defineColorBtn_MouseEnter);
			this.hueScroll.MouseLeave += new System.EventHandler(this.defineColorBtn_MouseLeave);
			this.hueScroll.MouseDown += new System.Windows.Forms.MouseEventHandler(this.defineColorBtn_MouseDown);
			// 
			// saturationScroll
			// 
			this.saturationScroll.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.saturationScroll.EndBackColor = System.Drawing.Color.White;
			this.saturationScroll.Location = new System.Drawing.Point(14, 146);
			this.saturationScroll.Name = "saturationScroll";
			this.saturationScroll.Position = 0;
			this.saturationScroll.Size = new System.Drawing.Size(183, 17);
			this.saturationScroll.SkinGroup = new Bradanor.SA.Gui.SkinScrollBar.ScrollbarSkinGroups(((System.Drawing.Image)(resources.GetObject("resource15"))), null, null, ((System.Drawing.Image)(resources.GetObject("resource16"))), null, null, ((System.Drawing.Image)(resources.GetObject("resource17"))), null, null);
			this.saturationScroll.StartBackColor = System.Drawing.Color.FromArgb(((System.Byte)(175)), ((System.Byte)(211)), ((System.Byte)(148)));
			this.saturationScroll.TabIndex = 39;
			this.saturationScroll.PositionChanged += new Bradanor.SA.Gui.SkinScrollBar.PositionChangedHandler(this.redScroll_PositionChanged);
			this.saturationScroll.MouseEnter += new System.EventHandler(this.defineColorBtn_MouseEnter);
			this.saturationScroll.MouseLeave += new System.EventHandler(this.defineColorBtn_MouseLeave);
			this.saturationScroll.MouseDown += new System.Windows.Forms.MouseEventHandler(this.defineColorBtn_MouseDown);
			// 
			// saturationLabel
			// 
			this.saturationLabel.BackColor = System.Drawing.Color.Transparent;
			this.saturationLabel.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(204)));
			this.saturationLabel.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(98)), ((System.Byte)(139)), ((System.Byte)(48)));
			this.saturationLabel.Location = new System.Drawing.Point(48, 130);
			this.saturationLabel.Name = "saturationLabel";
			this.saturationLabel.Size = new System.Drawing.Size(114, 14);
			this.saturationLabel.TabIndex = 40;
			this.saturationLabel.Text = "Saturation";
			this.saturationLabel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			// 
			// blueScroll
			// 
			this.blueScroll.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.blueScroll.EndBackColor = System.Drawing.Color.White;
			this.blueScroll.Location = new System.Drawing.Point(14, 106);
			this.blueScroll.Name = "blueScroll";
			this.blueScroll.Position = 0;
			this.blueScroll.Size = new System.Drawing.Size(183, 17);
			this.blueScroll.SkinGroup = new Bradanor.SA.Gui.SkinScrollBar.ScrollbarSkinGroups(((System.Drawing.Image)(resources.GetObject("resource18"))), null, null, ((System.Drawing.Image)(resources.GetObject("resource19"))), null, null, ((System.Drawing.Image)(resources.GetObject("resource20"))), null, null);
			this.blueScroll.StartBackColor = System.Drawing.Color.FromArgb(((System.Byte)(175)), ((System.Byte)(211)), ((System.Byte)(148)));
			this.blueScroll.TabIndex = 37;
			this.blueScroll.PositionChanged += new Bradanor.SA.Gui.SkinScrollBar.PositionChangedHandler(this.redScroll_PositionChanged);
			this.blueScroll.MouseEnter += new System.EventHandler(this.defineColorBtn_MouseEnter);
			this.blueScroll.MouseLeave += new System.EventHandler(this.defineColorBtn_MouseLeave);
			this.blueScroll.MouseDown += new System.Windows.Forms.MouseEventHandler(this.defineColorBtn_MouseDown);
			// 
			// blueLabel
			// 
			this.blueLabel.BackColor = System.Drawing.Color.Transparent;
			this.blueLabel.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(204)));
			this.blueLabel.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(98)), ((System.Byte)(139)), ((System.Byte)(48)));
			this.blueLabel.Location = new System.Drawing.Point(48, 90);
			this.blueLabel.Name = "blueLabel";
			this.blueLabel.Size = new System.Drawing.Size(114, 14);
			this.blueLabel.TabIndex = 38;
			this.blueLabel.Text = "Blue";
			this.blueLabel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			// 
			// redScroll
			// 
			this.redScroll.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.redScroll.EndBackColor = System.Drawing.Color.White;
			this.redScroll.Location = new System.Drawing.Point(14, 34);
			this.redScroll.Name = "redScroll";
			this.redScroll.Position = 0;
			this.redScroll.Size = new System.Drawing.Size(183, 17);
			this.redScroll.SkinGroup = new Bradanor.SA.Gui.SkinScrollBar.ScrollbarSkinGroups(((System.Drawing.Image)(resources.GetObject("resource21"))), null, null, ((System.Drawing.Image)(resources.GetObject("resource22"))), null, null, ((System.Drawing.Image)(resources.GetObject("resource23"))), null, null);
			this.redScroll.StartBackColor = System.Drawing.Color.FromArgb(((System.Byte)(175)), ((System.Byte)(211)), ((System.Byte)(148)));
			this.redScroll.TabIndex = 35;
			this.redScroll.PositionChanged += new Bradanor.SA.Gui.SkinScrollBar.PositionChangedHandler(this.redScroll_PositionChanged);
			this.redScroll.MouseEnter += new System.EventHandler(this.defineColorBtn_MouseEnter);
			this.redScroll.MouseLeave += new System.EventHandler(this.defineColorBtn_MouseLeave);
			this.redScroll.MouseDown += new System.Windows.Forms.MouseEventHandler(this.defineColorBtn_MouseDown);
			// 
			// redLabel
			// 
			this.redLabel.BackColor = System.Drawing.Color.Transparent;
			this.redLabel.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(204)));
			this.redLabel.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(98)), ((System.Byte)(139)), ((System.Byte)(48)));
			this.redLabel.Location = new System.Drawing.Point(48, 18);
			this.redLabel.Name = "redLabel";
			this.redLabel.Size = new System.Drawing.Size(114, 14);
			this.redLabel.TabIndex = 36;
			this.redLabel.Text = "Red";
			this.redLabel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			// 
			// closeBtn
			// 
			this.closeBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.closeBtn.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Bold);
			this.closeBtn.ForeColor = System.Drawing.Color.Transparent;
			this.closeBtn.Location = new System.Drawing.Point(180, 5);
			this.closeBtn.LockResize = false;
			this.closeBtn.Name = "closeBtn";
			this.closeBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("closeBtn.NormalSkin")));
			this.closeBtn.ShowPushing = true;
			this.closeBtn.ShowShadow = false;
			this.closeBtn.Size = new System.Drawing.Size(24, 24);
			this.closeBtn.TabIndex = 24;
			this.closeBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.closeBtn.Click += new System.EventHandler(this.closeBtn_Click);
			this.closeBtn.MouseEnter += new System.EventHandler(this.defineColorBtn_MouseEnter);
			this.closeBtn.MouseLeave += new System.EventHandler(this.defineColorBtn_MouseLeave);
			this.closeBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.defineColorBtn_MouseDown);
			// 
			// defineColorBtn
			// 
			this.defineColorBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.defineColorBtn.BackColor = System.Drawing.Color.Transparent;
			this.defineColorBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.defineColorBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.defineColorBtn.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(66)), ((System.Byte)(114)), ((System.Byte)(0)));
			this.defineColorBtn.Location = new System.Drawing.Point(8, 352);
			this.defineColorBtn.LockResize = false;
			this.defineColorBtn.Name = "defineColorBtn";
			this.defineColorBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("defineColorBtn.NormalSkin")));
			this.defineColorBtn.ShowPushing = true;
			this.defineColorBtn.ShowShadow = false;
			this.defineColorBtn.Size = new System.Drawing.Size(194, 25);
			this.defineColorBtn.TabIndex = 23;
			this.defineColorBtn.Text = "Define colour";
			this.defineColorBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.defineColorBtn.Click += new System.EventHandler(this.defineColorBtn_Click);
			this.defineColorBtn.MouseEnter += new System.EventHandler(this.defineColorBtn_MouseEnter);
			this.defineColorBtn.MouseLeave += new System.EventHandler(this.defineColorBtn_MouseLeave);
			this.defineColorBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.defineColorBtn_MouseDown);
			// 
			// toolTip
			// 
			this.toolTip.Active = false;
			// 
			// ColourerDlg
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(229)), ((System.Byte)(178)));
			this.ClientSize = new System.Drawing.Size(210, 384);
			this.ControlBox = false;
			this.Controls.Add(this.defineColorBtn);
			this.Controls.Add(this.gradientPanel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "ColourerDlg";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "ColourerDlg";
			this.SizeChanged += new System.EventHandler(this.ColourerDlg_SizeChanged);
			this.Load += new System.EventHandler(this.ColourerDlg_Load);
			this.Closed += new System.EventHandler(this.ColourerDlg_Closed);
			this.gradientPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.greenLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.transparencyLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.contrastLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.brightnessLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.hueLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.saturationLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.blueLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.redLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.closeBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.defineColorBtn)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		#region UI methods

		/// <summary>
		/// Used for drawing the background image
		/// </summary>
		protected override void OnPaintBackground(System.Windows.Forms.PaintEventArgs pe)
		{
			// When Localize has assigned a skin, it is tiled over the display rectangle instead of
			// the plain back colour.
			if(BackgroundImage == null) 
			{
				//
				// No background image 
				//
				base.OnPaintBackground(pe);
			} 
			else 
			{
				//
				// Draw background image
				//
				using(TextureBrush br = new TextureBrush(BackgroundImage, 
					System.Drawing.Drawing2D.WrapMode.Tile))
					pe.Graphics.FillRectangle(br, DisplayRectangle);
			}
		}
		#endregion UI methods

		#region Localize
		/// <summary>
		/// On Handler for Localizer
		/// </summary>
		public void Localize(Localizer localizer)
		{
			// Every localized lookup below runs in this block, so a failed lookup leaves the
			// remaining controls with their earlier values.
			try
			{
				#region Handle NULL instances
				//
				// Avoid processing NULL references
				//
				if(null == localizer) return;
				#endregion Handle NULL instances
				#region Main background image
				BackgroundImage = gradientPanel.TextureImage = localizer.GetImage(XmlNodes.WindowColour, XmlAttributes.Skin);
				gradientPanel.TextureImage = localizer.GetImage(XmlNodes.WindowColour, XmlAttributes.Skin);
				#endregion Main background image


				#region Main dialog controls

				#region Dialog labels
				// A label for red
				redLabel.Text = localizer.GetString(XmlNodes.ColourerRed);
				// A label for green
				greenLabel.Text = localizer.GetString(XmlNodes.ColourerGreen);
				// A label for blue
				blueLabel.Text = localizer.GetString(XmlNodes.ColourerBlue);
				// A label for saturation
				saturationLabel.Text = localizer.GetString(XmlNodes.ColourerSaturation);
				// A label for hue
				hueLabel.Text = localizer.GetString(XmlNodes.ColourerHue);
				// A label for brightness
				brightnessLabel.Text = localizer.GetString(XmlNodes.ColourerBrightness);
				// A label for contrast
				contrastLabel.Text = localizer.GetString(XmlNodes.ColourerContrast);
				// A label for transparency
				transparencyLabel.Text = localizer.GetString(XmlNodes.ColourerTransparency);
				#endregion Dialog labels


				// Scroll bar images
				SkinScrollBar.ScrollbarSkinGroups scrollbarSkins = new SkinScrollBar.ScrollbarSkinGroups();
				// One skin group is built from the shared dialog button images and then assigned
				// to all eight scroll bars.
				scrollbarSkins.LeftNormalSkin = localizer.GetImage(XmlNodes.MarshalDialogsLeftButton, XmlAttributes.NormalSkin);
				scrollbarSkins.LeftActiveSkin = localizer.GetImage(XmlNodes.MarshalDialogsLeftButton, XmlAttributes.ActiveSkin);
				scrollbarSkins.LeftPressedSkin = localizer.GetImage(XmlNodes.MarshalDialogsLeftButton, XmlAttributes.PressedSkin);
				scrollbarSkins.RightNormalSkin = localizer.GetImage(XmlNodes.MarshalDialogsRightButton, XmlAttributes.NormalSkin);
				scrollbarSkins.RightActiveSkin = localizer.GetImage(XmlNodes.MarshalDialogsRightButton, XmlAttributes.ActiveSkin);
				scrollbarSkins.RightPressedSkin = localizer.GetImage(XmlNodes.MarshalDialogsRightButton, XmlAttributes.PressedSkin);
				scrollbarSkins.ThumbNormalSkin = localizer.GetImage(XmlNodes.MarshalDialogsThumb, XmlAttributes.NormalSkin);
				scrollbarSkins.ThumbActiveSkin = localizer.GetImage(XmlNodes.MarshalDialogsThumb, XmlAttributes.ActiveSkin);
				scrollbarSkins.ThumbPressedSkin = localizer.GetImage(XmlNodes.MarshalDialogsThumb, XmlAttributes.PressedSkin);

				// The chained assignment gives every bar the same ScrollbarSkinGroups object
				// rather than eight separate ones.
				redScroll.SkinGroup = greenScroll.SkinGroup = blueScroll.SkinGroup = hueScroll.SkinGroup = 
					saturationScroll.SkinGroup = brightnessScroll.SkinGroup = contrastScroll.SkinGroup = 
					transparencyScroll.SkinGroup = scrollbarSkins;


				// Get the images for the define colour button
				defineColorBtn.NormalSkin = localizer.GetImage(XmlNodes.ColourerDialogButton, XmlAttributes.NormalSkin);
				defineColorBtn.ActiveSkin = localizer.GetImage(XmlNodes.ColourerDialogButton, XmlAttributes.ActiveSkin);
				defineColorBtn.PressedSkin = localizer.GetImage(XmlNodes.ColourerDialogButton, XmlAttributes.PressedSkin);
				defineColorBtn.Text = localizer.GetString(XmlNodes.ColourerDialogButton);
				// Get the images for the close button
				closeBtn.NormalSkin = localizer.GetImage(XmlNodes.CloseDialog, XmlAttributes.NormalSkin);
				closeBtn.ActiveSkin = localizer.GetImage(XmlNodes.CloseDialog, XmlAttributes.ActiveSkin);
				closeBtn.PressedSkin = localizer.GetImage(XmlNodes.CloseDialog, XmlAttributes.PressedSkin);

				#region Hint texts
				// The hint texts are keyed by the same nodes as the labels and buttons;
				// defineColorBtn_MouseEnter reads them back with GetToolTip.
				toolTip.SetToolTip(defineColorBtn, localizer.GetHint(XmlNodes.ColourerDialogButton));
				toolTip.SetToolTip(closeBtn, localizer.GetHint(XmlNodes.CloseDialog));
				toolTip.SetToolTip(redScroll, localizer.GetHint(XmlNodes.ColourerRed));
				toolTip.SetToolTip(greenScroll, localizer.GetHint(XmlNodes.ColourerGreen));
				toolTip.SetToolTip(blueScroll, localizer.GetHint(XmlNodes.ColourerBlue));
				toolTip.SetToolTip(saturationScroll, localizer.GetHint(XmlNodes.ColourerSaturation));
				toolTip.SetToolTip(hueScroll, localizer.GetHint(XmlNodes.ColourerHue));
				toolTip.SetToolTip(brightnessScroll, localizer.GetHint(XmlNodes.ColourerBrightness));
				toolTip.SetToolTip(contrastScroll, localizer.GetHint(XmlNodes.ColourerContrast));
				toolTip.SetToolTip(transparencyScroll, localizer.GetHint(XmlNodes.ColourerTransparency));
				#endregion Hint texts
				
				#endregion Main dialog controls
			}
			catch(Exception ex)
			{
				// Rethrows anything raised while localizing to the caller.
				throw ex;
			}
		}
		#endregion Localize

		#region Methods

		/// <summary>
		/// A method for aligning the scroll bars based on the input values
		/// </summary>
		private void AlignScrollBars(int brightness, int contrast, int red, int green, int blue, int saturation, int hue, int alpha) 
		{
			// Scale the values to fit the scroll bars
			redScroll.Position = (red + 128) * 100 / 256;
			// Green, blue, saturation, hue and brightness use the same mapping as red: -128 gives
			// 0, 0 gives (128*100)/256 = 50, and 127 gives 25500/256 = 99.
			greenScroll.Position = (green + 128) * 100 / 256;
			blueScroll.Position = (blue + 128) * 100 / 256;
			// Scale the values to fit the scroll bars
			brightnessScroll.Position = (brightness + 128) * 100 / 256;
			// Scale the values to fit the scroll bars
			contrastScroll.Position = contrast * 100 / 300;
			// Integer division makes the round trip lossy: a shift of 127 becomes position 99,
			// which redScroll_PositionChanged turns back into 25344/100 - 128 = 125.
			saturationScroll.Position = (saturation + 128) * 100 / 256;
			// Contrast, computed just above, has no offset and a range of 300, so a contrast of
			// 150 maps to 15000/300 = 50.
			hueScroll.Position = (hue + 128) * 100 / 256;
			// Transparency is the inverse of alpha. Alpha 255 gives position 0, and alpha 128
			// gives 12700/255 = 49, which maps back to 255 - 12495/100 = 131.
			transparencyScroll.Position = (255 - alpha) * 100 / 255;
		}
		#endregion Methods

		#region Event handlers

		/// <summary>
		/// A handler for when the dialog is closed, used for housekeeping
		/// </summary>
		private void ColourerDlg_Closed(object sender, System.EventArgs e)
		{
			//
			// Detach event handlers
			//
			workArea.LayerInfoChanged -= new Bradanor.SA.Core.WorkArea.LayerInfoChangedHandler(this.workArea_LayerInfoChanged);
			// Removing with a new delegate works because delegates compare equal when they have
			// the same target and method.
			workArea.ActiveLayerChanged -= new Bradanor.SA.Core.WorkArea.ActiveLayerChangedHandler(this.workArea_ActiveLayerChanged);
		}

		/// <summary>
		/// A handler for when the position of the scroll bars changes
		/// </summary>
		private void redScroll_PositionChanged(object sender, Bradanor.SA.Gui.SkinScrollBar.PosChangedEventArgs args)
		{
			//
			// Check if we have any layers
			//
			if(false == workArea.HasLayers) return;
			//
			// Add something to the undo history
			//
			workArea.AddUndo();
			//
			// This variable keeps the layer info change handler from
			// realigning the scroll bars while the new values are applied.
			//
			Tag = "1";
			//
			// Go over all selected or focused layers and apply the new values
			//
			foreach(Layer layer in workArea.Layers) 
			{
				// Layers without an original image are skipped, and so are layers that are neither
				// selected nor focused.
				if(null == layer.OriginalImage) continue;
				if(false == layer.Selected && false == layer.Focused) continue;

				// The info is copied, edited and written back through the setter at the end. If
				// LayerInfo is a value type, edits to the local copy alone would be lost.
				LayerInfo info = layer.LayerInfo;
				//
				// Convert and set the values based on the new value for the
				// scroll bars.
				//
				info.m_nShiftR = 256 * redScroll.Position / 100 - 128;
				// Every bar's position is reapplied, not only the one that moved, so all eight
				// values are rewritten from the current bars. Position 50 gives 256*50/100 - 128 =
				// 0.
				info.m_nShiftG = 256 * greenScroll.Position / 100 - 128;
				info.m_nShiftB = 256 * blueScroll.Position / 100 - 128;
				info.m_nBrightness = 256 * brightnessScroll.Position / 100 - 128;
				// Position 50 gives a contrast of 300*50/100 = 150, and position 0 gives 0.
				info.m_nContrast = 300 * contrastScroll.Position / 100;
				// Position 0 gives alpha 255, and position 100 gives alpha 0.
				info.m_nShiftAlpha = 255 - 255 * transparencyScroll.Position / 100;
				info.m_nShiftHue = 256 * hueScroll.Position / 100 - 128;
				info.m_nShiftSat = 256 * saturationScroll.Position / 100 - 128;

				// This assignment applies the changed values to the layer.
				layer.LayerInfo = info;
			}
			//
			// The handler can be used again for manual input
			//
			Tag = null;
		}

		/// <summary>
		/// A handler for when the color picker form is closed
		/// </summary>
		private void dlg_Closed(object sender, System.EventArgs e)
		{
			// Gives focus back to the window that owns the picker, which is this dialog's owner
			// (set in defineColorBtn_Click).
			Bradanor.SA.Gui.ColorPickerDlg currDlg = sender as Bradanor.SA.Gui.ColorPickerDlg;
			//
			// Give the owner window back the focus
			//
			if(null == currDlg.Owner) return;
			currDlg.Owner.BringToFront();
		}

		/// <summary>
		/// A handler for the define colour button
		/// </summary>
		private void defineColorBtn_Click(object sender, System.EventArgs e)
		{
			//
			// Launch the colour picker
			//
			Bradanor.SA.Gui.ColorPickerDlg dlg = new Bradanor.SA.Gui.ColorPickerDlg();
			//
			// Localize the dialog
			//
			dlg.Localize(WorkArea.Instance.Localizer);
			//
			// Attach a close handler
			//
			dlg.Owner = this.Owner;
			// The picker gets the same owner as this dialog, so dlg_Closed brings that owner, not
			// this dialog, to the front.
			dlg.Closed += new System.EventHandler(dlg_Closed);
			// Show the dialog to the user
			if(DialogResult.OK == dlg.ShowDialog()) 
			{
				// The picker returns RGB, and RGBtoHSL returns the result packed into a Color. The
				// code below reads hue from R, saturation from G and brightness from B.
				Color RGB = dlg.SelectedColor;
				// Only the colour, hue, saturation and brightness shifts are set from the picker;
				// contrast and alpha keep their layer values.
				Color HSL = Bradanor.SA.Tools.ToolHelper.RGBtoHSL(RGB);
				//
				// Add something to the undo history
				//
				workArea.AddUndo();
				//
				// Set the values based on the new values from the
				// color picker form.
				//
				foreach(Layer layer in workArea.Layers) 
				{
					// Same filter as the scroll bar handler: layers without an original image, and
					// layers that are neither selected nor focused, are left alone.
					if(null == layer.OriginalImage) continue;
					if(false == layer.Selected && false == layer.Focused) continue;

					LayerInfo info = layer.LayerInfo;

					// The 0–255 channels become shifts in -128..127. For example, a picked colour
					// of (200, 100, 0) gives shifts of 72, -28 and -128.
					info.m_nShiftR = RGB.R - 128;
					info.m_nShiftG = RGB.G - 128;
					info.m_nShiftB = RGB.B - 128;
					info.m_nBrightness = HSL.B -128;
					info.m_nShiftHue = HSL.R - 128;
					info.m_nShiftSat = HSL.G - 128;

					// Tag is not set here, so if this raises LayerInfoChanged, the bars realign
					// from the active layer.
					layer.LayerInfo = info;
				}
			}
		}

		/// <summary>
		/// A handler for the close button
		/// </summary>
		private void closeBtn_Click(object sender, System.EventArgs e)
		{
			//
			// Close the dialog
			//
			this.Close();
		}

		#region Hint handling
		/// <summary>
		/// A handler for when the pointer is inside one of the buttons
		/// </summary>
		private void defineColorBtn_MouseEnter(object sender, System.EventArgs e)
		{
			//
			// Notify the owner
			//
			if(null != Owner && Owner is IActionNotify) 
				((IActionNotify)Owner).ShowHint(toolTip.GetToolTip(sender as Control));
		}

		/// <summary>
		/// A handler for when the user presses one of the buttons
		/// </summary>
		private void defineColorBtn_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			//
			// Force hiding of hint
			//
			if(null != Owner && Owner is IActionNotify) 
				((IActionNotify)Owner).HideHint();
		}

		/// <summary>
		/// A handler for when the pointer is outside the buttons
		/// </summary>
		private void defineColorBtn_MouseLeave(object sender, System.EventArgs e)
		{
			//
			// Force hiding of hint
			//
			if(null != Owner && Owner is IActionNotify) 
				((IActionNotify)Owner).HideHint();
		}
		#endregion Hint handling

		/// <summary>
		/// Handler for active layer change
		/// </summary>
		private void workArea_ActiveLayerChanged(object sender, System.EventArgs args)
		{
			//
			// Check if the dialog is visible
			//
			if(false == Visible) return;
			//
			// Check if there is an active layer
			//
			if(false == workArea.HasActiveLayer) return;
			//
			// Update the scroll bars
			//
			LayerInfo info = workArea.ActiveLayer.LayerInfo;
			// Called directly from ColourerDlg_Load as well, so the bars start out matching the
			// active layer.
			AlignScrollBars(info.m_nBrightness, info.m_nContrast, info.m_nShiftR, 
				info.m_nShiftG, info.m_nShiftB, info.m_nShiftSat, info.m_nShiftHue, 
				info.m_nShiftAlpha);
		}

		private void ColourerDlg_SizeChanged(object sender, System.EventArgs e)
		{
			//
			// Make custom form region
			//
			if(Width == 0 || Height == 0) return;
			// Clips the borderless form to a rounded rectangle with 7-pixel corners. A zero width
			// or height, checked just above, skips this step.
			Region = NativeMethods.CreateRoundRectRgn(ClientRectangle, 7, 7);
		}

		/// <summary>
		/// No layer event arrives when the dialog first opens, so the sync is run by hand here.
		/// </summary>
		private void ColourerDlg_Load(object sender, System.EventArgs e)
		{
			//
			// Call handler explicitly to initialize the scroll bars
			//
			workArea_ActiveLayerChanged(sender, e);
		}

		/// <summary>
		/// Handler for change of layer info
		/// </summary>
		private void workArea_LayerInfoChanged(object sender, LayerEventArgs args)
		{
			//
			// Check if the dialog is visible
			//
			if(false == Visible) return;
			//
			// Check if there is an active layer
			//
			if(false == workArea.HasActiveLayer) return;
			//
			// Check that the layer info didn't originate from this window
			//
			if(Tag != null) return;
			//
			// Update the scroll bars
			//
			LayerInfo info = workArea.ActiveLayer.LayerInfo;
			// Only outside changes reach this line, because redScroll_PositionChanged sets Tag
			// while it writes values.
			AlignScrollBars(info.m_nBrightness, info.m_nContrast, info.m_nShiftR, 
				info.m_nShiftG, info.m_nShiftB, info.m_nShiftSat, info.m_nShiftHue, 
				info.m_nShiftAlpha);
		}
		#endregion Event handlers

	}
}
