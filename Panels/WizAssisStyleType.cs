/*
 * Loads a style table from an XML database named in preferences.dat, shows each row's preview in a
 * thumbnail view, and filters the thumbnails by three check-combo selections plus the sex chosen
 * on another wizard page. Localize needs the control to sit two levels deep so Parent.Parent
 * exists, and it fills the three filter combos. OnPageSetActive then loads the styles and applies
 * the first filter. Clicking a thumbnail finds its row in the table that LoadStyles stored in
 * m_selStyles. It replaces the work area's part layers with one layer for each column that names
 * an existing part file.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Text;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using Bradanor.SA.Gui;
using Bradanor.SA.IO;
using Bradanor.SA.Core;

namespace Bradanor.SA.Panels
{
	/// <summary>
	/// Wizard page for selecting style preferences.
	/// </summary>
	public class WizAssisStyleType : System.Windows.Forms.UserControl, Bradanor.SA.IO.ILocalizable, Bradanor.SA.Core.IWizardPage
	{
		/// <summary>
		/// First table of the style database. LoadStyles sets it only after every row's preview has
		/// been queued, and SelectedStyles and the thumbnail click handler read it. It stays null
		/// until a load gets that far.
		/// </summary>
		private DataTable		m_selStyles	=	null;


	#region Windows Form Designer generated code

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private GradientPanel typePanel;
		private Bradanor.SA.Gui.SkinLabel fringeLabel;
		private Bradanor.SA.Gui.CheckComboBox optionCombo;
		private Bradanor.SA.Gui.ThumbView thumbView;
		private Bradanor.SA.Gui.SkinLabel headerLabel;
		private Bradanor.SA.Gui.CheckComboBox occassionCombo;
		private Bradanor.SA.Gui.CheckComboBox typeCombo;
		private Bradanor.SA.Gui.CheckComboBox styleCompCombo;
		private Bradanor.SA.Gui.SkinLabel typeLabel;
		private Bradanor.SA.Gui.SkinLabel styleCompLabel;
		private Bradanor.SA.Gui.SkinLabel occasionLabel;

		public WizAssisStyleType()
		{
			// This call is required by the Windows.Forms Designer.
			//
			InitializeComponent();
			// Double buffering with all painting in WM_PAINT cuts flicker when the tiled
			// background is repainted.
			this.SetStyle(System.Windows.Forms.ControlStyles.DoubleBuffer|System.Windows.Forms.ControlStyles.AllPaintingInWmPaint, true);
			this.UpdateStyles();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(WizAssisStyleType));
			this.typePanel = new Bradanor.SA.Gui.GradientPanel();
			this.occassionCombo = new Bradanor.SA.Gui.CheckComboBox();
			this.typeCombo = new Bradanor.SA.Gui.CheckComboBox();
			this.fringeLabel = new Bradanor.SA.Gui.SkinLabel();
			this.styleCompCombo = new Bradanor.SA.Gui.CheckComboBox();
			this.typeLabel = new Bradanor.SA.Gui.SkinLabel();
			this.styleCompLabel = new Bradanor.SA.Gui.SkinLabel();
			this.optionCombo = new Bradanor.SA.Gui.CheckComboBox();
			this.occasionLabel = new Bradanor.SA.Gui.SkinLabel();
			this.headerLabel = new Bradanor.SA.Gui.SkinLabel();
			this.thumbView = new Bradanor.SA.Gui.ThumbView();
			this.typePanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.occassionCombo)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.typeCombo)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.fringeLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleCompCombo)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.typeLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleCompLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.optionCombo)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.occasionLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.headerLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.thumbView)).BeginInit();
			this.SuspendLayout();
			// 
			// typePanel
			// 
			this.typePanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.typePanel.Caption = null;
			this.typePanel.Controls.Add(this.occassionCombo);
			this.typePanel.Controls.Add(this.typeCombo);
			this.typePanel.Controls.Add(this.fringeLabel);
			this.typePanel.Controls.Add(this.styleCompCombo);
			this.typePanel.Controls.Add(this.typeLabel);
			this.typePanel.Controls.Add(this.styleCompLabel);
			this.typePanel.Controls.Add(this.optionCombo);
			this.typePanel.Controls.Add(this.occasionLabel);
			this.typePanel.CornerRadius = 10;
			this.typePanel.EndColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(229)), ((System.Byte)(178)));
			this.typePanel.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
			this.typePanel.HorizontalScroll = false;
			this.typePanel.InnerShadow = false;
			this.typePanel.Location = new System.Drawing.Point(4, 24);
			this.typePanel.Name = "typePanel";
			this.typePanel.ShadowAnchors = System.Windows.Forms.AnchorStyles.None;
			this.typePanel.ShadowStyle = Bradanor.SA.Gui.ShadowStyle.BottomRightLarge;
			this.typePanel.ShowShadow = true;
			this.typePanel.Size = new System.Drawing.Size(216, 176);
			this.typePanel.StartColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(229)), ((System.Byte)(178)));
			this.typePanel.TabIndex = 11;
			this.typePanel.VerticalScroll = false;
			// 
			// occassionCombo
			// 
			this.occassionCombo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.occassionCombo.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.occassionCombo.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.occassionCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.occassionCombo.DropDownWidth = 240;
			this.occassionCombo.ExpandButtonNormal = ((System.Drawing.Image)(resources.GetObject("occassionCombo.ExpandButtonNormal")));
			this.occassionCombo.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.occassionCombo.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(98)), ((System.Byte)(139)), ((System.Byte)(48)));
			this.occassionCombo.IntegralHeight = false;
			this.occassionCombo.ItemHeight = 26;
			this.occassionCombo.Location = new System.Drawing.Point(8, 24);
			this.occassionCombo.Name = "occassionCombo";
			this.occassionCombo.Size = new System.Drawing.Size(200, 32);
			this.occassionCombo.TabIndex = 11;
			this.occassionCombo.ItemCheckChanged += new System.Windows.Forms.ControlEventHandler(this.occassionCombo_ItemCheckChanged);
			this.occassionCombo.DropUp += new System.EventHandler(this.occassionCombo_DropUp);
			this.occassionCombo.SelectionChangeCommitted += new System.EventHandler(this.optionCombo_SelectionChangeCommitted);
			// 
			// typeCombo
			// 
			this.typeCombo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.typeCombo.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.typeCombo.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.typeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.typeCombo.DropDownWidth = 240;
			this.typeCombo.ExpandButtonNormal = ((System.Drawing.Image)(resources.GetObject("typeCombo.ExpandButtonNormal")));
			this.typeCombo.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.typeCombo.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(98)), ((System.Byte)(139)), ((System.Byte)(48)));
			this.typeCombo.IntegralHeight = false;
			this.typeCombo.ItemHeight = 26;
			this.typeCombo.Location = new System.Drawing.Point(8, 72);
			this.typeCombo.Name = "typeCombo";
			this.typeCombo.Size = new System.Drawing.Size(200, 32);
			this.typeCombo.TabIndex = 21;
			this.typeCombo.ItemCheckChanged += new System.Windows.Forms.ControlEventHandler(this.occassionCombo_ItemCheckChanged);
			this.typeCombo.DropUp += new System.EventHandler(this.occassionCombo_DropUp);
			this.typeCombo.SelectionChangeCommitted += new System.EventHandler(this.optionCombo_SelectionChangeCommitted);
			// 
			// fringeLabel
			// 
			this.fringeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.fringeLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.fringeLabel.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(98)), ((System.Byte)(139)), ((System.Byte)(48)));
			this.fringeLabel.Location = new System.Drawing.Point(8, 256);
			this.fringeLabel.Name = "fringeLabel";
			this.fringeLabel.Size = new System.Drawing.Size(200, 15);
			this.fringeLabel.TabIndex = 16;
			this.fringeLabel.Text = "Select hair options";
			this.fringeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.fringeLabel.Visible = false;
			// 
			// styleCompCombo
			// 
			this.styleCompCombo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.styleCompCombo.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.styleCompCombo.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.styleCompCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.styleCompCombo.DropDownWidth = 240;
			this.styleCompCombo.ExpandButtonNormal = ((System.Drawing.Image)(resources.GetObject("styleCompCombo.ExpandButtonNormal")));
			this.styleCompCombo.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.styleCompCombo.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(98)), ((System.Byte)(139)), ((System.Byte)(48)));
			this.styleCompCombo.IntegralHeight = false;
			this.styleCompCombo.ItemHeight = 26;
			this.styleCompCombo.Location = new System.Drawing.Point(8, 128);
			this.styleCompCombo.Name = "styleCompCombo";
			this.styleCompCombo.Size = new System.Drawing.Size(200, 32);
			this.styleCompCombo.TabIndex = 20;
			this.styleCompCombo.ItemCheckChanged += new System.Windows.Forms.ControlEventHandler(this.occassionCombo_ItemCheckChanged);
			this.styleCompCombo.DropUp += new System.EventHandler(this.occassionCombo_DropUp);
			this.styleCompCombo.SelectionChangeCommitted += new System.EventHandler(this.optionCombo_SelectionChangeCommitted);
			// 
			// typeLabel
			// 
			this.typeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.typeLabel.BackColor = System.Drawing.Color.Transparent;
			this.typeLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.typeLabel.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(98)), ((System.Byte)(139)), ((System.Byte)(48)));
			this.typeLabel.Location = new System.Drawing.Point(12, 56);
			this.typeLabel.Name = "typeLabel";
			this.typeLabel.Size = new System.Drawing.Size(200, 15);
			this.typeLabel.TabIndex = 17;
			this.typeLabel.Text = "Type";
			this.typeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// styleCompLabel
			// 
			this.styleCompLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.styleCompLabel.BackColor = System.Drawing.Color.Transparent;
			this.styleCompLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.styleCompLabel.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(98)), ((System.Byte)(139)), ((System.Byte)(48)));
			this.styleCompLabel.Location = new System.Drawing.Point(12, 107);
			this.styleCompLabel.Name = "styleCompLabel";
			this.styleCompLabel.Size = new System.Drawing.Size(200, 15);
			this.styleCompLabel.TabIndex = 18;
			this.styleCompLabel.Text = "Style complexity";
			this.styleCompLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// optionCombo
			// 
			this.optionCombo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.optionCombo.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.optionCombo.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.optionCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.optionCombo.DropDownWidth = 240;
			this.optionCombo.ExpandButtonNormal = ((System.Drawing.Image)(resources.GetObject("optionCombo.ExpandButtonNormal")));
			this.optionCombo.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.optionCombo.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(98)), ((System.Byte)(139)), ((System.Byte)(48)));
			this.optionCombo.IntegralHeight = false;
			this.optionCombo.ItemHeight = 26;
			this.optionCombo.Location = new System.Drawing.Point(8, 272);
			this.optionCombo.Name = "optionCombo";
			this.optionCombo.Size = new System.Drawing.Size(200, 32);
			this.optionCombo.TabIndex = 23;
			this.optionCombo.Visible = false;
			this.optionCombo.SelectionChangeCommitted += new System.EventHandler(this.optionCombo_SelectionChangeCommitted);
			// 
			// occasionLabel
			// 
			this.occasionLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.occasionLabel.BackColor = System.Drawing.Color.Transparent;
			this.occasionLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.occasionLabel.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(98)), ((System.Byte)(139)), ((System.Byte)(48)));
			this.occasionLabel.Location = new System.Drawing.Point(8, 8);
			this.occasionLabel.Name = "occasionLabel";
			this.occasionLabel.Size = new System.Drawing.Size(200, 15);
			this.occasionLabel.TabIndex = 10;
			this.occasionLabel.Text = "Occassion";
			this.occasionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// headerLabel
			// 
			this.headerLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.headerLabel.BackColor = System.Drawing.Color.Transparent;
			this.headerLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.headerLabel.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(98)), ((System.Byte)(139)), ((System.Byte)(48)));
			this.headerLabel.Location = new System.Drawing.Point(0, 0);
			this.headerLabel.Name = "headerLabel";
			this.headerLabel.Size = new System.Drawing.Size(224, 23);
			this.headerLabel.TabIndex = 20;
			this.headerLabel.Text = "Select style preferences";
			this.headerLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// thumbView
			// 
			this.thumbView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.thumbView.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(229)), ((System.Byte)(178)));
			this.thumbView.CornerRadius = 10;
			this.thumbView.EndColor = System.Drawing.Color.Transparent;
			this.thumbView.FirstVisibleRow = 0;
			this.thumbView.Location = new System.Drawing.Point(1, 208);
			this.thumbView.Name = "thumbView";
			this.thumbView.Size = new System.Drawing.Size(222, 376);
			this.thumbView.StartColor = System.Drawing.Color.Transparent;
			this.thumbView.TabIndex = 19;
			this.thumbView.ThumbBackImage = ((System.Drawing.Image)(resources.GetObject("thumbView.ThumbBackImage")));
			this.thumbView.ThumbClick += new Bradanor.SA.Gui.ThumbView.ThumbClickHandler(this.thumbView_ThumbClick);
			// 
			// WizAssisStyleType
			// 
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(229)), ((System.Byte)(178)));
			this.Controls.Add(this.thumbView);
			this.Controls.Add(this.headerLabel);
			this.Controls.Add(this.typePanel);
			this.Name = "WizAssisStyleType";
			this.Size = new System.Drawing.Size(224, 584);
			this.typePanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.occassionCombo)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.typeCombo)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.fringeLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleCompCombo)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.typeLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleCompLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.optionCombo)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.occasionLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.headerLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.thumbView)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

	#endregion


		#region ILocalizable Interface
		/// <summary>
		/// Skins the page, sets label texts and expand-button images, and fills the three filter
		/// combos. A null localizer returns early and leaves the designer defaults in place. Any
		/// exception is rethrown to the caller. optionCombo gets no images or items here.
		/// </summary>
		public void Localize(Bradanor.SA.IO.Localizer localizer)
		{
			try
			{
				if (localizer == null)
					return;

				// Parent.Parent must already be set here, because its background becomes this
				// page's texture.
				this.typePanel.TextureImage	= this.BackgroundImage	= this.Parent.Parent.BackgroundImage;
				
				// thumbview buttons
				Bradanor.SA.Gui.HMListView.SkinGroups skinGroup = new Bradanor.SA.Gui.HMListView.SkinGroups();
				skinGroup.NormalImage	= localizer.GetImage(XmlNodes.attribute_backgrounds_btn_arw_up,		XmlAttributes.href_1);
				skinGroup.ActiveImage	= localizer.GetImage(XmlNodes.attribute_backgrounds_btn_arw_up,		XmlAttributes.href_2);
				skinGroup.PressedImage	= localizer.GetImage(XmlNodes.attribute_backgrounds_btn_arw_up,		XmlAttributes.href_3);
				skinGroup.NormalImage	= localizer.GetImage(XmlNodes.attribute_backgrounds_btn_arw_down,		XmlAttributes.href_1);
				skinGroup.ActiveImage	= localizer.GetImage(XmlNodes.attribute_backgrounds_btn_arw_down,		XmlAttributes.href_2);
				skinGroup.PressedImage	= localizer.GetImage(XmlNodes.attribute_backgrounds_btn_arw_down,		XmlAttributes.href_3);
				// The localized back image replaces the one loaded from resources before the view
				// localizes itself.
				this.thumbView.ThumbBackImage		= localizer.GetImage(XmlNodes.attribute_backgrounds_thumbview_back,	XmlAttributes.href_1);
				skinGroup = null;
				this.thumbView.Localize(localizer);

				this.headerLabel.Text		= localizer.GetString(XmlNodes.string_wiz_style);
				this.occasionLabel.Text		= localizer.GetString(XmlNodes.string_occasion);
				this.typeLabel.Text			= localizer.GetString(XmlNodes.string_type);
				this.styleCompLabel.Text	= localizer.GetString(XmlNodes.string_style);

				// Each of the three button-state images is fetched once and the same image object
				// is assigned to all three combos.
				Image expImage			= localizer.GetImage(XmlNodes.attribute_combo_arw);
				Image expImageActive	= localizer.GetImage(XmlNodes.attribute_combo_arw,		XmlAttributes.href_2);
				Image expImagePressed	= localizer.GetImage(XmlNodes.attribute_combo_arw,		XmlAttributes.href_3);

				this.typeCombo.ExpandButtonNormal	= expImage;
				this.typeCombo.ExpandButtonActive	= expImageActive;
				this.typeCombo.ExpandButtonPressed	= expImagePressed;
				this.styleCompCombo.ExpandButtonNormal	= expImage;
				this.styleCompCombo.ExpandButtonActive	= expImageActive;
				this.styleCompCombo.ExpandButtonPressed	= expImagePressed;
				this.occassionCombo.ExpandButtonNormal	= expImage;
				this.occassionCombo.ExpandButtonActive	= expImageActive;
				this.occassionCombo.ExpandButtonPressed	= expImagePressed;

				// IniCombo adds items without clearing the existing ones, so each call to Localize
				// appends another copy of every list.
				IniCombo(XmlNodes.list_occasion, this.occassionCombo);
				IniCombo(XmlNodes.list_type, this.typeCombo);
				IniCombo(XmlNodes.list_style, this.styleCompCombo);
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Builds one CheckBox per value in the node's sequential value attributes and adds it to
		/// the combo. It returns false in design mode or when no values come back, and true
		/// otherwise. Example: values A, B, C give three checkboxes, with only A checked and shown
		/// as the selected item.
		/// </summary>
		private bool IniCombo(Bradanor.SA.IO.XmlNodes node, Bradanor.SA.Gui.CheckComboBox combo)
		{
			if (this.DesignMode)
				return false;
			// The list is read from Localizer.Instance, not from the localizer passed to Localize.
			object[] objs = Bradanor.SA.IO.Localizer.Instance.GetSequentialAttributes(node, Bradanor.SA.IO.XmlAttributes.value);
			if (objs == null)
				return false;

			for (int i=0;i<objs.Length;i++)
			{
				CheckBox	check	= new CheckBox();
				check.Text			= objs[i].ToString();
				// The first entry starts checked, so a new combo filters on item 0 alone.
				check.Checked		= (i == 0) ? true : false;
				combo.Items.Add(check);
			}
			combo.SelectedIndex	= 0;
			
			return true;
		}
		#endregion
		#region IWizardPage interface implimentation

		/// <summary>
		/// Returns 0 without setting NextActivePage, and OnWizardFinish does the same.
		/// </summary>
		public int OnWizardNext(Bradanor.SA.Core.IWizardSheet wizSheet)
		{
			
			return 0;
		}
		
		public int OnWizardBack(Bradanor.SA.Core.IWizardSheet wizSheet)
		{
			// Index 3 is the page that IsMale reads as WizAssisSex.
			wizSheet.NextActivePage = (int)AssistantPages.SexPage;
			return 0;
		}
		
		public int OnWizardFinish(Bradanor.SA.Core.IWizardSheet wizSheet)
		{
			return 0;
		}
		
		/// <summary>
		/// Runs each time the page becomes active, so the style database is read and the previews
		/// are queued again on every activation.
		/// </summary>
		public void OnPageSetActive(Bradanor.SA.Core.IWizardSheet wizSheet)
		{
			WaitDlg dlg	= new WaitDlg();
			dlg.Owner	= this.FindForm();
			dlg.InfoText	= Bradanor.SA.IO.Localizer.Instance.GetString(Bradanor.SA.IO.XmlNodes.wait_load);
			dlg.Show();
			this.LoadStyles();
			// The filter is applied without its own wait dialog because this method already shows
			// one.
			this.OnFilterChnaged(false);
			dlg.Close();
		}

	#endregion

		
		protected override void OnPaintBackground(PaintEventArgs pe)
		{
			if (this.BackgroundImage == null)
			{
				base.OnPaintBackground(pe);
				return;
			}
			// The image is tiled with flipping across the whole display rectangle. Without an
			// image, the default background is painted.
			using(TextureBrush backgroundBrush = new TextureBrush(this.BackgroundImage, System.Drawing.Drawing2D.WrapMode.TileFlipXY))
			{
				pe.Graphics.FillRectangle(backgroundBrush, this.DisplayRectangle);
			}
		}



		#region protected and internal properties
		/// <summary>
		/// Exposes the table read by the last successful LoadStyles, or null before one.
		/// </summary>
		internal DataTable SelectedStyles
		{
			get { return m_selStyles; }
		}
		internal bool IsMale
		{
			get
			{
				// Outside a wizard sheet the page reports female, which is the SPartInfo argument
				// 1 in Filter.
				if (this.Parent.Parent is IWizardSheet)
				{
					WizAssisSex	sexPage = ((IWizardSheet)this.Parent.Parent).Pages[(int)AssistantPages.SexPage] as WizAssisSex;
					return sexPage.IsMale;
				}
				return false;
			}
		}
		#endregion

		#region protected methods
		/// <summary>
		/// Returns false when preferences.dat yields no database source or when any step throws,
		/// with the message written to the console. It returns true once the rows are processed.
		/// Example: executable in C:\App with source "Data\db.xml" reads C:\App\Data\db.xml. A
		/// Preview value of "s1.jpg" is then queued as C:\App\Data\Styles\s1.jpg.
		/// </summary>
		private bool LoadStyles()
		{
			try
			{
				string		appPath	=	System.IO.Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath);
				// A root directory keeps its trailing separator. Trimming it avoids a doubled
				// separator when "\\Data\\..." is appended.
				if (appPath.EndsWith("\\"))
				{
					appPath	= appPath.Substring(0, appPath.Length - 1);
				}
				
				// preferences.dat only names the style database. That path is taken relative to
				// the executable's directory.
				object sFile = Bradanor.SA.IO.Localizer.GetAttributeFromXmlFile(appPath+"\\Data\\preferences.dat", Bradanor.SA.IO.XmlNodes.database_source, Bradanor.SA.IO.XmlAttributes.href);
				if (sFile == null)
					return false;

				DataSet dataSet	=	new DataSet();
				try
				{
					dataSet.ReadXml(appPath+"\\"+sFile.ToString());
					// Only the first table is used, and its rows must have Preview and Name
					// columns. A missing column throws inside the per-row try, so every row is
					// skipped.
					DataTable dataTable = dataSet.Tables[0];
					
					this.thumbView.BeginInit();
					// A row whose preview cannot be queued is logged and skipped, so one bad row
					// does not stop the others from loading.
					for (int iCount = 0; iCount < dataTable.Rows.Count; iCount++)
					{
						try
						{
							this.thumbView.AddImageInQueue(appPath+"\\Data\\Styles\\"+dataTable.Rows[iCount]["Preview"].ToString(), string.Empty, dataTable.Rows[iCount]["Name"].ToString());
						}
						catch (Exception ex)
						{
							System.Console.WriteLine(ex.Message);
						}
					}
					// If an exception occurs before this point, m_selStyles keeps whatever table
					// it held before.
					this.m_selStyles	= dataTable;
					this.thumbView.EndInit();
				}
				finally
				{
					// Disposing the DataSet happens in every case, including when ReadXml or
					// Tables[0] throws, and that exception then reaches the outer catch.
					if (dataSet != null)
						dataSet.Dispose();
				}
				return true;
			}
			catch( Exception ex)
			{
				System.Console.WriteLine(ex.Message);
				return false;
			}
		}
		#endregion


		#region Filters
		/// <summary>
		/// SPartInfo is built with 2 when IsMale is true and 1 otherwise. Each subtype is the
		/// combo's 64-bit mask shifted right by one, which drops bit 0 and moves bit n to bit n-1.
		/// Example: a mask of 0b1010 (10) becomes 0b101 (5). The int cast keeps only the low 32
		/// bits of the shifted value.
		/// </summary>
		internal Bradanor.SA.IO.SPartInfo Filter
		{
			get
			{
				Bradanor.SA.IO.SPartInfo	partInfo	= new Bradanor.SA.IO.SPartInfo(this.IsMale?2:1);
				partInfo.subtype[0]					= (int)(occassionCombo.BitwiseValue64 >> 1);
				partInfo.subtype[1]					= (int)(typeCombo.BitwiseValue64 >> 1);
				partInfo.subtype[2]					= (int)(styleCompCombo.BitwiseValue64 >> 1);
				return partInfo;
			}
		}

		/// <summary>
		/// This overload is used by user-driven changes and always shows the wait dialog.
		/// </summary>
		void  OnFilterChnaged()
		{
			OnFilterChnaged(true);
		}

		/// <summary>
		/// The dialog is created and closed under the same flag, so dlg is never null when Close is
		/// called.
		/// </summary>
		void OnFilterChnaged(bool showWaitDialog)
		{
			WaitDlg	dlg	= null;
			if (showWaitDialog) 
			{
				dlg			= new WaitDlg();
				dlg.Owner	= this.FindForm();
				dlg.InfoText	= Bradanor.SA.IO.Localizer.Instance.GetString(Bradanor.SA.IO.XmlNodes.wait_load);
				dlg.Show();
			}
			this.thumbView.ApplyFilter(this.Filter);
			if (showWaitDialog) 
				dlg.Close();
		}

		protected void FillThumbView(DataTable	dt)
		{
		}

		
		/// <summary>
		/// Returns the path itself if that file exists. Otherwise it strips the extension and tries
		/// jpg, png, gif, tiff, tif, jpeg, jfif and bmp in that order, and the first existing file
		/// wins. Example: a missing "P\a.jpeg" with P\a.png and P\a.bmp present returns P\a.png. If
		/// nothing matches, the path is returned without an extension.
		/// </summary>
		private string GetExistingFileName(string path)
		{
			if (System.IO.File.Exists(path))
				return path;

			string noExt	= System.IO.Path.Combine(System.IO.Path.GetDirectoryName(path) ?? string.Empty, System.IO.Path.GetFileNameWithoutExtension(path) ?? string.Empty);
			if (System.IO.File.Exists(noExt+".jpg"))
				return noExt+".jpg";
			if (System.IO.File.Exists(noExt+".png"))
				return noExt+".png";
			if (System.IO.File.Exists(noExt+".gif"))
				return noExt+".gif";
			if (System.IO.File.Exists(noExt+".tiff"))
				return noExt+".tiff";
			if (System.IO.File.Exists(noExt+".tif"))
				return noExt+".tif";
			if (System.IO.File.Exists(noExt+".jpeg"))
				return noExt+".jpeg";
			if (System.IO.File.Exists(noExt+".jfif"))
				return noExt+".jfif";
			if (System.IO.File.Exists(noExt+".bmp"))
				return noExt+".bmp";
			
			return noExt;
		}
		#endregion
		
		#region Events handlers
		/// <summary>
		/// Does nothing if there is no WorkArea instance. Otherwise it removes every layer whose
		/// PartInfo is defined before looking up the clicked row. A click with no matching row
		/// therefore still leaves the work area without part layers.
		/// </summary>
		private void thumbView_ThumbClick(object sender, Bradanor.SA.Gui.ThumbClickEventArgs args)
		{
			WorkArea	workArea = WorkArea.Instance;
			if (workArea == null)
				return;
			
			// Remove all part layers 
			ArrayList	delLayers	=	new ArrayList();
			foreach (Layer layer in workArea.Layers)
			{
				if (!layer.PartInfo.IsUndefined())
					delLayers.Add(layer);
			}

			while (delLayers.Count > 0)
			{
				Layer	linkLayer	= delLayers[0] as Layer;
				workArea.RemoveLayer(linkLayer, false);
				delLayers.RemoveAt(0);
			}

			// Working dir
			string		appPath	=	System.IO.Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath);
			// Same trailing-separator trim as in LoadStyles, for a root directory.
			if (appPath.EndsWith("\\"))
			{
				appPath	= appPath.Substring(0, appPath.Length - 1);
			}

			
			// Find record with image
			DataRow	selRow	= null;
			foreach (DataRow row in this.m_selStyles.Rows)
			{
				// The match ignores extension and letter case, and the first matching row wins.
				if (System.IO.Path.GetFileNameWithoutExtension(row["Preview"].ToString()).ToUpper() == System.IO.Path.GetFileNameWithoutExtension(args.Path.ToString().ToUpper()))
				{
					selRow	= row;
					break;
				}
			}

			if (selRow == null)
				return;

			// Keys are column names, which are unique within a DataTable, so Add cannot meet a
			// duplicate key. LayerComparer sets the order in which the parts are added.
			SortedList	lyrSorted	= new SortedList(new LayerComparer());
			
			// A data location taken from the registry overrides the executable's directory.
			string dataLocation	= (HMFilePart.DataLocationInReg == null)?appPath:HMFilePart.DataLocationInReg.ToString();
			if ( dataLocation.EndsWith("\\") )
			{
				dataLocation	= dataLocation.Substring(0, dataLocation.Length - 1);
			}
			// Every column is checked, including Preview and Name, so any cell that names a file
			// under Data\Parts produces a layer.
			for (int icol = 0; icol < selRow.Table.Columns.Count; icol++)
			{
				// Any column whose value names an existing file under Data\Parts becomes a layer.
				// A DBNull cell gives an empty string, which yields the Parts directory path, and
				// File.Exists is false for a directory.
				if (System.IO.File.Exists(dataLocation +"\\Data\\Parts\\"+ selRow[icol].ToString()) && selRow[icol] != DBNull.Value)
				{
					lyrSorted.Add(selRow.Table.Columns[icol].ColumnName, dataLocation +"\\Data\\Parts\\"+ selRow[icol].ToString());
				}
			}

			// SortedList enumerates by index in ascending key order under LayerComparer, which
			// gives the layers their stacking order.
			for (int iLayer = 0; iLayer < lyrSorted.Count; iLayer++)
			{
					workArea.AddLayer(lyrSorted.GetByIndex(iLayer).ToString(), true);
			}

		}
		
		private void optionCombo_SelectionChangeCommitted(object sender, System.EventArgs e)
		{
			bool	isActive	=	this.Visible;
		}
		
		private void occassionCombo_DropUp(object sender, System.EventArgs e)
		{
			CheckComboBox	combo	= sender as CheckComboBox;
			// All three filter combos share this handler. The filter is reapplied only when the
			// page is visible and the combo reports a change.
			if (this.Visible && combo.IsChanged)
			{
				this.OnFilterChnaged();
			}
		}

		private void occassionCombo_ItemCheckChanged(object sender, System.Windows.Forms.ControlEventArgs e)
		{
			CheckComboBox	combo	= sender as CheckComboBox;
			// Item 0 excludes the others: checking it clears items 1 and up, and checking any
			// other item clears item 0.
			if (combo.Items.IndexOf(e.Control) == 0)
			{
				if (((CheckBox)e.Control).Checked)
				{
					for (int i=1;i<combo.Items.Count;i++)
					{
						((CheckBox)combo.Items[i]).Checked	= false;
					}
				}
			}
			else
			{
				((CheckBox)combo.Items[0]).Checked	= false;
			}
			// After the exclusion step, anyChecked looks only at items 1 and up. Example: with
			// items 0 to 2, unchecking item 2 while item 1 is unchecked leaves anyChecked false,
			// so item 0 is checked again. The same happens when the user unchecks item 0 directly
			// while no other item is checked.
			bool	anyChecked	= false;
			for (int i=1;i<combo.Items.Count;i++)
			{
				anyChecked	|= ((CheckBox)combo.Items[i]).Checked;
			}
			
			// If no item from 1 up is checked, item 0 is checked again, so the combo never ends
			// with nothing checked.
			if (!anyChecked)
			{
				((CheckBox)combo.Items[0]).Checked	= true;
			}
		}
		#endregion

	}
}
