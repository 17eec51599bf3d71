/*
 * Hosts a panel of general settings and keeps them in step with Data\preferences.dat, which sits
 * in the executable's folder. Preferences are read when the panel loads and again when it is shown
 * inside an idle AnimationPanel. They are written back when the panel is hidden and when its host
 * form closes. Localize sets the panel's texts and skins and fills animationPanel with one picture
 * per animation file. animationTimer then cycles through those pictures while the gradient switch
 * is on. The static instance field holds the most recently constructed panel.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Bradanor.SA.IO;
using Bradanor.SA.Core;
using Bradanor.SA.Gui;
using Bradanor.SA.Tools;
using System.Drawing;

namespace Bradanor.SA.Panels
{
	/// <summary>
	/// This is panel that consists of some form controls that should give
	/// for user possibility to setup general parameters of the mode.
	/// </summary>
	public class OptionsPanel : UserControl, ILocalizable
	{
		#region Private members

		private IContainer components;					// Components container
		private Localizer m_localizer;					// Panel localizer
		private SkinLabel hintLabel;
		private SkinSpinEdit intervalSpinEdit;
		private SkinCheckBox saveWithSnapshots;
		private WorkArea workArea;
		private SkinCheckBox runWizardAtStart;

		private GradientPanel gradientPanel;
		private SkinCheckBox gradientSwitch;
		private SkinLabel numOfFramesLabel;
		private SkinSpinEdit numOfFrames;
		/// <summary>
		/// Holds one docked PictureBox per animation file found by Localize; whichever child is
		/// visible counts as the current frame.
		/// </summary>
		private AnimationPanel animationPanel;
		/// <summary>
		/// Owned by components. It starts enabled at 3000 ms, is turned off when the panel hides,
		/// and is turned back on only by gradientSwitch_CheckedChanged or numOfFrames_ValueChanged.
		/// </summary>
		private System.Windows.Forms.Timer animationTimer;
		private SkinCheckBox showLinkAtStart;
		// Static instant of object for this class.
		private static OptionsPanel instance;

		#endregion Private members

		#region Constructor, destructor

		/// <summary>
		/// Constructor.
		/// </summary>
		public OptionsPanel(WorkArea workArea)
		{
			// Set before InitializeComponent, so Instance points at the newest panel even while
			// its controls are still being built.
			instance = this;
			InitializeComponent();
			this.workArea = workArea;

			// User painting with double buffering lets OnPaintBackground draw the texture without
			// the default erase showing through between frames.
			SetStyle(ControlStyles.AllPaintingInWmPaint | 
			ControlStyles.UserPaint | ControlStyles.DoubleBuffer, true);

			// Applies the style bits just set to the existing window.
			UpdateStyles();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Disposing components also disposes animationTimer, which was created inside that
			// container.
			if(disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// Initialize all components and properties of the form
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.intervalSpinEdit = new SkinSpinEdit();
			this.hintLabel = new SkinLabel();
			this.saveWithSnapshots = new SkinCheckBox();
			this.runWizardAtStart = new SkinCheckBox();
			this.gradientPanel = new GradientPanel();
			this.animationPanel = new AnimationPanel();
			this.numOfFramesLabel = new SkinLabel();
			this.numOfFrames = new SkinSpinEdit();
			this.gradientSwitch = new SkinCheckBox();
			this.animationTimer = new System.Windows.Forms.Timer(this.components);
			this.showLinkAtStart = new Bradanor.SA.Gui.SkinCheckBox();
			((System.ComponentModel.ISupportInitialize)(this.hintLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.saveWithSnapshots)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.runWizardAtStart)).BeginInit();
			this.gradientPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numOfFramesLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gradientSwitch)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.showLinkAtStart)).BeginInit();
			this.SuspendLayout();
			// 
			// intervalSpinEdit
			// 
			this.intervalSpinEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.intervalSpinEdit.BackColor = System.Drawing.Color.Transparent;
			this.intervalSpinEdit.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.intervalSpinEdit.Location = new System.Drawing.Point(159, 128);
			this.intervalSpinEdit.MaxValue = 9900;
			this.intervalSpinEdit.MinValue = 200;
			this.intervalSpinEdit.Name = "intervalSpinEdit";
			this.intervalSpinEdit.Size = new System.Drawing.Size(72, 32);
			this.intervalSpinEdit.Step = 100;
			this.intervalSpinEdit.TabIndex = 54;
			this.intervalSpinEdit.Value = 4000;
			// 
			// hintLabel
			// 
			this.hintLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.hintLabel.BackColor = System.Drawing.Color.Transparent;
			this.hintLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.hintLabel.ForeColor = System.Drawing.Color.FromArgb(98, 139, 48);
			this.hintLabel.Location = new System.Drawing.Point(8, 136);
			this.hintLabel.Name = "hintLabel";
			this.hintLabel.Size = new System.Drawing.Size(151, 23);
			this.hintLabel.TabIndex = 55;
			this.hintLabel.Text = "Hint interval(ms):";
			// 
			// saveWithSnapshots
			// 
			this.saveWithSnapshots.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.saveWithSnapshots.BackColor = System.Drawing.Color.Transparent;
			this.saveWithSnapshots.Checked = true;
			this.saveWithSnapshots.CheckState = System.Windows.Forms.CheckState.Checked;
			this.saveWithSnapshots.Cursor = System.Windows.Forms.Cursors.Hand;
			this.saveWithSnapshots.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.saveWithSnapshots.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.saveWithSnapshots.ForeColor = System.Drawing.Color.FromArgb(98, 139, 48);
			this.saveWithSnapshots.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
			this.saveWithSnapshots.Location = new System.Drawing.Point(8, 56);
			this.saveWithSnapshots.Name = "saveWithSnapshots";
			this.saveWithSnapshots.Size = new System.Drawing.Size(224, 24);
			this.saveWithSnapshots.TabIndex = 56;
			this.saveWithSnapshots.Text = "Save project with snapshots";
			// 
			// runWizardAtStart
			// 
			this.runWizardAtStart.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.runWizardAtStart.BackColor = System.Drawing.Color.Transparent;
			this.runWizardAtStart.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
			this.runWizardAtStart.Checked = true;
			this.runWizardAtStart.CheckState = System.Windows.Forms.CheckState.Checked;
			this.runWizardAtStart.Cursor = System.Windows.Forms.Cursors.Hand;
			this.runWizardAtStart.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.runWizardAtStart.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.runWizardAtStart.ForeColor = System.Drawing.Color.FromArgb(98, 139, 48);
			this.runWizardAtStart.Location = new System.Drawing.Point(8, 16);
			this.runWizardAtStart.Name = "runWizardAtStart";
			this.runWizardAtStart.Size = new System.Drawing.Size(220, 32);
			this.runWizardAtStart.TabIndex = 57;
			this.runWizardAtStart.Text = "Always run wizard when program started ";
			// 
			// gradientPanel
			// 
			this.gradientPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.gradientPanel.Caption = null;
			this.gradientPanel.Controls.Add(this.animationPanel);
			this.gradientPanel.Controls.Add(this.numOfFramesLabel);
			this.gradientPanel.Controls.Add(this.numOfFrames);
			this.gradientPanel.Controls.Add(this.gradientSwitch);
			this.gradientPanel.CornerRadius = 10;
			this.gradientPanel.EndColor = System.Drawing.Color.FromArgb(222, 229, 178);
			this.gradientPanel.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
			this.gradientPanel.HorizontalScroll = false;
			this.gradientPanel.InnerShadow = false;
			this.gradientPanel.Location = new System.Drawing.Point(8, 176);
			this.gradientPanel.Name = "gradientPanel";
			this.gradientPanel.ShadowAnchors = System.Windows.Forms.AnchorStyles.None;
			this.gradientPanel.ShadowStyle = Bradanor.SA.Gui.ShadowStyle.BottomAndRightShadow;
			this.gradientPanel.ShowShadow = true;
			this.gradientPanel.Size = new System.Drawing.Size(216, 240);
			this.gradientPanel.StartColor = System.Drawing.Color.FromArgb(222, 229, 178);
			this.gradientPanel.TabIndex = 59;
			this.gradientPanel.VerticalScroll = false;
			// 
			// animationPanel
			// 
			this.animationPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.animationPanel.BackColor = System.Drawing.Color.Transparent;
			this.animationPanel.Location = new System.Drawing.Point(8, 80);
			this.animationPanel.Name = "animationPanel";
			this.animationPanel.Size = new System.Drawing.Size(200, 152);
			this.animationPanel.TabIndex = 64;
			// 
			// numOfFramesLabel
			// 
			this.numOfFramesLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.numOfFramesLabel.BackColor = System.Drawing.Color.Transparent;
			this.numOfFramesLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.numOfFramesLabel.ForeColor = System.Drawing.Color.FromArgb(98, 139, 48);
			this.numOfFramesLabel.Location = new System.Drawing.Point(8, 48);
			this.numOfFramesLabel.Name = "numOfFramesLabel";
			this.numOfFramesLabel.Size = new System.Drawing.Size(132, 24);
			this.numOfFramesLabel.TabIndex = 62;
			this.numOfFramesLabel.Text = "Number of frames:";
			// 
			// numOfFrames
			// 
			this.numOfFrames.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.numOfFrames.BackColor = System.Drawing.Color.Transparent;
			this.numOfFrames.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.numOfFrames.Location = new System.Drawing.Point(141, 40);
			this.numOfFrames.MaxValue = 100;
			this.numOfFrames.MinValue = 0;
			this.numOfFrames.Name = "numOfFrames";
			this.numOfFrames.Size = new System.Drawing.Size(72, 32);
			this.numOfFrames.TabIndex = 63;
			this.numOfFrames.Value = 23;
			this.numOfFrames.ValueChanged += new Bradanor.SA.Gui.SkinSpinEdit.ValueChangedHandler(this.numOfFrames_ValueChanged);
			// 
			// gradientSwitch
			// 
			this.gradientSwitch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.gradientSwitch.BackColor = System.Drawing.Color.Transparent;
			this.gradientSwitch.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
			this.gradientSwitch.Checked = true;
			this.gradientSwitch.CheckState = System.Windows.Forms.CheckState.Checked;
			this.gradientSwitch.Cursor = System.Windows.Forms.Cursors.Hand;
			this.gradientSwitch.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.gradientSwitch.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.gradientSwitch.ForeColor = System.Drawing.Color.FromArgb(98, 139, 48);
			this.gradientSwitch.Location = new System.Drawing.Point(8, 8);
			this.gradientSwitch.Name = "gradientSwitch";
			this.gradientSwitch.Size = new System.Drawing.Size(201, 32);
			this.gradientSwitch.TabIndex = 60;
			this.gradientSwitch.Text = "Gradient switch between control views";
			this.gradientSwitch.CheckedChanged += new System.EventHandler(this.gradientSwitch_CheckedChanged);
			// 
			// animationTimer
			// 
			this.animationTimer.Enabled = true;
			this.animationTimer.Interval = 3000;
			this.animationTimer.Tick += new System.EventHandler(this.animationTimer_Tick);
			// 
			// showLinkAtStart
			// 
			this.showLinkAtStart.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.showLinkAtStart.BackColor = System.Drawing.Color.Transparent;
			this.showLinkAtStart.Cursor = System.Windows.Forms.Cursors.Hand;
			this.showLinkAtStart.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.showLinkAtStart.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.showLinkAtStart.ForeColor = System.Drawing.Color.FromArgb(98, 139, 48);
			this.showLinkAtStart.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
			this.showLinkAtStart.Location = new System.Drawing.Point(8, 88);
			this.showLinkAtStart.Name = "showLinkAtStart";
			this.showLinkAtStart.Size = new System.Drawing.Size(224, 24);
			this.showLinkAtStart.TabIndex = 60;
			this.showLinkAtStart.Text = "Show link when program starts ";
			// 
			// OptionsPanel
			// 
			this.BackColor = System.Drawing.Color.FromArgb(222, 229, 178);
			this.Controls.Add(this.showLinkAtStart);
			this.Controls.Add(this.gradientPanel);
			this.Controls.Add(this.runWizardAtStart);
			this.Controls.Add(this.saveWithSnapshots);
			this.Controls.Add(this.hintLabel);
			this.Controls.Add(this.intervalSpinEdit);
			this.Name = "OptionsPanel";
			this.Size = new System.Drawing.Size(232, 552);
			this.VisibleChanged += new System.EventHandler(this.OptionsPanel_VisibleChanged);
			this.Load += new System.EventHandler(this.OptionsPanel_Load);
			((System.ComponentModel.ISupportInitialize)(this.hintLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.saveWithSnapshots)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.runWizardAtStart)).EndInit();
			this.gradientPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numOfFramesLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gradientSwitch)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.showLinkAtStart)).EndInit();
			this.ResumeLayout(false);

		}


		#endregion Constructor, destructor

		#region Public methods

		/// <summary>
		/// Localize the panel
		/// </summary>
		/// <param name="localizer">Localizer object</param>
		public void Localize(Localizer localizer)
		{
			// Any failure below is rethrown to the caller, so a bad localizer resource stops the
			// rest of localization.
			try
			{
				// A null localizer leaves texts, skins, m_localizer and the animation frames
				// unchanged.
				if (localizer == null)
					return;

				// One image serves as both the panel background, painted in OnPaintBackground, and
				// the gradient panel's texture.
				this.gradientPanel.TextureImage = this.BackgroundImage = 
					localizer.GetImage(XmlNodes.OptionsPanel, XmlAttributes.Background);

				m_localizer	= localizer;

				hintLabel.Text = localizer.GetString(XmlNodes.HintInterval);
				saveWithSnapshots.Text = localizer.GetString(XmlNodes.SaveWithSnapshots);
				showLinkAtStart.Text = localizer.GetString(XmlNodes.ShowLinkAtStart);
				runWizardAtStart.Text = localizer.GetString(XmlNodes.RunWizardAtStart);
				gradientSwitch.Text = localizer.GetString(XmlNodes.GradientSwitch);
				numOfFramesLabel.Text = localizer.GetString(XmlNodes.NumberOfFrames);

				// Both spin edits receive the same button images, so their up and down buttons
				// always look alike.
				intervalSpinEdit.upBtn.NormalSkin = numOfFrames.upBtn.NormalSkin = localizer.GetImage(XmlNodes.UpBtn);
				intervalSpinEdit.upBtn.ActiveSkin = numOfFrames.upBtn.ActiveSkin = localizer.GetImage(XmlNodes.UpBtn, XmlAttributes.ActiveSkin);
				intervalSpinEdit.upBtn.PressedSkin = numOfFrames.upBtn.PressedSkin = localizer.GetImage(XmlNodes.UpBtn, XmlAttributes.PressedSkin);

				intervalSpinEdit.downBtn.NormalSkin = numOfFrames.downBtn.NormalSkin = localizer.GetImage(XmlNodes.DownBtn);
				intervalSpinEdit.downBtn.ActiveSkin = numOfFrames.downBtn.ActiveSkin = localizer.GetImage(XmlNodes.DownBtn, XmlAttributes.ActiveSkin);
				intervalSpinEdit.downBtn.PressedSkin = numOfFrames.downBtn.PressedSkin = localizer.GetImage(XmlNodes.DownBtn, XmlAttributes.PressedSkin);

				// File names come from the OptionsAnimation entries in their sequential order,
				// which becomes the frame order.
				object[] animationFiles = localizer.GetSequentialAttributes(XmlNodes.OptionsAnimation, XmlAttributes.FileName);
				string appDir = System.IO.Path.GetDirectoryName(Application.ExecutablePath);
				// Strips a trailing separator so exactly one is added below, for example "C:\"
				// becomes "C:" and the result is "C:\" plus the path.
				if (appDir.EndsWith("\\"))
					appDir = appDir.Substring(0, appDir.Length - 1);
				// Each file name is later appended straight onto this path with no separator added
				// between them.
				string pathName = appDir + @"\" + localizer.GetAttribute(XmlNodes.Options, XmlAttributes.Path);

				// Files that do not exist are skipped without error, so the frame count can be
				// lower than the number of entries.
				foreach (object animationFile in animationFiles)
				{
					// Filling options panel gradient control with images
					if (System.IO.File.Exists(pathName + animationFile.ToString()))
					{
						PictureBox p = new PictureBox();
						p.Image = HMImageLoader.ImageFromFile(pathName + animationFile.ToString());
						this.animationPanel.Controls.Add(p);
						// Frames start hidden; only the one chosen by the timer, or the first
						// frame below, is shown.
						p.Visible = false;
						p.SizeMode = PictureBoxSizeMode.CenterImage;
						p.Dock = DockStyle.Fill;
					}
				}

				// Shows the first frame so that animationTimer_Tick has a visible current frame to
				// advance from; with no frames the tick does nothing.
				if (this.animationPanel.Controls.Count > 0)
					this.animationPanel.Controls[0].Visible = true;        
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		#endregion Public methods

		#region Private methods

		/// <summary>
		/// Returns the xml attribute from XmlNodeList
		/// </summary>
		/// <param name="elemList">Node list</param>
		/// <param name="attribute">Attribute name</param>
		/// <returns>Xml attribute object</returns>
		private System.Xml.XmlAttribute GetAttributeFromNode(System.Xml.XmlNodeList elemList, string attribute)
		{
			// Reads only the first matching element, and any exception is swallowed and turned
			// into null.
			try
			{
				// An empty list, meaning no such element, yields null, so callers leave their
				// control untouched.
				if (elemList.Count > 0)
				{
					System.Xml.XmlNode elem = elemList[0];
					if (elem.Attributes != null)
						return elem.Attributes[attribute];
				}
			}
			catch {}

			return null;
		}

		/// <summary>
		/// Loads user prefereces
		/// </summary>
		private void LoadPreferences()
		{
			// Unlike SavePreferences, nothing here catches a missing or malformed file, so the
			// exception reaches the Load or VisibleChanged handler.
			System.Xml.XmlDataDocument xmlDoc = new System.Xml.XmlDataDocument();
			// With no resolver, external references in the file are not fetched.
			xmlDoc.XmlResolver = null;
			string appDir = System.IO.Path.GetDirectoryName(Application.ExecutablePath);
			if (appDir.EndsWith("\\"))
				appDir = appDir.Substring(0, appDir.Length - 1);
			xmlDoc.Load(appDir + @"\Data\preferences.dat");

			// Save with snapshots
			System.Xml.XmlNodeList elemList = xmlDoc.GetElementsByTagName(XmlNodes.SaveWithSnapshots.ToString());
			// Only the value "Enable", in any letter case, checks the box; any other value
			// unchecks it, and a missing attribute keeps the current state. runWizardAtStart is
			// never read here.
			System.Xml.XmlAttribute attr = GetAttributeFromNode(elemList, XmlAttributes.Status.ToString());
			if (attr != null) 
				saveWithSnapshots.Checked = string.Compare(attr.Value, "Enable", true) == 0;

			// Show links
			elemList = xmlDoc.GetElementsByTagName("Links");
			attr = GetAttributeFromNode(elemList, XmlAttributes.Status.ToString());
			if (attr != null) 
				showLinkAtStart.Checked = string.Compare(attr.Value, "Enable", true) == 0;

			// Gradient switch
			elemList = xmlDoc.GetElementsByTagName(XmlNodes.GradientSwitch.ToString());
			attr = GetAttributeFromNode(elemList, XmlAttributes.Status.ToString());
			if (attr != null)
				gradientSwitch.Checked = string.Compare(attr.Value, "Enable", true) == 0;

			// Hint interval
			try
			{
				// If reading, converting or assigning throws, for example on the value "abc", the
				// interval falls back to 5000 instead of the designer default of 4000.
				elemList = xmlDoc.GetElementsByTagName(XmlNodes.HintInterval.ToString());
				attr = GetAttributeFromNode(elemList, XmlAttributes.Value.ToString());
				if (attr != null)
					this.intervalSpinEdit.Value = System.Convert.ToInt32(attr.Value);
			}
			catch 
			{
				this.intervalSpinEdit.Value = 5000;
			}

			// Number of frames
			try
			{
				// On any failure the frame count falls back to 23, which matches the designer
				// default.
				elemList = xmlDoc.GetElementsByTagName(XmlNodes.NumberOfFrames.ToString());
				attr = GetAttributeFromNode(elemList, XmlAttributes.Value.ToString());
				if (attr != null)
				{
					this.numOfFrames.Value = System.Convert.ToInt32(attr.Value);					
				}
			}
			catch
			{
				this.numOfFrames.Value = 23;				
			}
		}

		/// <summary>
		/// Savep user prefereces
		/// </summary>
		private void SavePreferences()
		{
			// Only attributes that already exist in the file are updated; none are created. Errors
			// are shown to the user rather than thrown.
			try
			{
				System.Xml.XmlDataDocument xmlDoc = new System.Xml.XmlDataDocument();
				xmlDoc.XmlResolver = null;
				string appDir = System.IO.Path.GetDirectoryName(Application.ExecutablePath);
				if (appDir.EndsWith("\\"))
					appDir = appDir.Substring(0, appDir.Length - 1);

				xmlDoc.Load(appDir + @"\Data\preferences.dat");

				// Save with snapshots
				System.Xml.XmlNodeList elemList = xmlDoc.GetElementsByTagName(XmlNodes.SaveWithSnapshots.ToString());
				System.Xml.XmlAttribute attr = GetAttributeFromNode(elemList, XmlAttributes.Status.ToString());
				if (attr != null)
					attr.Value = saveWithSnapshots.Checked ? "Enable" : "Disable";			

				// Show wizard at start of program
				elemList = xmlDoc.GetElementsByTagName(XmlNodes.RunWizardAtStart.ToString());
				// After OptionsPanel_Load has run, runWizardAtStart is unchecked, so this writes
				// "Disable" whenever the attribute is present.
				attr = GetAttributeFromNode(elemList, XmlAttributes.Status.ToString());
				if (attr != null)
					attr.Value = runWizardAtStart.Checked ? "Enable" : "Disable";			

				// Show links
				elemList = xmlDoc.GetElementsByTagName("Links");
				attr = GetAttributeFromNode(elemList, XmlAttributes.Status.ToString());
				if (attr != null)
					attr.Value = showLinkAtStart.Checked ? "Enable" : "Disable";			

				// Gradient switch
				elemList = xmlDoc.GetElementsByTagName(XmlNodes.GradientSwitch.ToString());
				attr = GetAttributeFromNode(elemList, XmlAttributes.Status.ToString());
				if (attr != null)
					attr.Value = gradientSwitch.Checked ? "Enable" : "Disable";
			
				// Hint interval
				elemList = xmlDoc.GetElementsByTagName(XmlNodes.HintInterval.ToString());
				attr = GetAttributeFromNode(elemList, XmlAttributes.Value.ToString());
				if (attr != null)
					attr.Value = this.intervalSpinEdit.Value.ToString();	

				// Number of Frames
				elemList = xmlDoc.GetElementsByTagName(XmlNodes.NumberOfFrames.ToString());
				attr = GetAttributeFromNode(elemList, XmlAttributes.Value.ToString());
				if (attr != null)
					attr.Value = this.numOfFrames.Value.ToString();					

				// Saving file
				xmlDoc.Save(appDir + @"\Data\preferences.dat");
			}
			catch (Exception ex)
			{
				MessageShower.ShowError(ex.Message);
			}
		}

		#endregion Private methods

		#region Events handling
		
		/// <summary>
		/// Panel visibility changed event
		/// </summary>
		private void OptionsPanel_VisibleChanged(object sender, EventArgs e)
		{
			// Preferences are reloaded on show only when the parent is an AnimationPanel that is
			// not mid-animation. Under any other parent, animationIdle is false and showing the panel
			// does not reload.
			bool animationIdle = (Parent is AnimationPanel) ? 
				!((AnimationPanel)Parent).IsAnimate : false;

			if (this.Visible) 
			{
				if (animationIdle)
				{
					// Keeps the designer from reading the preferences file.
					if (!DesignMode)
						LoadPreferences();
				}
			}

			if (!Visible)
			{
				if (!DesignMode)
				{
					// Hiding saves the current settings and stops cycling through frames.
					SavePreferences();

					this.animationTimer.Enabled = false;
				}
			}
		}

		/// <summary>
		/// Load event
		/// </summary>
		private void OptionsPanel_Load(object sender, EventArgs e)
		{
			// Preferences are loaded on every Load regardless of the parent. Saving on the host
			// form's Closed event covers a form that closes without hiding the panel first.
			LoadPreferences();			
			FindForm().Closed += new EventHandler(OptionsPanel_Closed);
			
			// Runs after loading, so this option always appears off and cannot be changed here.
			this.runWizardAtStart.Checked = false;
			this.runWizardAtStart.Enabled = false;
		}

		/// <summary>
		/// Form closed event hanlder
		/// </summary>
		private void OptionsPanel_Closed(object sender, EventArgs e) 
		{
			SavePreferences();
		}

		/// <summary>
		/// Switch check changed event hanlder
		/// </summary>
		private void gradientSwitch_CheckedChanged(object sender, EventArgs e)
		{
			// The frame count and the frame cycling both follow the switch; turning it off freezes
			// the current picture.
			this.numOfFrames.Enabled = this.gradientSwitch.Checked;
			this.animationTimer.Enabled = this.gradientSwitch.Checked;
		}

		/// <summary>
		/// Num of frame changed handler
		/// </summary>
		private void numOfFrames_ValueChanged(object sender, EventArgs args)
		{
			// Writes a static value, so it affects every AnimationPanel, not only this one.
			AnimationPanel.NumOfFrames = this.numOfFrames.Value;
			this.animationTimer.Enabled = this.gradientSwitch.Checked;
		}

		/// <summary>
		/// Animation timer handler
		/// </summary>
		private void animationTimer_Tick(object sender, EventArgs e)
		{
			// Advances from the first visible frame to the next one and wraps at the end; with 3
			// frames and frame 2 visible, frame 0 is shown next.
			Control current = null;
			foreach (Control control in animationPanel.Controls)
			{
				if (control.Visible)
				{
					current = control;
					break;
				}
			}

			if (current != null)
			{
				int index = this.animationPanel.Controls.IndexOf(current);
				if (index + 1 < this.animationPanel.Controls.Count)
				{
					animationPanel.ShowAndAnimate(index + 1);
				}
				else
					if (this.animationPanel.Controls.Count > 0)
					animationPanel.ShowAndAnimate(0);

				return;
			}
		}
		#endregion Events handling

		#region Paints

		/// <summary>
		/// On paint background
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs pe)
		{			
			// Calling base class paint background procedure
			base.OnPaintBackground(pe);

			// Without an image only the default background is drawn.
			if (this.BackgroundImage == null)
			{
				base.OnPaintBackground(pe);
				return;
			}

			// Clamp draws the image once from the top-left corner without tiling it.
			using (TextureBrush brush = new TextureBrush(this.BackgroundImage, System.Drawing.Drawing2D.WrapMode.Clamp))
			{
				pe.Graphics.FillRectangle(brush, this.DisplayRectangle);
			}
		}

		#endregion Paints

		#region Public properties

		/// <summary>
		/// Gets hint interval value (in ms)
		/// </summary>
		public int HintInterval
		{
			get
			{
				// The live spin-edit value in milliseconds, between 200 and 9900 in steps of 100.
				return this.intervalSpinEdit.Value;
			}
		}

		/// <summary>
		/// Gets save with snapshot flag
		/// </summary>
		public bool SaveWithSnapshotFlag
		{
			get
			{
				return this.saveWithSnapshots.Checked;
			}
		}

		/// <summary>
		/// Gets run wizard at start flag
		/// </summary>
		public bool RunWizardAtStartFlag
		{
			get
			{
				return this.runWizardAtStart.Checked;
			}
		}

		/// <summary>
		/// Gets gradient switch flag
		/// </summary>
		public bool GradientSwitchFlag
		{
			get
			{
				return this.gradientSwitch.Checked;
			}
		}

		/// <summary>
		/// Gets number of animation frames
		/// </summary>
		public int NumberOfFrames
		{
			get
			{
				// The live spin-edit value, between 0 and 100.
				return  this.numOfFrames.Value;
			}
		}

		/// <summary>
		/// Returns instance of OptionsPanel class
		/// </summary>
		public static OptionsPanel Instance
		{
			get
			{
				return instance;
			}

			set
			{
				// Replaces the instance set by the constructor; assigning null clears it.
				instance = value;
			}
		}

		#endregion Public properties
	}
}
