/*
 * Hosts the settings panel for a striped effect: a palette strip, a cycle-count scrollbar, a
 * direction combo, a preview box and an apply button. Each control change is copied into the
 * attached Zebra object when one is set, and then the preview is rebuilt by running that object's
 * Transform over thumbnails of the work-area layers. The work area's singleton instance also
 * drives the preview through its active-layer, mouse-up and layer-rectangle events, which are
 * hooked on Load. Clicking apply only raises EffectApply for whoever listens.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Bradanor.SA.Gui;
using Bradanor.SA.Core;
using Bradanor.SA.MarshalDialogs;
using Bradanor.SA.IO;
using Bradanor.SA.Tools;

namespace Bradanor.SA.Effects
{
	// имитация тельняшки =) группы чередующихся полосок

	public enum ZebraDirection
	{
		Vertical,
		Horizontal
	}

	/// <summary>Сдвиг раскрашенных полосок => имитация тельняшки</summary>
	public class ZebraSlider : Slider, ILocalizable
	{
		public delegate void EffectEventHandler(object sender, EventArgs args);
		// обработка окончательного применения эффекта

		#region Designer code
		private System.Windows.Forms.Panel palettePanel;
		private System.ComponentModel.IContainer components = null;
		#endregion

		/// <summary>
		/// InitializeComponent must run first because the property setters below write to the
		/// scrollbar, combo and palette panel; with no Zebra object attached yet, their preview
		/// refresh just clears the preview box.
		/// </summary>
		public ZebraSlider()
		{
			InitializeComponent();

			// Replaces the designer's scrollbar position of 30 with 20.
			CyclesCount		= 3;
			ZebraDirection	= ZebraDirection.Vertical;
			Palette			= new Color[]{Color.Red, Color.Orange, Color.Yellow, Color.Green,
										 Color.LightBlue, Color.Blue, Color.Violet};
		}

		protected override void Dispose( bool disposing )
		{
			if (disposing && components != null)
				components.Dispose();

			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ZebraSlider));
			this.palettePanel = new System.Windows.Forms.Panel();
			this.cycleScrollBar = new Bradanor.SA.Gui.SkinScrollBar();
			this.previewBox = new System.Windows.Forms.PictureBox();
			this.directionCombo = new Bradanor.SA.Gui.SkinCombo();
			this.applyBtn = new Bradanor.SA.Gui.SkinButton();
			((System.ComponentModel.ISupportInitialize)(this.directionCombo)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.applyBtn)).BeginInit();
			this.SuspendLayout();
			// 
			// palettePanel
			// 
			this.palettePanel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.palettePanel.Cursor = System.Windows.Forms.Cursors.Hand;
			this.palettePanel.Location = new System.Drawing.Point(8, 170);
			this.palettePanel.Name = "palettePanel";
			this.palettePanel.Size = new System.Drawing.Size(184, 12);
			this.palettePanel.TabIndex = 0;
			this.palettePanel.Click += new EventHandler(palettePanel_Click);
			this.palettePanel.Paint += new System.Windows.Forms.PaintEventHandler(this.palettePanel_Paint);
			// 
			// cycleScrollBar
			// 
			this.cycleScrollBar.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.cycleScrollBar.EndBackColor = System.Drawing.Color.White;
			this.cycleScrollBar.Location = new System.Drawing.Point(8, 184);
			this.cycleScrollBar.Name = "cycleScrollBar";
			this.cycleScrollBar.Position = 30;
			this.cycleScrollBar.Size = new System.Drawing.Size(184, 17);
			this.cycleScrollBar.SkinGroup = new Bradanor.SA.Gui.SkinScrollBar.ScrollbarSkinGroups(((System.Drawing.Image)(resources.GetObject("resource"))), null, null, ((System.Drawing.Image)(resources.GetObject("resource1"))), null, null, ((System.Drawing.Image)(resources.GetObject("resource2"))), null, null);
			this.cycleScrollBar.StartBackColor = System.Drawing.Color.FromArgb(((System.Byte)(175)), ((System.Byte)(211)), ((System.Byte)(148)));
			this.cycleScrollBar.Step = 10;
			this.cycleScrollBar.TabIndex = 1;
			this.cycleScrollBar.PositionChanged += new Bradanor.SA.Gui.SkinScrollBar.PositionChangedHandler(this.cycleScrollBar_PositionChanged);
			this.cycleScrollBar.PositionChanging += new Bradanor.SA.Gui.SkinScrollBar.PositionChangingHandler(this.cyclesCountScroll_PositionChanging);
			// 
			// previewBox
			// 
			this.previewBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.previewBox.BackColor = System.Drawing.Color.Transparent;
			this.previewBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.previewBox.Location = new System.Drawing.Point(8, 5);
			this.previewBox.Name = "previewBox";
			this.previewBox.Size = new System.Drawing.Size(185, 131);
			this.previewBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.previewBox.TabIndex = 28;
			this.previewBox.TabStop = false;
			// 
			// directionCombo
			// 
			this.directionCombo.Anchor = System.Windows.Forms.AnchorStyles.Bottom | (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
			this.directionCombo.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.directionCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.directionCombo.ExpandButtonNormal = ((System.Drawing.Image)(resources.GetObject("directionCombo.ExpandButtonNormal")));
			this.directionCombo.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.directionCombo.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(98)), ((System.Byte)(139)), ((System.Byte)(48)));
			this.directionCombo.IntegralHeight = false;
			this.directionCombo.ItemHeight = 26;
			this.directionCombo.Items.AddRange(new object[] {
															"Vertical",
															"Horizontal"});
			this.directionCombo.Location = new System.Drawing.Point(8, 136);
			this.directionCombo.Name = "directionCombo";
			this.directionCombo.Size = new System.Drawing.Size(112, 32);
			this.directionCombo.TabIndex = 30;
			this.directionCombo.SelectionChangeCommitted += new System.EventHandler(this.directionCombo_SelectionChangeCommitted);
			// 
			// applyBtn
			// 
			this.applyBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.applyBtn.BackColor = System.Drawing.Color.Transparent;
			this.applyBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.applyBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.applyBtn.ForeColor = System.Drawing.Color.DarkGreen;
			this.applyBtn.Location = new System.Drawing.Point(121, 140);
			this.applyBtn.LockResize = false;
			this.applyBtn.Name = "applyBtn";
			this.applyBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("applyBtn.NormalSkin")));
			this.applyBtn.ShowShadow = false;
			this.applyBtn.Size = new System.Drawing.Size(76, 26);
			this.applyBtn.TabIndex = 31;
			this.applyBtn.Text = "Apply";
			this.toolTip.SetToolTip(this.applyBtn, "Apply this effect");
			this.applyBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.applyBtn.Click += new System.EventHandler(this.applyBtn_Click);
			// 
			// ZebraSlider
			// 
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(229)), ((System.Byte)(178)));
			this.Controls.Add(this.applyBtn);
			this.Controls.Add(this.directionCombo);
			this.Controls.Add(this.previewBox);
			this.Controls.Add(this.cycleScrollBar);
			this.Controls.Add(this.palettePanel);
			this.EndColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(229)), ((System.Byte)(178)));
			this.Name = "ZebraSlider";
			this.Size = new System.Drawing.Size(200, 208);
			this.StartColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(229)), ((System.Byte)(178)));
			this.Load += new System.EventHandler(this.ZebraSlider_Load);
			((System.ComponentModel.ISupportInitialize)(this.directionCombo)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.applyBtn)).EndInit();
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Assigning the object pushes none of the panel's current settings into it; only later
		/// control changes are copied across.
		/// </summary>
		public Zebra ZebraObject
		{
			get
			{
				return m_zebraObject;
			}
			set{m_zebraObject = value;}
		}

		/// <summary>Кол-во циклов чередуемых полосок</summary>
		[DefaultValue(1)]
		public int CyclesCount
		{
			get
			{
				// The scrollbar stores ten steps per cycle, so position 0 gives 1 cycle and
				// position 30 gives 4.
				return cycleScrollBar.Position/10 + 1;
			}
			set
			{
				// Zero or negative counts are clamped to one; a count of 3 maps to position 20.
				if (value <= 0) value = 1;
				cycleScrollBar.Position = (value - 1) * 10;
				// The strip is repainted because stripe widths depend on the count.
				palettePanel.Invalidate();
			}
		}
		/// <summary>Палитра цветов для отрисовки полосок</summary>
		public Color[] Palette
		{
			get
			{
				return m_colPalette;
			}
			set
			{
				// Only a different array reference counts as a change, so editing the current
				// array in place triggers no repaint or preview.
				if (m_colPalette != value)
				{
					m_colPalette = value;
					palettePanel.Invalidate();
					UpdatePreview();
				}
			}
		}
		/// <summary>Направление полосок</summary>
		[DefaultValue(ZebraDirection.Vertical)]
		public ZebraDirection ZebraDirection
		{
			get
			{
				return m_direction;
			}
			set
			{
				// устанавливаем комбобокс
				if (value == ZebraDirection.Vertical)
					directionCombo.SelectedIndex = 0;
				else directionCombo.SelectedIndex = 1;
				// обновляем объект
				if (ZebraObject != null)
					ZebraObject.ZebraDirection = value;
				m_direction = value;
				UpdatePreview();
			}
		}
		/// <summary>Превью рисунка</summary>
		public Image PreviewImage
		{
			get
			{
				return m_previewImage;	
			}
			set
			{
				// Keeps the thumbnail returned for the preview box size, not the image that was
				// passed in.
				m_previewImage = DrawHelper.GetResampleThumb(value, previewBox.Size);
				UpdatePreview();	
			}
		}

		#region Protected members

		/// <summary>
		/// With no Zebra object the box is cleared; with captured layers, or nothing selected, a
		/// composite of the chosen layers is drawn; otherwise only the active layer's transformed
		/// thumbnail is shown.
		/// </summary>
		protected void UpdatePreview()
		{
			if (ZebraObject != null)
			{
				bool haveSelected = WorkArea.Instance.HasActiveLayer ||
								    WorkArea.Instance.HasCapturedLayers;

				// Captured layers take precedence over a single active layer, and with nothing
				// selected every layer goes into the composite.
				if (WorkArea.Instance.HasCapturedLayers || !haveSelected)
				{
					Rectangle draw = WorkArea.Instance.DrawBoundaries;

					// When the drawing boundaries are empty nothing is drawn and the box keeps its
					// current image.
					if (!draw.IsEmpty)
					{
						// The smaller scale is used for both axes so proportions survive: a
						// 185x131 box and a 370x131 area give scaleX 0.5 and scaleY 1, so the
						// image is 185x65 and both scales become 0.5.
						double scaleX	= (double)previewBox.Width/(double)draw.Width;
						double scaleY	= (double)previewBox.Height/(double)draw.Height;
						int mfWidth, mfHeight;

						// выбираем коэфициент с наименьшим значением
						if (scaleX > scaleY)
						{
							mfWidth		= (int)(draw.Width*scaleY);
							mfHeight	= (int)(draw.Height*scaleY);
							scaleX		= scaleY;
						}
						else
						{
							mfWidth		= (int)(draw.Width*scaleX);
							mfHeight	= (int)(draw.Height*scaleX);
							scaleY		= scaleX;
						}
						// draw image
						Image img = new Bitmap(mfWidth, mfHeight);
						Graphics gr	= Graphics.FromImage(img);

						foreach (Layer ly in WorkArea.Instance.Layers)
						{
							// Same rule as above: focused or selected layers, or every layer when
							// none is selected.
							if (ly.Focused || ly.Selected || !haveSelected)
							{
								RectangleF rect = ly.DisplayRectangle;
								// The layer's position is taken relative to the drawing area's
								// origin, then scaled into preview coordinates.
								rect = new Rectangle((int)((rect.Left - draw.Left)*scaleX),
													 (int)((rect.Top - draw.Top)*scaleY),
													 (int)(rect.Width*scaleX),
													 (int)(rect.Height*scaleY));
								
								Bitmap tmp		= (Bitmap)DrawHelper.GetResampleThumb(ly.PaintImage, Size.Round(rect.Size));
								tmp				= ZebraObject.Transform(tmp);
								gr.DrawImage(tmp, rect.Left, rect.Top);
								// DrawImage has already copied the transformed bitmap into img, so
								// it can be released here.
								tmp.Dispose();
							}
						}
						gr.Dispose();
						previewBox.Image = img;
						return;
					}
				}
				else if (WorkArea.Instance.HasActiveLayer)
				{
					// The active layer alone is resampled to the box size, without the
					// area-relative placement used for the composite.
					Bitmap tmp = (Bitmap)DrawHelper.GetResampleThumb(WorkArea.Instance.ActiveLayer.PaintImage, previewBox.Size);
					tmp = ZebraObject.Transform(tmp);
					previewBox.Image = tmp;
					return;
				}
			}
			else previewBox.Image = null;
		}
		#endregion

		// message handlers ------------------------------------------------

		private void palettePanel_Paint(object sender, PaintEventArgs e)
		{
			// рисуем палитру

			int wtOnParts	= palettePanel.Width/CyclesCount;
			// The width is split into one run per cycle, then each run into one stripe per color:
			// 184 pixels, 3 cycles and 7 colors give runs of 61 and stripes of 8 pixels. The
			// ternary avoids dividing by zero before the empty-palette return.
			int sizeOnPart	= wtOnParts/((Palette.Length) == 0 ? 1 : Palette.Length);
			if (Palette.Length == 0) return;
			// A one-pixel floor keeps x advancing; otherwise a panel narrower than the palette
			// would loop forever.
			if (sizeOnPart <= 0) sizeOnPart = 1;
			// The inner loop always finishes a whole palette run, so the last run can paint past
			// the right edge, where drawing is clipped.
			for (int x = 0; x < palettePanel.Width; )
				for (int color = 0; color < Palette.Length; color++)
				{
					// рисуем полоску
					Rectangle rect = new Rectangle(x, 0, sizeOnPart, palettePanel.Height);
					e.Graphics.FillRectangle(new SolidBrush(Palette[color]), rect);
					x += sizeOnPart;
				}
		}

		private void cyclesCountScroll_PositionChanging(object sender, SkinScrollBar.PosChangedEventArgs args)
		{
			// Repaints the strip while the thumb moves; the Zebra object and preview are updated
			// only in the PositionChanged handler.
			palettePanel.Invalidate();
		}

		private void applyBtn_Click(object sender, System.EventArgs e)
		{
			OnEffectApplyed(new EventArgs());
		}

		private void directionCombo_SelectionChangeCommitted(object sender, System.EventArgs e)
		{
			// Any index other than 0 means horizontal; going through the property keeps the Zebra
			// object and preview in step.
			if (directionCombo.SelectedIndex == 0)
				ZebraDirection = ZebraDirection.Vertical;
			else ZebraDirection = ZebraDirection.Horizontal;
		}

		private void cycleScrollBar_PositionChanged(object sender, SkinScrollBar.PosChangedEventArgs args)
		{
			if (ZebraObject != null)
			{
				// Same mapping as CyclesCount: position 20 gives 3 cycles.
				ZebraObject.CyclesCount = args.Position/10 + 1;
				UpdatePreview();
			}
		}

		private void palettePanel_Click(object sender, EventArgs e)
		{
			ColorPickerDlg dlg = new ColorPickerDlg();

			dlg.Localize(WorkArea.Instance.Localizer);  
			dlg.Owner = FindForm();

			DialogResult diaRes =dlg.ShowDialog();

			// Cancelling, or confirming with no custom colors, leaves the palette unchanged.
			if (diaRes == DialogResult.OK && dlg.CustomColors != null && dlg.CustomColors.Length > 0)
			{
				// копируем палитру цветов
				Palette = new Color[dlg.CustomColors.Length];	
				// A fresh array always passes the setter's reference check, and the chosen colors
				// are then copied into that new array.
				dlg.CustomColors.CopyTo(Palette, 0);

				if (ZebraObject != null)
				{
					// обновляем объект и отображения
					ZebraObject.Palette = Palette;
					// The setter already refreshed the preview, but before the object had the new
					// colors and before they were copied in, so it is refreshed again here.
					UpdatePreview();
				}
			}
		}
		protected virtual void OnEffectApplyed(EventArgs args)
		{
			if (effectAppEvent != null) effectAppEvent(this, args);
		}

		public event EffectEventHandler EffectApply
		{
			add
			{
				// Subscribing and unsubscribing lock on the control itself; OnEffectApplyed raises
				// the event without taking this lock.
				lock(this) effectAppEvent += value;
			}
			remove
			{
				lock(this) effectAppEvent -= value;
			}
		}

		public void Localize(Localizer localizer)
		{
			try
			{
				SkinScrollBar.ScrollbarSkinGroups scrSkins = new SkinScrollBar.ScrollbarSkinGroups();
				scrSkins.LeftNormalSkin			= localizer.GetImage(XmlNodes.LeftButton, XmlAttributes.Normal);
				scrSkins.LeftActiveSkin			= localizer.GetImage(XmlNodes.LeftButton, XmlAttributes.Active);
				scrSkins.LeftPressedSkin		= localizer.GetImage(XmlNodes.LeftButton, XmlAttributes.Pressed);
				scrSkins.RightNormalSkin		= localizer.GetImage(XmlNodes.RightButton, XmlAttributes.Normal);
				scrSkins.RightActiveSkin		= localizer.GetImage(XmlNodes.RightButton, XmlAttributes.Active);
				scrSkins.RightPressedSkin		= localizer.GetImage(XmlNodes.RightButton, XmlAttributes.Pressed);
				scrSkins.ThumbNormalSkin		= localizer.GetImage(XmlNodes.Thumb, XmlAttributes.Normal);
				scrSkins.ThumbActiveSkin		= localizer.GetImage(XmlNodes.Thumb, XmlAttributes.Active);
				scrSkins.ThumbPressedSkin		= localizer.GetImage(XmlNodes.Thumb, XmlAttributes.Pressed);

				directionCombo.Items.Clear();
				// Each label falls back to English text when the localizer returns an empty
				// string.
				if (localizer.GetString(XmlNodes.VerticalAlign) != String.Empty)
					directionCombo.Items.Add(localizer.GetString(XmlNodes.VerticalAlign));
				else directionCombo.Items.Add("Vertical");
				if (localizer.GetString(XmlNodes.HorizontalAlign) != String.Empty)
					directionCombo.Items.Add(localizer.GetString(XmlNodes.HorizontalAlign));
				else directionCombo.Items.Add("Horizontal");

				// Resets the combo to its first entry without changing the stored direction or the
				// Zebra object.
				directionCombo.SelectedIndex		= 0;
				directionCombo.ExpandButtonNormal	= localizer.GetImage(XmlNodes.ExpandButton);
				directionCombo.ExpandButtonActive	= localizer.GetImage(XmlNodes.ExpandButton, XmlAttributes.Active);
				directionCombo.ExpandButtonPressed	= localizer.GetImage(XmlNodes.ExpandButton, XmlAttributes.Pressed);

				cycleScrollBar.SkinGroup			= scrSkins;
				toolTip.SetToolTip(cycleScrollBar, localizer.GetHint(XmlNodes.ZebraPower));

				// Apply button
				toolTip.SetToolTip(applyBtn, localizer.GetHint(XmlNodes.ApplyButton));
				applyBtn.NormalSkin				= localizer.GetImage(XmlNodes.ApplyButton, XmlAttributes.Normal);
				applyBtn.ActiveSkin				= localizer.GetImage(XmlNodes.ApplyButton, XmlAttributes.Active);
				applyBtn.PressedSkin			= localizer.GetImage(XmlNodes.ApplyButton, XmlAttributes.Pressed);
				applyBtn.Text					= localizer.GetString(XmlNodes.ApplyButton);

			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

		private void ZebraSlider_Load(object sender, System.EventArgs e)
		{
			// регистрируемся для приема сообщения о переключении активного слоя
			WorkArea wa = WorkArea.Instance;

			if (wa != null)
			{
				// Removing before adding keeps a repeated Load from registering each handler
				// twice.
				wa.ActiveLayerChanged	-= new WorkArea.ActiveLayerChangedHandler(workArea_ActiveLayerChanged);
				wa.ActiveLayerChanged	+= new WorkArea.ActiveLayerChangedHandler(workArea_ActiveLayerChanged);
				wa.MouseUp				-= new MouseEventHandler(workArea_MouseUp);
				wa.MouseUp				+= new MouseEventHandler(workArea_MouseUp);
				wa.LayerDisplayRectChanged -= new WorkArea.LayerDisplayRectChangedHandler(workArea_LayerDisplayRectChanged);
				wa.LayerDisplayRectChanged += new WorkArea.LayerDisplayRectChangedHandler(workArea_LayerDisplayRectChanged);
			}
		}

		private void workArea_LayerDisplayRectChanged(object sender, LayerDisplayRectChangedEventArgs args)
		{
			// While hidden the event is ignored; otherwise Tag becomes "Update" when the layer's
			// size changed and is cleared when the size stayed the same.
			if (!Visible) return;
			if (!args.NewSize.Equals(args.OldSize))
				Tag = "Update";
			else Tag = null;
		}

		private void workArea_MouseUp(object sender, MouseEventArgs e)
		{
			// Any mouse release on the work area rebuilds the preview while this panel is visible.
			if (Visible) UpdatePreview();
		}

		private void workArea_ActiveLayerChanged(object sender, System.EventArgs args)
		{
			// Skipped while a multi-selection is in progress and while the panel is hidden.
			if (WorkArea.Instance != null && !WorkArea.Instance.MultiSelectStarted && Visible)
				UpdatePreview();
		}

		// data

		private Image		m_previewImage	= null;
		private ZebraDirection m_direction;			// направление полосок
		private Color[]		m_colPalette;			// палитра цветов

		private Color		m_selColor		= Color.Empty;

		private	SkinScrollBar cycleScrollBar;
		private System.Windows.Forms.PictureBox previewBox;
		private Bradanor.SA.Gui.SkinCombo directionCombo;
		private Bradanor.SA.Gui.SkinButton applyBtn;
		private Zebra		m_zebraObject;
		private ZebraSlider.EffectEventHandler effectAppEvent;
	}
}
