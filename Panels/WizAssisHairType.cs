/*
 * Provides a wizard page where the user narrows hair styles by type, length and colour through
 * three multi-check combos and then picks one style from a thumbnail view. When the page becomes
 * active, it loads preview images for the styles chosen on the SelectStyle page of the same wizard
 * sheet. It then applies a filter built from that page's Filter plus the three combos' bit values.
 * Combo changes re-apply the filter only while the page is visible. Clicking a thumbnail replaces
 * every defined layer in the shared WorkArea with the part files listed in the matching style row.
 * Parent.Parent must be the IWizardSheet, since the page reaches the sheet and its background
 * through it.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.IO;

using Bradanor.SA.Core;
using Bradanor.SA.Gui;
using Bradanor.SA.IO;

namespace Bradanor.SA.Panels
{
	/// <summary>
	/// Wizard page control that implements both the localization contract and the wizard page
	/// callbacks.
	/// </summary>
	public class WizAssisHairType : System.Windows.Forms.UserControl
                , ILocalizable
                , IWizardPage
    {
        private GradientPanel typePanel;
        private Bradanor.SA.Gui.SkinLabel typeLabel;
        /// <summary>
        /// All three combos share the legthCombo_ItemCheckChanged and legthCombo_DropUp handlers,
        /// but only typeCombo and legthCombo are also wired to typeCombo_SelectionChangeCommitted.
        /// </summary>
        private Bradanor.SA.Gui.CheckComboBox typeCombo;
        private ThumbView thumbView;
        private Bradanor.SA.Gui.SkinLabel headerLabel;
        private Bradanor.SA.Gui.CheckComboBox legthCombo;
        private Bradanor.SA.Gui.SkinLabel lenghtLabel;
        private Bradanor.SA.Gui.CheckComboBox colourCombo;
        private Bradanor.SA.Gui.SkinLabel colourLabel;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public WizAssisHairType()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			
			// Painting everything in WM_PAINT into an off-screen buffer keeps the tiled background
			// from flickering when the control repaints.
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			this.SetStyle(ControlStyles.DoubleBuffer, true);
			this.UpdateStyles();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WizAssisHairType));
            this.headerLabel = new Bradanor.SA.Gui.SkinLabel();
            this.typePanel = new Bradanor.SA.Gui.GradientPanel();
            this.colourLabel = new Bradanor.SA.Gui.SkinLabel();
            this.colourCombo = new Bradanor.SA.Gui.CheckComboBox();
            this.legthCombo = new Bradanor.SA.Gui.CheckComboBox();
            this.lenghtLabel = new Bradanor.SA.Gui.SkinLabel();
            this.typeCombo = new Bradanor.SA.Gui.CheckComboBox();
            this.typeLabel = new Bradanor.SA.Gui.SkinLabel();
            this.thumbView = new Bradanor.SA.Gui.ThumbView();
            ((System.ComponentModel.ISupportInitialize)(this.headerLabel)).BeginInit();
            this.typePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.colourLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.colourCombo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.legthCombo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lenghtLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.typeCombo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.typeLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.thumbView)).BeginInit();
            this.SuspendLayout();
            // 
            // headerLabel
            // 
            this.headerLabel.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            this.headerLabel.BackColor = System.Drawing.Color.Transparent;
            this.headerLabel.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            this.headerLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(98)))), ((int)(((byte)(139)))), ((int)(((byte)(48)))));
            this.headerLabel.Location = new System.Drawing.Point(0, 0);
            this.headerLabel.Name = "headerLabel";
            this.headerLabel.Size = new System.Drawing.Size(224, 23);
            this.headerLabel.TabIndex = 6;
            this.headerLabel.Text = "Select hair preferences";
            this.headerLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // typePanel
            // 
            this.typePanel.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            this.typePanel.Caption = null;
            this.typePanel.Controls.Add(this.colourLabel);
            this.typePanel.Controls.Add(this.colourCombo);
            this.typePanel.Controls.Add(this.legthCombo);
            this.typePanel.Controls.Add(this.lenghtLabel);
            this.typePanel.Controls.Add(this.typeCombo);
            this.typePanel.Controls.Add(this.typeLabel);
            this.typePanel.CornerRadius = 10;
            this.typePanel.EndColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(229)))), ((int)(((byte)(178)))));
            this.typePanel.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
            this.typePanel.HorizontalScroll = false;
            this.typePanel.InnerShadow = false;
            this.typePanel.Location = new System.Drawing.Point(4, 24);
            this.typePanel.Name = "typePanel";
            this.typePanel.ShadowAnchors = AnchorStyles.None;
            this.typePanel.ShadowStyle = Bradanor.SA.Gui.ShadowStyle.RightBottomAndFlat;
            this.typePanel.ShowShadow = true;
            this.typePanel.Size = new System.Drawing.Size(216, 176);
            this.typePanel.StartColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(229)))), ((int)(((byte)(178)))));
            this.typePanel.TabIndex = 10;
            this.typePanel.VerticalScroll = false;
            // 
            // colourLabel
            // 
            this.colourLabel.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            this.colourLabel.BackColor = System.Drawing.Color.Transparent;
            this.colourLabel.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            this.colourLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(98)))), ((int)(((byte)(139)))), ((int)(((byte)(48)))));
            this.colourLabel.Location = new System.Drawing.Point(12, 107);
            this.colourLabel.Name = "colourLabel";
            this.colourLabel.Size = new System.Drawing.Size(192, 15);
            this.colourLabel.TabIndex = 24;
            this.colourLabel.Text = "Select hair colour";
            this.colourLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // colourCombo
            // 
            this.colourCombo.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            this.colourCombo.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.colourCombo.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.colourCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.colourCombo.DropDownWidth = 240;
            this.colourCombo.ExpandButtonNormal = (Image)resources.GetObject("colourCombo.ExpandButtonNormal");
            this.colourCombo.Font = new Font("Tahoma", 10F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.colourCombo.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(98)))), ((int)(((byte)(139)))), ((int)(((byte)(48)))));
            this.colourCombo.IntegralHeight = false;
            this.colourCombo.ItemHeight = 26;
            this.colourCombo.Location = new System.Drawing.Point(8, 128);
            this.colourCombo.Name = "colourCombo";
            this.colourCombo.Size = new System.Drawing.Size(200, 32);
            this.colourCombo.TabIndex = 23;
            this.colourCombo.ItemCheckChanged += new ControlEventHandler(this.legthCombo_ItemCheckChanged);
            this.colourCombo.DropUp += new System.EventHandler(this.legthCombo_DropUp);
            // 
            // legthCombo
            // 
            this.legthCombo.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            this.legthCombo.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.legthCombo.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.legthCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.legthCombo.DropDownWidth = 240;
            this.legthCombo.ExpandButtonNormal = (Image)resources.GetObject("legthCombo.ExpandButtonNormal");
            this.legthCombo.Font = new Font("Tahoma", 10F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.legthCombo.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(98)))), ((int)(((byte)(139)))), ((int)(((byte)(48)))));
            this.legthCombo.IntegralHeight = false;
            this.legthCombo.ItemHeight = 26;
            this.legthCombo.Location = new System.Drawing.Point(8, 72);
            this.legthCombo.Name = "legthCombo";
            this.legthCombo.Size = new System.Drawing.Size(200, 32);
            this.legthCombo.TabIndex = 22;
            this.legthCombo.ItemCheckChanged += new ControlEventHandler(this.legthCombo_ItemCheckChanged);
            this.legthCombo.DropUp += new System.EventHandler(this.legthCombo_DropUp);
            this.legthCombo.SelectionChangeCommitted += new System.EventHandler(this.typeCombo_SelectionChangeCommitted);
            // 
            // lenghtLabel
            // 
            this.lenghtLabel.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            this.lenghtLabel.BackColor = System.Drawing.Color.Transparent;
            this.lenghtLabel.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            this.lenghtLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(98)))), ((int)(((byte)(139)))), ((int)(((byte)(48)))));
            this.lenghtLabel.Location = new System.Drawing.Point(12, 56);
            this.lenghtLabel.Name = "lenghtLabel";
            this.lenghtLabel.Size = new System.Drawing.Size(192, 15);
            this.lenghtLabel.TabIndex = 21;
            this.lenghtLabel.Text = "Select hair length";
            this.lenghtLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // typeCombo
            // 
            this.typeCombo.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            this.typeCombo.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.typeCombo.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.typeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.typeCombo.DropDownWidth = 240;
            this.typeCombo.ExpandButtonNormal = (Image)resources.GetObject("typeCombo.ExpandButtonNormal");
            this.typeCombo.Font = new Font("Tahoma", 10F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.typeCombo.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(98)))), ((int)(((byte)(139)))), ((int)(((byte)(48)))));
            this.typeCombo.IntegralHeight = false;
            this.typeCombo.ItemHeight = 26;
            this.typeCombo.Location = new System.Drawing.Point(8, 24);
            this.typeCombo.Name = "typeCombo";
            this.typeCombo.Size = new System.Drawing.Size(200, 32);
            this.typeCombo.TabIndex = 12;
            this.typeCombo.ItemCheckChanged += new ControlEventHandler(this.legthCombo_ItemCheckChanged);
            this.typeCombo.DropUp += new System.EventHandler(this.legthCombo_DropUp);
            this.typeCombo.SelectionChangeCommitted += new System.EventHandler(this.typeCombo_SelectionChangeCommitted);
            // 
            // typeLabel
            // 
            this.typeLabel.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            this.typeLabel.BackColor = System.Drawing.Color.Transparent;
            this.typeLabel.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            this.typeLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(98)))), ((int)(((byte)(139)))), ((int)(((byte)(48)))));
            this.typeLabel.Location = new System.Drawing.Point(8, 8);
            this.typeLabel.Name = "typeLabel";
            this.typeLabel.Size = new System.Drawing.Size(200, 15);
            this.typeLabel.TabIndex = 10;
            this.typeLabel.Text = "Select hair type";
            this.typeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // thumbView
            // 
            this.thumbView.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
            this.thumbView.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(229)))), ((int)(((byte)(178)))));
            this.thumbView.CornerRadius = 10;
            this.thumbView.EndColor = System.Drawing.Color.Transparent;
            this.thumbView.FirstVisibleRow = 0;
            this.thumbView.Location = new System.Drawing.Point(1, 208);
            this.thumbView.Name = "thumbView";
            this.thumbView.Size = new System.Drawing.Size(222, 376);
            this.thumbView.StartColor = System.Drawing.Color.Transparent;
            this.thumbView.TabIndex = 20;
            this.thumbView.ThumbBackImage = (Image)resources.GetObject("thumbView.ThumbBackImage");
            this.thumbView.ThumbClick += new ThumbView.ThumbClickHandler(this.thumbView_ThumbClick);
            // 
            // WizAssisHairType
            // 
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(229)))), ((int)(((byte)(178)))));
            this.Controls.Add(this.thumbView);
            this.Controls.Add(this.typePanel);
            this.Controls.Add(this.headerLabel);
            this.Name = "WizAssisHairType";
            this.Size = new System.Drawing.Size(224, 584);
            ((System.ComponentModel.ISupportInitialize)(this.headerLabel)).EndInit();
            this.typePanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.colourLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.colourCombo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.legthCombo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lenghtLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.typeCombo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.typeLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.thumbView)).EndInit();
            this.ResumeLayout(false);
        }
		#endregion

        #region Public
        
        #region ILocalizable

        public void Localize(Localizer localizer)
        {
            try
            {
                // With no localizer the page keeps its designer texts and images.
                if (localizer == null)
                    return;

                Image expandIcon;

                // One image serves as the panel texture and as the tile source for
                // OnPaintBackground, so both match the wizard sheet's background.
                this.typePanel.TextureImage = this.BackgroundImage =
                    this.Parent.Parent.BackgroundImage;

                // Skin Groups.
                {
                    HMListView.SkinGroups skins = new HMListView.SkinGroups();

                    skins.NormalImage = localizer.GetImage(
                        XmlNodes.SkinGroupList, XmlAttributes.Normal);
                    skins.ActiveImage = localizer.GetImage(
                        XmlNodes.SkinGroupList, XmlAttributes.Active);
                    skins.PressedImage = localizer.GetImage(
                        XmlNodes.SkinGroupList, XmlAttributes.Pressed);
                                        
                    skins.NormalImage = localizer.GetImage(
                        XmlNodes.NameTabSkinGroups, XmlAttributes.Normal);
                    skins.ActiveImage = localizer.GetImage(
                        XmlNodes.NameTabSkinGroups, XmlAttributes.Active);
                    skins.PressedImage = localizer.GetImage(
                        XmlNodes.NameTabSkinGroups, XmlAttributes.Pressed);

                    
                    // Replaces the thumbnail frame image that the designer loaded from resources.
                    this.thumbView.ThumbBackImage = localizer.GetImage(
                        XmlNodes.PartsFrontImage, XmlAttributes.Normal);

                    skins = null;
                }

                this.thumbView.Localize(localizer);

                // Labels.
                {
                    this.headerLabel.Text =
                        localizer.GetString(XmlNodes.TitleStyleForm);
                    this.typeLabel.Text =
                        localizer.GetString(XmlNodes.TitleHairType);
                    this.lenghtLabel.Text =
                        localizer.GetString(XmlNodes.TitleHairLength);
                    this.colourLabel.Text =
                        localizer.GetString(XmlNodes.TitleHairColour);
                }

                // Images.
                {
                    // The three combos share one set of normal, active and pressed drop-button
                    // images.
                    expandIcon = localizer.GetImage(XmlNodes.DropCombo);
                    Image expandIconActive = localizer.GetImage(
                        XmlNodes.DropCombo, XmlAttributes.Active);
                    Image expandIconPressed = localizer.GetImage(
                        XmlNodes.DropCombo, XmlAttributes.Pressed);

                    this.typeCombo.ExpandButtonNormal =
                        this.legthCombo.ExpandButtonNormal =
                        this.colourCombo.ExpandButtonNormal = expandIcon;

                    this.typeCombo.ExpandButtonActive =
                        this.legthCombo.ExpandButtonActive =
                        this.colourCombo.ExpandButtonActive = expandIconActive;

                    this.typeCombo.ExpandButtonPressed =
                        this.legthCombo.ExpandButtonPressed =
                        this.colourCombo.ExpandButtonPressed = expandIconPressed;
                }

                // Each combo is filled from its XML item list, with the first entry checked and
                // selected.
                this.IniCombo(XmlNodes.HairTypeItems, this.typeCombo);
                this.IniCombo(XmlNodes.HairLengthItems, this.legthCombo);
                this.IniCombo(XmlNodes.HairColourItems, this.colourCombo);
            }
            catch (System.Exception e)
            {
                throw e;
            }
        }

        #endregion

        #region IWizardPage

        public int OnWizardNext(IWizardSheet wizSheet)
        {
            return 0;
        }

        public int OnWizardBack(IWizardSheet wizSheet)
        {
            return 0;
        }

        public int OnWizardFinish(IWizardSheet wizSheet)
        {
            return 0;
        }

        public void OnPageSetActive(IWizardSheet wizSheet)
        {
            // Uses the same wait text as OnFilterChnaged, but the dialog is opened here so that it
            // covers both loading and filtering.
            WaitDlg dlg = new WaitDlg();
            dlg.Owner = this.FindForm();
            dlg.InfoText =
                Localizer.Instance.GetString(XmlNodes.Wizard_Step4_WaitInfo);
            dlg.Show();

            this.LoadStyles();
            // Passes false because the dialog opened above is already showing.
            this.OnFilterChnaged(false);

            dlg.Close();
        }
        
        #endregion
                        
        #endregion

        #region Protected

        protected override void OnPaintBackground(PaintEventArgs pe)
        {
            // Without a background image, the default background painting is used.
            if(this.BackgroundImage == null)
            { base.OnPaintBackground(pe); return; }

            // TileFlipXY mirrors alternate tiles so their edges meet. The brush is disposed after
            // each paint.
            using(TextureBrush brush = new TextureBrush(this.BackgroundImage, System.Drawing.Drawing2D.WrapMode.TileFlipXY))
            {
                pe.Graphics.FillRectangle(brush, this.DisplayRectangle);
            }
        }

        #endregion

        #region Private

        /// <summary>
        /// Returns false in the designer or when the node has no Text attributes. Otherwise it adds
        /// one CheckBox per attribute, in order, and returns true.
        /// </summary>
        private bool IniCombo(XmlNodes node, CheckComboBox combo)
        {
            if(this.DesignMode)
                return false;

            object[] children = Localizer.Instance.GetSequentialAttributes(
                node, XmlAttributes.Text);

            if(children == null)
                return false;

            for(int i = 0; i < children.Length; i++)
            {
                System.Windows.Forms.CheckBox item = new CheckBox();

                item.Text = children[i].ToString();
                // Only index 0 starts checked, which is the state legthCombo_ItemCheckChanged
                // restores whenever nothing else is checked.
                item.Checked = (i == 0);
                combo.Items.Add(item);
            }

            // As we never want None select...
			combo.SelectedIndex = 0;

            return true;
        }
                
        /// <summary>
        /// Queues one thumbnail per row of the SelectStyle page's SelectedStyles table. Returns
        /// false if that table is null or if anything outside the per-row loop throws, including a
        /// failed cast of Parent.Parent or a missing style page.
        /// </summary>
        private bool LoadStyles()
        {
            try
            {
                string appPath = System.IO.Path.GetDirectoryName(
                    System.Windows.Forms.Application.ExecutablePath);
                // Strips a trailing backslash so the later "\\Data" does not double it. For
                // example, an executable at C:\app.exe gives "C:\", which becomes "C:".
                if(appPath.EndsWith("\\")) appPath = appPath.Substring(
                    0, appPath.Length -1);

                IWizardSheet wizSheet = (IWizardSheet)this.Parent.Parent;
                WizAssisStyleType styleType = wizSheet.Pages[(int)AssistantPages.SelectStyle]
                    as WizAssisStyleType;

                DataTable styleData = styleType.SelectedStyles;
                if(styleData == null)
                    return false;
                
                // Tell the View we are about to add items.
				this.thumbView.BeginInit();

				// BeginInit and EndInit bracket the whole loop, so the view gets one batch of
				// queued images.
				for(int i = 0; i < styleData.Rows.Count; i++)
				{
				    try
				    {
                        // The Preview column holds a path relative to Data\Styles, and Name
                        // supplies the label under the thumbnail.
                        this.thumbView.AddImageInQueue(
                            appPath + "\\Data\\Styles\\" + styleData.Rows[i]["Preview"].ToString(),
                            String.Empty,
                            styleData.Rows[i]["Name"].ToString());
					}
					catch(System.Exception err)
					{
						// A bad row is logged and skipped so the remaining styles still load.
						Console.WriteLine(err.Message);
						continue;
					}

				}

				// Tell the View we have completed adding items.
				this.thumbView.EndInit();

                return true;
            }
            catch(System.Exception err)
            {
                Console.WriteLine(err.Message);
                return false;
            }
        }

        /// <summary>
        /// Parameterless form used by the combo event handlers, which always show the wait dialog.
        /// </summary>
        private void OnFilterChnaged()
        {
            OnFilterChnaged(true);
        }

        private void OnFilterChnaged(bool showWaitDialog)
        {
            WaitDlg dlg = null;
            if(showWaitDialog)
            {
                dlg = new WaitDlg();
                dlg.Owner = this.FindForm();
                dlg.InfoText =
                    Localizer.Instance.GetString(XmlNodes.Wizard_Step4_WaitInfo);
                dlg.Show();
            }

            // Filtering is done by the thumb view against the combined Filter value. The dialog is
            // closed afterwards only if this call opened it.
            this.thumbView.ApplyFilter(this.Filter);

            if(showWaitDialog)
                dlg.Close();
        }

        /// <summary>
        /// Fills the thumb view with .hmp hair parts whose file_name appears in the given view. It
        /// looks in the catalog folder for hair parts first, then falls back to a CD-ROM location,
        /// and returns without adding anything if neither exists.
        /// </summary>
        protected void FillThumbView(DataView view)
        {
            SPartInfo info = new SPartInfo((int)PartsSearchType.IntWord);
            info.subtype[0] = (int)Bradanor.SA.IO.Type.Hairs;

            string path =
                HMFilePart.CatalogFromPart(info);
            if (!Directory.Exists(path))
			{
                if(!HMFilePart.ExistInCDROM(@"\Data\Parts\HairsMale", out path))
                       return;
			}				

            string tipPattern = info.ToString(
                    Bradanor.SA.Core.WorkArea.Instance.Localizer) + ": {0}";

            // Tell the View we are about to add items.
			this.thumbView.BeginInit();

			foreach(DataRowView thisRow in view)
			{
				// Each row's file_name is joined to the catalog folder and given the .hmp
				// extension. Rows whose file is absent are skipped.
				string thmbPath =
                    path + "\\" +  thisRow["file_name"].ToString() + ".hmp";
				System.Diagnostics.Debug.WriteLine(thmbPath);
				if (File.Exists(thmbPath))
				{
					this.thumbView.AddImageInQueue(
						thmbPath, 
						String.Empty,
						Path.GetFileNameWithoutExtension(thmbPath));
				}
			}

			// Tell the View we have completed adding items.
			this.thumbView.EndInit();
        }

        #endregion

        /// <summary>
        /// Starts from the SelectStyle page's Filter and writes each combo's 64-bit check value,
        /// shifted right by one bit, into subtype slots 3, 4 and 5. For example, a BitwiseValue64
        /// of 6 (binary 110) is stored as 3 (binary 11).
        /// </summary>
        internal SPartInfo Filter
        {
            get
            {
                IWizardSheet wizSheet = (IWizardSheet)this.Parent.Parent;
                WizAssisStyleType styleType =
                    wizSheet.Pages[(int)AssistantPages.SelectStyle] as WizAssisStyleType;

                SPartInfo filter = styleType.Filter;                
                filter.subtype[3] =
                    (int)(typeCombo.BitwiseValue64 >> 1);
                filter.subtype[4] =
                    (int)(legthCombo.BitwiseValue64 >> 1);
                filter.subtype[5] =
                    (int)(colourCombo.BitwiseValue64 >> 1);

                return filter;
            }
        }

        private void thumbView_ThumbClick(object sender, ThumbClickEventArgs args)
        {
            WorkArea area = WorkArea.Instance;
            if(area == null)
                return;
            
            // Remove old layers.
            {
                // Layers to remove are collected first, so area.Layers is not changed while it is
                // being enumerated.
                ArrayList remList = new ArrayList();

                foreach (Bradanor.SA.Core.Layer lyr in area.Layers)
                {
                    // Layers whose PartInfo is undefined are kept; every other layer is removed.
                    if (!lyr.PartInfo.IsUndefined())
                        remList.Add(lyr);
                }

                while (remList.Count > 0)
                {
                    Bradanor.SA.Core.Layer lyr = remList[0] as Bradanor.SA.Core.Layer;
                    area.RemoveLayer(lyr, false);
                    remList.RemoveAt(0);
                }
            }
            
            string appPath = System.IO.Path.GetDirectoryName(
                System.Windows.Forms.Application.ExecutablePath);
            if(appPath.EndsWith("\\")) appPath = appPath.Substring(
                0, appPath.Length -1);

            IWizardSheet wizSheet = (IWizardSheet)this.Parent.Parent;
            WizAssisStyleType styleType = wizSheet.Pages[(int)AssistantPages.SelectStyle]
                as WizAssisStyleType;
            
            DataTable styleData = styleType.SelectedStyles;
            DataRow thisRow = null;

            // Matches on file names without extension, upper-cased. For example, a Preview of
            // "Bob01.png" and a clicked path ending in "bob01.jpg" both reduce to "BOB01".
            foreach(DataRow aRow in styleData.Rows)
            {
                // Gets the selected row according to the preview name.
                if(System.IO.Path.GetFileNameWithoutExtension(
                        aRow["Preview"].ToString()).ToUpper() ==
                    System.IO.Path.GetFileNameWithoutExtension(
                        args.Path.ToString().ToUpper()))
                {
                    thisRow = aRow;
                    break;
                }
            }

            // a little impossible but...
            if(thisRow == null)
                return;

            // Keys are column names ordered by LayerComparer, which fixes the order in which
            // layers are added. Column names are unique within a table, so Add never meets a
            // duplicate key.
            SortedList hairs = new SortedList(new LayerComparer());

            // Part files are looked up under the registry data location when it is set, and under
            // the executable's folder otherwise.
            string dataLoc =
                Bradanor.SA.IO.HMFilePart.DataLocationInReg == null ?
                    appPath :
                    Bradanor.SA.IO.HMFilePart.DataLocationInReg.ToString();

            if(dataLoc.EndsWith("\\"))
                dataLoc = dataLoc.Substring(0, dataLoc.Length -1);

            // Build the hairs SortedList...
            for(int i = 0; i < thisRow.Table.Columns.Count; i++)
            {
                // Every column of the row is tried. Any column whose value names an existing file
                // under Data\Parts becomes a layer, keyed by that column's name.
                if(System.IO.File.Exists(
                   dataLoc + @"\Data\Parts\" + thisRow[i].ToString()) &&
                   thisRow[i] != System.DBNull.Value)
                {
                    hairs.Add(
                        thisRow.Table.Columns[i].ColumnName,
                        dataLoc + @"\Data\Parts\" + thisRow[i].ToString());
                }
            }


            // Adds the layers in the sorted key order.
            for(int i = 0; i < hairs.Count; i++)
            {
                // Add the newest one...
                area.AddLayer(
                    hairs.GetByIndex(i).ToString(), true);
            }
        }

        /// <summary>
        /// Re-filters only while the page is shown, so changes made while it is hidden do not
        /// trigger a filter pass.
        /// </summary>
        private void typeCombo_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
            if(this.Visible) this.OnFilterChnaged();
        }

        private void legthCombo_ItemCheckChanged(
            object sender, ControlEventArgs e)
        {
            // Keeps index 0 exclusive of all other items. With items No, Short, Long, checking
            // Short unchecks No, and unchecking Short while Long is clear checks No again.
            CheckComboBox combo = sender as CheckComboBox;

            // The first item is "No" and if the user check it, all another
            // item are being unchaked.
            if(combo.Items.IndexOf(e.Control) == 0)
            {
                System.Windows.Forms.CheckBox thisCheck =
                    (CheckBox)e.Control;

                if(thisCheck.Checked)
                {
                    // Unchecks all the other items if the first item is checked...
                    for(int i = 1; i < combo.Items.Count; i++)
                        ((CheckBox)combo.Items[i]).Checked = false;
                }
            }
            else
                ((CheckBox)combo.Items[0]).Checked = false;
            
            // Check if we still have something checked...
            bool anyChecked = false;
            // The scan starts at index 1 because index 0 is what gets restored when nothing else
            // is checked.
            for(int i = 1; i < combo.Items.Count; i++)
                anyChecked |= ((CheckBox)combo.Items[i]).Checked;

            // if the user uncheckes the only one, we will check the "first (None)"
            // one back...
            if(!anyChecked)
                ((CheckBox)combo.Items[0]).Checked = true;
        }

        private void legthCombo_DropUp(object sender, EventArgs e)
        {
            CheckComboBox combo = sender as CheckComboBox;

            // As each combo BoxDrop varible use the same reference, we add an
            // event trigger (this method) to allow the user select as many
            // options in the combo's BoxDrops without wasting processor time.

            if(this.Visible && combo.IsChanged)
                this.OnFilterChnaged();
        }
	}
}
