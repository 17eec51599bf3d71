/*
 * A wizard page that narrows face type and height with two check-combo boxes and shows preview
 * thumbnails of the styles chosen on an earlier page, filtered by those choices. When the page
 * becomes active, OnPageSetActive loads each row of the style page's SelectedStyles table into the
 * thumb view. It then applies a filter made from the hair page's filter plus this page's two combo
 * values. Closing a combo after a change applies the filter again under a wait dialog. Clicking a
 * thumbnail clears the work area's part layers and rebuilds them from the matching style row. The
 * combos get their items only in Localize, through IniCombo.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Data;
using System.Collections;

using Bradanor.SA;
using Bradanor.SA.Gui;
using Bradanor.SA.Core;
using Bradanor.SA.IO;

namespace Bradanor.SA.Panels
{
	/// <summary>
	/// Wizard page for selecting face type and height.
	/// </summary>
	public class WizAssisFaceType : UserControl, ILocalizable, IWizardPage
	{
		private GradientPanel typePanel;
		private SkinLabel fringeLabel;
		private CheckComboBox optionCombo;
		private ThumbView thumbView;
		private SkinLabel headerLabel;
		private CheckComboBox faceTypeCombo;
		private CheckComboBox heightCombo;
		private SkinLabel heightLabel;
		private SkinLabel faceTypeLabel;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public WizAssisFaceType()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Double buffering with all painting in WM_PAINT keeps the tiled background from
			// flickering when the page is redrawn.
			SetStyle( ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true );
			UpdateStyles();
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
			this.typePanel = new GradientPanel();
			this.faceTypeCombo = new CheckComboBox();
			this.heightCombo = new CheckComboBox();
			this.fringeLabel = new SkinLabel();
			this.heightLabel = new SkinLabel();
			this.optionCombo = new CheckComboBox();
			this.faceTypeLabel = new SkinLabel();
			this.headerLabel = new SkinLabel();
			this.thumbView = new ThumbView();
			this.typePanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.faceTypeCombo)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.heightCombo)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.fringeLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.heightLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.optionCombo)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.faceTypeLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.headerLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.thumbView)).BeginInit();
			this.SuspendLayout();
			// 
			// typePanel
			// 
			this.typePanel.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
			this.typePanel.Caption = null;
			this.typePanel.Controls.Add(this.faceTypeCombo);
			this.typePanel.Controls.Add(this.heightCombo);
			this.typePanel.Controls.Add(this.fringeLabel);
			this.typePanel.Controls.Add(this.heightLabel);
			this.typePanel.Controls.Add(this.optionCombo);
			this.typePanel.Controls.Add(this.faceTypeLabel);
			this.typePanel.CornerRadius = 10;
			this.typePanel.EndColor = Color.FromArgb(((byte)(222)), ((byte)(229)), ((byte)(178)));
			this.typePanel.GradientMode = LinearGradientMode.Horizontal;
			this.typePanel.HorizontalScroll = false;
			this.typePanel.InnerShadow = false;
			this.typePanel.Location = new Point(4, 24);
			this.typePanel.Name = "typePanel";
			this.typePanel.ShadowAnchors = AnchorStyles.None;
			this.typePanel.ShadowStyle = ShadowStyle.Drop;
			this.typePanel.ShowShadow = true;
			this.typePanel.Size = new Size(216, 120);
			this.typePanel.StartColor = Color.FromArgb(((byte)(222)), ((byte)(229)), ((byte)(178)));
			this.typePanel.TabIndex = 11;
			this.typePanel.VerticalScroll = false;
			// 
			// faceTypeCombo
			// 
			this.faceTypeCombo.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
			this.faceTypeCombo.Cursor = Cursors.Arrow;
			this.faceTypeCombo.DrawMode = DrawMode.OwnerDrawFixed;
			this.faceTypeCombo.DropDownStyle = ComboBoxStyle.DropDownList;
			this.faceTypeCombo.DropDownWidth = 240;
			this.faceTypeCombo.Font = new Font("Tahoma", 10F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.faceTypeCombo.ForeColor = Color.FromArgb(((byte)(98)), ((byte)(139)), ((byte)(48)));
			this.faceTypeCombo.IntegralHeight = false;
			this.faceTypeCombo.ItemHeight = 26;
			this.faceTypeCombo.Location = new Point(8, 24);
			this.faceTypeCombo.Name = "faceTypeCombo";
			this.faceTypeCombo.Size = new Size(200, 32);
			this.faceTypeCombo.TabIndex = 11;
			this.faceTypeCombo.ItemCheckChanged += new ControlEventHandler(this.checkCombo_ItemCheckChanged);
			this.faceTypeCombo.DropUp += new EventHandler(this.checkCombo_DropUp);
			// 
			// heightCombo
			// 
			this.heightCombo.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
			this.heightCombo.Cursor = Cursors.Arrow;
			this.heightCombo.DrawMode = DrawMode.OwnerDrawFixed;
			this.heightCombo.DropDownStyle = ComboBoxStyle.DropDownList;
			this.heightCombo.DropDownWidth = 240;
			this.heightCombo.Font = new Font("Tahoma", 10F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.heightCombo.ForeColor = Color.FromArgb(((byte)(98)), ((byte)(139)), ((byte)(48)));
			this.heightCombo.IntegralHeight = false;
			this.heightCombo.ItemHeight = 26;
			this.heightCombo.Location = new Point(8, 72);
			this.heightCombo.Name = "heightCombo";
			this.heightCombo.Size = new Size(200, 32);
			this.heightCombo.TabIndex = 21;
			this.heightCombo.ItemCheckChanged += new ControlEventHandler(this.checkCombo_ItemCheckChanged);
			this.heightCombo.DropUp += new EventHandler(this.checkCombo_DropUp);
			// 
			// fringeLabel
			// 
			this.fringeLabel.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
			this.fringeLabel.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
			this.fringeLabel.ForeColor = Color.FromArgb(((byte)(98)), ((byte)(139)), ((byte)(48)));
			this.fringeLabel.Location = new Point(8, 256);
			this.fringeLabel.Name = "fringeLabel";
			this.fringeLabel.Size = new Size(200, 15);
			this.fringeLabel.TabIndex = 16;
			this.fringeLabel.Text = "Select hair options";
			this.fringeLabel.TextAlign = ContentAlignment.MiddleCenter;
			this.fringeLabel.Visible = false;
			// 
			// heightLabel
			// 
			this.heightLabel.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
			this.heightLabel.BackColor = Color.Transparent;
			this.heightLabel.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
			this.heightLabel.ForeColor = Color.FromArgb(((byte)(98)), ((byte)(139)), ((byte)(48)));
			this.heightLabel.Location = new Point(12, 56);
			this.heightLabel.Name = "heightLabel";
			this.heightLabel.Size = new Size(200, 15);
			this.heightLabel.TabIndex = 17;
			this.heightLabel.Text = "Height";
			this.heightLabel.TextAlign = ContentAlignment.MiddleCenter;
			// 
			// optionCombo
			// 
			this.optionCombo.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
			this.optionCombo.Cursor = Cursors.Arrow;
			this.optionCombo.DrawMode = DrawMode.OwnerDrawFixed;
			this.optionCombo.DropDownStyle = ComboBoxStyle.DropDownList;
			this.optionCombo.DropDownWidth = 240;
			this.optionCombo.Font = new Font("Tahoma", 10F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.optionCombo.ForeColor = Color.FromArgb(((byte)(98)), ((byte)(139)), ((byte)(48)));
			this.optionCombo.IntegralHeight = false;
			this.optionCombo.ItemHeight = 26;
			this.optionCombo.Location = new Point(8, 272);
			this.optionCombo.Name = "optionCombo";
			this.optionCombo.Size = new Size(200, 32);
			this.optionCombo.TabIndex = 23;
			this.optionCombo.Visible = false;
			this.optionCombo.SelectionChangeCommitted += new EventHandler(this.optionCombo_SelectionChangeCommitted);
			// 
			// faceTypeLabel
			// 
			this.faceTypeLabel.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
			this.faceTypeLabel.BackColor = Color.Transparent;
			this.faceTypeLabel.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
			this.faceTypeLabel.ForeColor = Color.FromArgb(((byte)(98)), ((byte)(139)), ((byte)(48)));
			this.faceTypeLabel.Location = new Point(8, 8);
			this.faceTypeLabel.Name = "faceTypeLabel";
			this.faceTypeLabel.Size = new Size(200, 15);
			this.faceTypeLabel.TabIndex = 10;
			this.faceTypeLabel.Text = "Face type";
			this.faceTypeLabel.TextAlign = ContentAlignment.MiddleCenter;
			// 
			// headerLabel
			// 
			this.headerLabel.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
			this.headerLabel.BackColor = Color.Transparent;
			this.headerLabel.Font = new Font("Tahoma", 8.25F, FontStyle.Bold);
			this.headerLabel.ForeColor = Color.FromArgb(((byte)(98)), ((byte)(139)), ((byte)(48)));
			this.headerLabel.Location = new Point(0, 0);
			this.headerLabel.Name = "headerLabel";
			this.headerLabel.Size = new Size(224, 23);
			this.headerLabel.TabIndex = 20;
			this.headerLabel.Text = "Select face preferences";
			this.headerLabel.TextAlign = ContentAlignment.MiddleCenter;
			// 
			// thumbView
			// 
			this.thumbView.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
			this.thumbView.BackColor = Color.FromArgb(((byte)(222)), ((byte)(229)), ((byte)(178)));
			this.thumbView.CornerRadius = 10;
			this.thumbView.EndColor = Color.Transparent;
			this.thumbView.FirstVisibleRow = 0;
			this.thumbView.Location = new Point(1, 152);
			this.thumbView.Name = "thumbView";
			this.thumbView.Size = new Size(222, 432);
			this.thumbView.StartColor = Color.Transparent;
			this.thumbView.TabIndex = 19;
			this.thumbView.ThumbBackImage = null;
			this.thumbView.ThumbClick += new ThumbView.ThumbClickHandler(this.thumbView_ThumbClick);
			// 
			// WizAssisFaceType
			// 
			this.BackColor = Color.FromArgb(((byte)(222)), ((byte)(229)), ((byte)(178)));
			this.Controls.Add(this.thumbView);
			this.Controls.Add(this.headerLabel);
			this.Controls.Add(this.typePanel);
			this.Name = "WizAssisFaceType";
			this.Size = new Size(224, 584);
			this.typePanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.faceTypeCombo)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.heightCombo)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.fringeLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.heightLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.optionCombo)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.faceTypeLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.headerLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.thumbView)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		#region ILocalizable Members

		public  void  Localize(Localizer localizer)
		{
			try
			{
				if (localizer == null) return;

                // backcolors/images
                typePanel.TextureImage = BackgroundImage = Parent.Parent.BackgroundImage;

                HMListView.SkinGroups radioSkin = new HMListView.SkinGroups();

                radioSkin.NormalImage = localizer.GetImage(XmlNodes.IMAGE_RADIO_CHECK, XmlAttributes.TOP_LEFT);
                radioSkin.ActiveImage = localizer.GetImage(XmlNodes.IMAGE_RADIO_CHECK, XmlAttributes.TOP_LEFT_ACTIVE);
                radioSkin.PressedImage = localizer.GetImage(XmlNodes.IMAGE_RADIO_CHECK, XmlAttributes.TOP_LEFT_PRESSED);

                // 皮肤的check box
                radioSkin.NormalImage = localizer.GetImage(XmlNodes.IMAGE_CHECK_BOX, XmlAttributes.TOP_LEFT);
                radioSkin.ActiveImage = localizer.GetImage(XmlNodes.IMAGE_CHECK_BOX, XmlAttributes.TOP_LEFT_ACTIVE);
                radioSkin.PressedImage = localizer.GetImage(XmlNodes.IMAGE_CHECK_BOX, XmlAttributes.TOP_LEFT_PRESSED);

                // 显示背景
                thumbView.ThumbBackImage = localizer.GetImage(XmlNodes.IMAGE_THUMB_VIEW, XmlAttributes.TOP_LEFT);
                radioSkin = null;

                // The thumb view loads its own skin from the same localizer once its background
                // image has been set.
                thumbView.Localize(localizer);

                // text
                headerLabel.Text = localizer.GetString(XmlNodes.FACE_TYPE_PROMPT_LABEL);
                faceTypeLabel.Text = localizer.GetString(XmlNodes.FACE_TYPE_LABEL);
                heightLabel.Text = localizer.GetString(XmlNodes.HEIGHT_LABEL);

               
                // skins
                Image expandIcon = localizer.GetImage(XmlNodes.DEFAULT_ARROW_ICON);
                Image expandIconActive = localizer.GetImage(XmlNodes.DEFAULT_ARROW_ICON, XmlAttributes.TOP_LEFT_ACTIVE);
                Image expandIconPressed = localizer.GetImage(XmlNodes.DEFAULT_ARROW_ICON, XmlAttributes.TOP_LEFT_PRESSED);

                faceTypeCombo.ExpandButtonNormal = expandIcon;
                faceTypeCombo.ExpandButtonActive = expandIconActive;
                faceTypeCombo.ExpandButtonPressed = expandIconPressed;

                heightCombo.ExpandButtonNormal = expandIcon;
                heightCombo.ExpandButtonActive = expandIconActive;
                heightCombo.ExpandButtonPressed = expandIconPressed;
                // Each call appends items, so if Localize runs a second time each combo lists its
                // entries twice.
                IniCombo(XmlNodes.COMBO_FACE_TYPE, faceTypeCombo);
                IniCombo(XmlNodes.COMBO_HEIGHT, heightCombo);
            
            }
			catch(Exception exc)
			{
				throw exc;
			}
		}

        /// <summary>
        /// 初始化组合框
        /// </summary>
        /// <param name="node">节点</param>
        /// <param name="comboBox">Combo框</param>
        /// <returns></returns>
        private bool IniCombo(XmlNodes node, CheckComboBox combo)
        {
            // At design time no localized data is read, and the combo stays empty.
            if (DesignMode)
                return false;

            // Each returned value becomes one check-box item, in the order returned, with item 0
            // acting as the catch-all entry.
            object[] data = Localizer.Instance.GetSequentialAttributes(node, XmlAttributes.TEXT );
            if (data == null)
                return false;

            for (int i = 0; i != data.Length; ++i)
            {
                CheckBox chkb = new CheckBox();
                chkb.Text = data[i].ToString();
                // Only the first item starts checked, which matches the rule kept by
                // checkCombo_ItemCheckChanged that item 0 stands alone.
                chkb.Checked = (i == 0);
                combo.Items.Add(chkb);
            }
            // If data is an empty array, no items are added and setting index 0 throws
            // ArgumentOutOfRangeException.
            combo.SelectedIndex = 0;

            return true;
        }
		#endregion //#region ILocalizable Members


        #region IWizardPage Members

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
            // One wait dialog covers both loading and filtering.
            WaitDlg dlgWait = new WaitDlg();
            dlgWait.Owner = this.FindForm();
            dlgWait .InfoText  = Localizer.Instance.GetString(XmlNodes.INFO_PLEASE_WAIT);
            dlgWait.Show();
            LoadStyles();

            // Passes false because the dialog opened above is already showing, so a second one
            // would be nested.
            OnFilterChnaged(false);
            dlgWait.Close();
        }
        #endregion

        protected override void OnPaintBackground(PaintEventArgs pe)
        {
            if (BackgroundImage == null)
            {
                base.OnPaintBackground(pe);
                return;
            }

            // TileFlipXY mirrors alternate tiles so that the edges of neighbouring tiles meet, and
            // the texture fills DisplayRectangle.
            using (TextureBrush tb = new TextureBrush(BackgroundImage, WrapMode.TileFlipXY))
            {
                pe.Graphics.FillRectangle(tb, DisplayRectangle);
            }
        }

        internal bool IsMale
        {
            get
            {
                // The page expects to sit two levels below the wizard sheet. Outside a sheet it
                // reports false.
                if (Parent.Parent is IWizardSheet)
                {
                    // If the sex-page slot does not hold a WizAssisSex, the as-cast yields null
                    // and the next line throws NullReferenceException.
                    WizAssisSex wizSex = ((IWizardSheet)Parent.Parent).Pages[(int)AssistantPages.SexPage] as WizAssisSex;
                    return wizSex.IsMale;
                }
                return false;
            }
        }

        /// <summary>
        /// 载入样式
        /// </summary>
        /// <returns></returns>
        private bool LoadStyles()
        {
            try
            {
                string strAppPath = Path.GetDirectoryName(Application.ExecutablePath);
                // GetDirectoryName keeps the trailing backslash only for a root folder. For
                // example, "C:\" becomes "C:", so the concatenation below gives
                // "C:\Data\Styles\x.png" rather than a doubled separator.
                if (strAppPath.EndsWith("\\"))
                    strAppPath = strAppPath.Substring(0, strAppPath.Length - 1);

                IWizardSheet wizSheet = (IWizardSheet)Parent.Parent;
                WizAssisStyleType wizStyles = wizSheet.Pages[(int)AssistantPages.SelectStyle] as WizAssisStyleType;
                DataTable dt = wizStyles.SelectedStyles;
                // A missing table reports failure without touching the thumb view.
                if (dt == null) 
                    return false;

                // BeginInit and EndInit bracket the whole batch of queued images.
                thumbView.BeginInit();

                for (int i = 0; i < dt.Rows.Count; i++)
                {					
                    // Each row has its own try block, so a row with a missing Preview or Name
                    // column is only logged and skipped, and the rows after it still load.
                    try
                    {
                        // The Preview column supplies the image file under Data\Styles, and the
                        // Name column supplies the caption.
                        thumbView.AddImageInQueue(strAppPath + "\\Data\\Styles\\" + dt.Rows[i]["Preview"].ToString(), String.Empty, dt.Rows[i]["Name"].ToString());
                    }
                    catch (Exception exc)
                    {
                        Console.WriteLine(exc.Message);
                    }
                }

                thumbView.EndInit();
                return true;
            }
            catch (Exception ex)
            {
                // Failures such as the parent not being a wizard sheet are logged to the console
                // and reported as false.
                Console.WriteLine(ex.Message);
                return false;
            }
        }

        internal SPartInfo Filter
        {
            get
            {
                IWizardSheet wizSheet = (IWizardSheet)Parent.Parent;
                WizAssisHairType wizHair  = wizSheet.Pages[(int)AssistantPages.SelectHairType] as WizAssisHairType;
                SPartInfo pi = wizHair.Filter;
                // Slot 6 takes the face-type bits and slot 7 the height bits. Shifting right by
                // one drops the lowest bit, and the cast to int keeps only the low 32 bits of what
                // remains.
                pi.subtype[6] = (int)(faceTypeCombo.BitwiseValue64 >> 1);
                pi.subtype[7] = (int)(heightCombo.BitwiseValue64 >> 1);
                return pi;
            }
        }

        /// <summary>
        /// Used by the combo handler, which has no dialog of its own open, so this overload shows
        /// one.
        /// </summary>
        private  void  OnFilterChnaged()
        {
            OnFilterChnaged(true);
        }

        /// <summary>
        /// showWaitDialog only decides whether this method shows and closes a wait dialog around
        /// ApplyFilter.
        /// </summary>
        private void OnFilterChnaged(bool showWaitDialog)
        {
            WaitDlg dlgWait = null;
            if (showWaitDialog)
            {
                dlgWait = new WaitDlg();
                dlgWait.Owner = this.FindForm();
                dlgWait.InfoText = Localizer.Instance.GetString(XmlNodes.INFO_PLEASE_WAIT);
                dlgWait.Show();
            }
            // The Filter getter rebuilds the filter on each call, reading the hair page and both
            // combos at this moment.
            thumbView.ApplyFilter(this.Filter);
            if (showWaitDialog)
                dlgWait.Close();
        }

        protected void FillThumbView(DataTable dt)
        {
        }

        private string GetExistingFileName(string path)
        {
            // Returns the path as given when it exists. Otherwise the extension is stripped and a
            // fixed list is tried in order, where the first match wins. For example, with
            // "a\b.png" missing and "a\b.jpg" present, the result is "a\b.jpg". If nothing
            // matches, the path without its extension is returned.
            if (File.Exists(path))
                return path;

            string newPath = Path.Combine(Path.GetDirectoryName(path) ?? String.Empty, Path.GetFileNameWithoutExtension(path) ?? String.Empty);
            if (File.Exists(newPath + ".jpg"))
                return newPath + ".jpg";

            if (File.Exists(newPath + ".png"))
                return newPath + ".png";

            if (File.Exists(newPath + ".gif"))
                return newPath + ".gif";

            if (File.Exists(newPath + ".tiff"))
                return newPath + ".tiff";

            if (File.Exists(newPath + ".tif"))
                return newPath + ".tif";

            if (File.Exists(newPath + ".jpeg"))
                return newPath + ".jpeg";

            if (File.Exists(newPath + ".jfif"))
                return newPath + ".jfif";

            if (File.Exists(newPath + ".bmp"))
                return newPath + ".bmp";

            return newPath;
        }
        private  void  thumbView_ThumbClick(object sender, ThumbClickEventArgs args)
        {
            WorkArea wa = WorkArea.Instance;
            if (wa != null)
            {
                // (1) remove all layers that contain a part
                ArrayList arr = new ArrayList();
                // Layers are collected first and removed afterwards, because removing them inside
                // this foreach would change wa.Layers while it is being enumerated.
                foreach (Layer lay in wa.Layers)
                {
                    if (!lay.PartInfo.IsUndefined())
 	                {
                        arr.Add(lay);
	                }
                }
                while (arr.Count  > 0)
                {
                    Layer lay = arr[0] as Layer;
                    wa.RemoveLayer(lay, false);
                    arr.RemoveAt(0);
                }

                // (2) add styles into WorkArea (from the record)
                string strAppPath = Path.GetDirectoryName(Application.ExecutablePath);
                if (strAppPath.EndsWith("\\"))
                    strAppPath = strAppPath.Substring(0, strAppPath.Length - 1);
                IWizardSheet wizSheet = (IWizardSheet)Parent.Parent;
                WizAssisStyleType wizStyles = wizSheet.Pages[(int)AssistantPages.SelectStyle] as WizAssisStyleType;
                DataTable dt = wizStyles.SelectedStyles;
                DataRow  selectedRow = null;
                foreach (DataRow row in dt.Rows)
                {
                    // Rows are matched by preview file name without extension, ignoring case
                    // through ToUpper. The first match wins, so a click on "Style1.png" selects
                    // the row whose Preview is "style1.jpg".
                    if (Path.GetFileNameWithoutExtension(row["Preview"].ToString()).ToUpper() == Path.GetFileNameWithoutExtension(args.Path.ToString().ToUpper()))
                    {
                        selectedRow = row;
                        break;
                    }
                }
                if (selectedRow != null)
                {
                    // Keys are column names ordered by LayerComparer, so layers are added in that
                    // order rather than in column order. Column names are unique in a DataTable,
                    // so Add meets no duplicate key.
                    SortedList  layerInfo = new SortedList(new LayerComparer ());
                    // A data location stored through HMFilePart takes precedence over the
                    // application folder.
                    string dataPath = HMFilePart.DataLocationInReg == null ? strAppPath : HMFilePart.DataLocationInReg.ToString ();
                    if (dataPath.EndsWith("\\"))
                        dataPath = dataPath.Substring(0, dataPath.Length - 1);
                    for (int j = 0; j < selectedRow.Table.Columns.Count; j++)
                    {
                        // Any column whose value names an existing file under Data\Parts becomes a
                        // layer, whatever the column is. A DBNull value turns into an empty
                        // string, so the path ends at the Parts folder and File.Exists returns
                        // false for that directory.
                        if (File.Exists(dataPath + "\\Data\\Parts\\" + selectedRow[j].ToString()) && selectedRow[j] != DBNull.Value)
                        {
                            layerInfo.Add(selectedRow.Table.Columns[j].ColumnName, dataPath + "\\Data\\Parts\\" + selectedRow[j].ToString());
                        }
                    }
                    for (int j = 0; j <layerInfo.Count ; j++)
                    {
                        wa.AddLayer(layerInfo.GetByIndex (j).ToString(), true);				
                    }
                }
            }
        }

        private void optionCombo_SelectionChangeCommitted(object sender, EventArgs e)
        {
        }

        #region Handlers
        private void checkCombo_DropUp(object sender, EventArgs e)
        {
            CheckComboBox  chkCombo = sender as CheckComboBox ;
            // Filtering runs only when the page is shown and the combo reports a change, which
            // avoids a wait dialog when a drop-down closes with nothing altered.
            if (this.Visible && chkCombo.IsChanged)
                OnFilterChnaged();
        }

        private void checkCombo_ItemCheckChanged(object sender, ControlEventArgs e)
        {
            CheckComboBox chkCb = sender as CheckComboBox;
            // Item 0 and the other items exclude each other. Checking item 0 clears all the
            // others, and checking or unchecking any other item clears item 0.
            if (chkCb.Items.IndexOf(e.Control) == 0)
            {
                if (((CheckBox)e.Control).Checked)
                {
                    for (int i = 1; i < chkCb.Items.Count; i++)
                    {
                        ((CheckBox)chkCb.Items[i]).Checked = false;
                    }
                }
            }
            else
            {
                ((CheckBox)chkCb.Items[0]).Checked = false;
            }          
            
            // first item checked again when no other item remains checked
            bool remainChecked = false;
            // For example, with items [Any, Oval, Round], checking Oval unchecks Any. Unchecking
            // Oval then leaves nothing checked among items 1 and up, so Any is checked again. At
            // least one item therefore always stays checked.
            for (int i = 1; i < chkCb.Items.Count; i++)
            {
                remainChecked |= ((CheckBox)chkCb.Items[i]).Checked;
            }
            if (!remainChecked)
            {
                ((CheckBox)chkCb.Items[0]).Checked = true;
            }
        }

        #endregion
    }
}
