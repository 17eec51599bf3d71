/*
 * Holds a brush settings panel whose three skinned scroll bars set brush size, intensity and
 * transparency, and whose picture box previews the brush as a gradient circle in the selected
 * colour. Dragging a bar only repaints the preview. A finished move, a colour change and
 * construction call the base OnTuningChanged. The public properties read and write the bar
 * positions directly, turning transparency into an alpha value and never reporting a zero width.
 * Localize swaps skins, hints and label texts from a localizer. Clicking the preview opens a
 * colour dialog whose result goes back through SelectedColor.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Bradanor.SA.Gui;

namespace Bradanor.SA.Tools
{
	/// <summary>
	/// Brush settings panel: size, intensity, transparency and color.
	/// </summary>
	public class BrushSlider : Bradanor.SA.Tools.Slider, Bradanor.SA.IO.ILocalizable
	{
		#region Twining

		/// <summary>
		/// Its position is returned as Intensivity, and the preview divides it by this bar's
		/// Maximum.
		/// </summary>
		private Bradanor.SA.Gui.SkinScrollBar intensivityScrollBar;

		/// <summary>
		/// Holds the brush size. Its Maximum of 66 is also the divisor that scales the preview
		/// circle to the 33-pixel box.
		/// </summary>
		private Bradanor.SA.Gui.SkinScrollBar circleScroll;

		/// <summary>
		/// PenTransparency reads and writes this bar's position as an alpha value.
		/// </summary>
		private Bradanor.SA.Gui.SkinScrollBar transparencyScroll;

		private Bradanor.SA.Gui.SkinLabel intensityLabel;

		private Bradanor.SA.Gui.SkinLabel transparencyLabel;

		private Bradanor.SA.Gui.SkinLabel sizeLabel;

		/// <summary>
		/// The brush preview, repainted when a bar moves or the colour changes. Clicking it opens
		/// the colour dialog.
		/// </summary>
		private PictureBox pictureBox;

		/// <summary>
		/// A skinned frame that lies behind the preview box. pictureBox is added to Controls before
		/// it, so the preview is drawn on top.
		/// </summary>
		public SkinButton colorMat;

		#endregion 

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Backing field for SelectedColor. It holds Color.Empty only until the constructor assigns
		/// gray.
		/// </summary>
		private Color m_selColor = Color.Empty;

		#region Init 

		public BrushSlider()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// The colour is set here so that the host never reads Color.Empty. The setter already
			// notifies the host.
			SelectedColor = Color.Gray;
			// Because the setter has already raised the notification, the host receives two
			// notifications during construction.
			base.OnTuningChanged(new EventArgs());
		}
		#endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The owned components are released only on an explicit Dispose. The base class runs
			// in both cases.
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(BrushSlider));
			this.intensivityScrollBar = new Bradanor.SA.Gui.SkinScrollBar();
			this.circleScroll = new Bradanor.SA.Gui.SkinScrollBar();
			this.transparencyScroll = new Bradanor.SA.Gui.SkinScrollBar();
			this.intensityLabel = new Bradanor.SA.Gui.SkinLabel();
			this.sizeLabel = new Bradanor.SA.Gui.SkinLabel();
			this.transparencyLabel = new Bradanor.SA.Gui.SkinLabel();
			this.pictureBox = new System.Windows.Forms.PictureBox();
			this.colorMat = new Bradanor.SA.Gui.SkinButton();
			((System.ComponentModel.ISupportInitialize)(this.intensityLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.sizeLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.transparencyLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.colorMat)).BeginInit();
			this.SuspendLayout();
			// 
			// intensivityScrollBar
			// 
			this.intensivityScrollBar.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.intensivityScrollBar.EndBackColor = System.Drawing.Color.White;
			this.intensivityScrollBar.Location = new System.Drawing.Point(4, 98);
			this.intensivityScrollBar.Name = "intensivityScrollBar";
			this.intensivityScrollBar.Position = 50;
			this.intensivityScrollBar.Size = new System.Drawing.Size(188, 17);
			this.intensivityScrollBar.SkinGroup = new Bradanor.SA.Gui.SkinScrollBar.ScrollbarSkinGroups(((System.Drawing.Image)(resources.GetObject("resource"))), null, null, ((System.Drawing.Image)(resources.GetObject("resource1"))), null, null, ((System.Drawing.Image)(resources.GetObject("resource2"))), null, null);
			this.intensivityScrollBar.StartBackColor = System.Drawing.Color.FromArgb(((System.Byte)(175)), ((System.Byte)(211)), ((System.Byte)(148)));
			this.intensivityScrollBar.TabIndex = 27;
			this.intensivityScrollBar.PositionChanged += new Bradanor.SA.Gui.SkinScrollBar.PositionChangedHandler(this.intensivityScrollBar_PositionChanged);
			this.intensivityScrollBar.PositionChanging += new Bradanor.SA.Gui.SkinScrollBar.PositionChangingHandler(this.intensivityScrollBar_PositionChanging);
			// 
			// circleScroll
			// 
			this.circleScroll.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.circleScroll.EndBackColor = System.Drawing.Color.White;
			this.circleScroll.Location = new System.Drawing.Point(4, 133);
			this.circleScroll.Maximum = 66;
			this.circleScroll.Name = "circleScroll";
			this.circleScroll.Position = 33;
			this.circleScroll.Size = new System.Drawing.Size(188, 17);
			this.circleScroll.SkinGroup = new Bradanor.SA.Gui.SkinScrollBar.ScrollbarSkinGroups(((System.Drawing.Image)(resources.GetObject("resource3"))), null, null, ((System.Drawing.Image)(resources.GetObject("resource4"))), null, null, ((System.Drawing.Image)(resources.GetObject("resource5"))), null, null);
			this.circleScroll.StartBackColor = System.Drawing.Color.FromArgb(((System.Byte)(175)), ((System.Byte)(211)), ((System.Byte)(148)));
			this.circleScroll.TabIndex = 26;
			this.circleScroll.PositionChanged += new Bradanor.SA.Gui.SkinScrollBar.PositionChangedHandler(this.circleScroll_PositionChanged);
			this.circleScroll.PositionChanging += new Bradanor.SA.Gui.SkinScrollBar.PositionChangingHandler(this.circleScroll_PositionChanging);
			// 
			// transparencyScroll
			// 
			this.transparencyScroll.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.transparencyScroll.EndBackColor = System.Drawing.Color.White;
			this.transparencyScroll.Location = new System.Drawing.Point(4, 168);
			this.transparencyScroll.Name = "transparencyScroll";
			this.transparencyScroll.Position = 50;
			this.transparencyScroll.Size = new System.Drawing.Size(188, 17);
			this.transparencyScroll.SkinGroup = new Bradanor.SA.Gui.SkinScrollBar.ScrollbarSkinGroups(((System.Drawing.Image)(resources.GetObject("resource6"))), null, null, ((System.Drawing.Image)(resources.GetObject("resource7"))), null, null, ((System.Drawing.Image)(resources.GetObject("resource8"))), null, null);
			this.transparencyScroll.StartBackColor = System.Drawing.Color.FromArgb(((System.Byte)(175)), ((System.Byte)(211)), ((System.Byte)(148)));
			this.transparencyScroll.TabIndex = 28;
			this.transparencyScroll.PositionChanged += new Bradanor.SA.Gui.SkinScrollBar.PositionChangedHandler(this.transparencyScroll_PositionChanged);
			this.transparencyScroll.PositionChanging += new Bradanor.SA.Gui.SkinScrollBar.PositionChangingHandler(this.transparencyScroll_PositionChanging);
			// 
			// intensityLabel
			// 
			this.intensityLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right) 
				| System.Windows.Forms.AnchorStyles.Bottom)));
			this.intensityLabel.BackColor = System.Drawing.Color.Transparent;
			this.intensityLabel.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.intensityLabel.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(98)), ((System.Byte)(139)), ((System.Byte)(48)));
			this.intensityLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.intensityLabel.Location = new System.Drawing.Point(8, 80);
			this.intensityLabel.Name = "intensityLabel";
			this.intensityLabel.Size = new System.Drawing.Size(184, 16);
			this.intensityLabel.TabIndex = 36;
			this.intensityLabel.Text = "Intensity";
			this.intensityLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// sizeLabel
			// 
			this.sizeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right) 
				| System.Windows.Forms.AnchorStyles.Bottom)));
			this.sizeLabel.BackColor = System.Drawing.Color.Transparent;
			this.sizeLabel.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.sizeLabel.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(98)), ((System.Byte)(139)), ((System.Byte)(48)));
			this.sizeLabel.Location = new System.Drawing.Point(8, 116);
			this.sizeLabel.Name = "sizeLabel";
			this.sizeLabel.Size = new System.Drawing.Size(184, 16);
			this.sizeLabel.TabIndex = 39;
			this.sizeLabel.Text = "Size";
			this.sizeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// transparencyLabel
			// 
			this.transparencyLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right) 
				| System.Windows.Forms.AnchorStyles.Bottom)));
			this.transparencyLabel.BackColor = System.Drawing.Color.Transparent;
			this.transparencyLabel.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.transparencyLabel.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(98)), ((System.Byte)(139)), ((System.Byte)(48)));
			this.transparencyLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.transparencyLabel.Location = new System.Drawing.Point(8, 152);
			this.transparencyLabel.Name = "transparencyLabel";
			this.transparencyLabel.Size = new System.Drawing.Size(184, 16);
			this.transparencyLabel.TabIndex = 38;
			this.transparencyLabel.Text = "Transparency";
			this.transparencyLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// pictureBox
			// 
			this.pictureBox.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.pictureBox.BackColor = System.Drawing.Color.Transparent;
			this.pictureBox.Cursor = System.Windows.Forms.Cursors.Hand;
			this.pictureBox.Location = new System.Drawing.Point(142, 19);
			this.pictureBox.Name = "pictureBox";
			this.pictureBox.Size = new System.Drawing.Size(33, 33);
			this.pictureBox.TabIndex = 43;
			this.pictureBox.TabStop = false;
			this.pictureBox.Click += new System.EventHandler(this.colorBtn_Click);
			this.pictureBox.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBox_Paint);
			// 
			// colorMat
			// 
			this.colorMat.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.colorMat.BackColor = System.Drawing.Color.Transparent;
			this.colorMat.Cursor = System.Windows.Forms.Cursors.Hand;
			this.colorMat.Location = new System.Drawing.Point(130, 8);
			this.colorMat.LockResize = false;
			this.colorMat.Name = "colorMat";
			this.colorMat.NormalSkin = ((System.Drawing.Image)(resources.GetObject("colorMat.NormalSkin")));
			this.colorMat.ShowShadow = false;
			this.colorMat.Size = new System.Drawing.Size(56, 56);
			this.colorMat.TabIndex = 44;
			this.colorMat.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)));
			// 
			// BrushSlider
			// 
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(229)), ((System.Byte)(178)));
			this.Controls.Add(this.pictureBox);
			this.Controls.Add(this.colorMat);
			this.Controls.Add(this.transparencyLabel);
			this.Controls.Add(this.sizeLabel);
			this.Controls.Add(this.intensityLabel);
			this.Controls.Add(this.transparencyScroll);
			this.Controls.Add(this.intensivityScrollBar);
			this.Controls.Add(this.circleScroll);
			this.EndColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(229)), ((System.Byte)(178)));
			this.Name = "BrushSlider";
			this.Size = new System.Drawing.Size(200, 192);
			this.StartColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(229)), ((System.Byte)(178)));
			((System.ComponentModel.ISupportInitialize)(this.intensityLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.sizeLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.transparencyLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.colorMat)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion


		#region Event handlers 

		private void intensivityScrollBar_PositionChanging(object sender, SkinScrollBar.PosChangedEventArgs args)
		{
			// Dragging only repaints the preview. The host is told on PositionChanged.
			pictureBox.Invalidate();
		}

		/// <summary>
		/// A drag changes PenWidth, which the preview reads, so a repaint is all that is needed
		/// here.
		/// </summary>
		private void circleScroll_PositionChanging(object sender, SkinScrollBar.PosChangedEventArgs args)
		{
			pictureBox.Invalidate();
		}

		#endregion

		/// <summary>
		/// Builds one skin group from the localizer's left, right and thumb images in their normal,
		/// active and pressed states. It then applies skins, hints, label texts and the panel
		/// background.
		/// </summary>
		public void Localize(Bradanor.SA.IO.Localizer localizer)
		{
			try
			{
				// With no localizer, the designer skins and English texts stay in place.
				if (localizer == null) return;

				Bradanor.SA.Gui.SkinScrollBar.ScrollbarSkinGroups scrollGroup = new SkinScrollBar.ScrollbarSkinGroups();
				scrollGroup.LeftNormalSkin = localizer.GetImage(Bradanor.SA.IO.XmlNodes.scrollbar_left, Bradanor.SA.IO.XmlAttributes.normal);
				scrollGroup.LeftActiveSkin = localizer.GetImage(Bradanor.SA.IO.XmlNodes.scrollbar_left, Bradanor.SA.IO.XmlAttributes.active);
				scrollGroup.LeftPressedSkin = localizer.GetImage(Bradanor.SA.IO.XmlNodes.scrollbar_left, Bradanor.SA.IO.XmlAttributes.pressed);
				scrollGroup.RightNormalSkin = localizer.GetImage(Bradanor.SA.IO.XmlNodes.scrollbar_right, Bradanor.SA.IO.XmlAttributes.normal);
				scrollGroup.RightActiveSkin = localizer.GetImage(Bradanor.SA.IO.XmlNodes.scrollbar_right, Bradanor.SA.IO.XmlAttributes.active);
				scrollGroup.RightPressedSkin = localizer.GetImage(Bradanor.SA.IO.XmlNodes.scrollbar_right, Bradanor.SA.IO.XmlAttributes.pressed);
				scrollGroup.ThumbNormalSkin = localizer.GetImage(Bradanor.SA.IO.XmlNodes.scrollbar_thumb, Bradanor.SA.IO.XmlAttributes.normal);
				scrollGroup.ThumbActiveSkin = localizer.GetImage(Bradanor.SA.IO.XmlNodes.scrollbar_thumb, Bradanor.SA.IO.XmlAttributes.active);
				scrollGroup.ThumbPressedSkin = localizer.GetImage(Bradanor.SA.IO.XmlNodes.scrollbar_thumb, Bradanor.SA.IO.XmlAttributes.pressed);

				// The frame behind the preview takes its own image rather than a scroll bar skin.
				colorMat.NormalSkin = localizer.GetImage(Bradanor.SA.IO.XmlNodes.brush_color_mat);
				// All three bars share the same skin group instance.
				circleScroll.SkinGroup = intensivityScrollBar.SkinGroup = transparencyScroll.SkinGroup = scrollGroup;

				// toolTip is not declared in this class, so it comes from the base Slider. Each
				// hint uses the same node key as the matching label text, and the preview box gets
				// the colour hint.
				this.toolTip.SetToolTip(this.transparencyScroll, localizer.GetHint(Bradanor.SA.IO.XmlNodes.brush_transparency));
				this.toolTip.SetToolTip(this.intensivityScrollBar, localizer.GetHint(Bradanor.SA.IO.XmlNodes.brush_intensity));
				this.toolTip.SetToolTip(this.circleScroll, localizer.GetHint(Bradanor.SA.IO.XmlNodes.brush_size));
				this.toolTip.SetToolTip(this.pictureBox, localizer.GetHint(Bradanor.SA.IO.XmlNodes.brush_color));

				this.transparencyLabel.Text = localizer.GetString(Bradanor.SA.IO.XmlNodes.brush_transparency);
				this.intensityLabel.Text = localizer.GetString(Bradanor.SA.IO.XmlNodes.brush_intensity);
				this.sizeLabel.Text = localizer.GetString(Bradanor.SA.IO.XmlNodes.brush_size);

				// The background image comes from the panel's own node, under the background
				// attribute.
				this.BackgroundImage = localizer.GetImage(Bradanor.SA.IO.XmlNodes.brush_slider, Bradanor.SA.IO.XmlAttributes.background);
			}
			catch( Exception ex )
			{
				throw ex;
			}
		}

		private void colorBtn_Click(object sender, EventArgs e) 
		{
			// The dialog starts from the current colour. Only OK applies a new one, and it goes
			// through the setter.
			ColorPickerDlg colorDlg = new ColorPickerDlg();
			// Owning the dialog by the containing form keeps the dialog above it. FindForm returns
			// null when the panel is not on a form.
			colorDlg.Owner = this.FindForm();
			// The dialog is localized from the shared WorkArea localizer, not from the localizer
			// passed to Localize.
			colorDlg.Localize(Bradanor.SA.Core.WorkArea.Instance.Localizer);
			colorDlg.SelectedColor = SelectedColor;
			if (colorDlg.ShowDialog() == DialogResult.OK) 
				SelectedColor = colorDlg.SelectedColor;
		}

		/// <summary>
		/// Raised once a move ends, so the host is notified once per move and not at every drag
		/// step.
		/// </summary>
		private void intensivityScrollBar_PositionChanged(object sender, Bradanor.SA.Gui.SkinScrollBar.PosChangedEventArgs args)
		{
			base.OnTuningChanged(new EventArgs());
		}

		/// <summary>
		/// Size changes notify the host the same way as intensity changes.
		/// </summary>
		private void circleScroll_PositionChanged(object sender, Bradanor.SA.Gui.SkinScrollBar.PosChangedEventArgs args)
		{
			base.OnTuningChanged(new EventArgs());
		}

		/// <summary>
		/// Transparency changes notify the host the same way as intensity changes.
		/// </summary>
		private void transparencyScroll_PositionChanged(object sender, Bradanor.SA.Gui.SkinScrollBar.PosChangedEventArgs args)
		{
			base.OnTuningChanged(new EventArgs());
		}

		/// <summary>
		/// This repaint shows the new alpha while the bar is dragged.
		/// </summary>
		private void transparencyScroll_PositionChanging(object sender, Bradanor.SA.Gui.SkinScrollBar.PosChangedEventArgs args)
		{
			pictureBox.Invalidate();
		}

		
		/// <summary>
		/// Draws the brush as a circle centred in the box. A path gradient fills it, running from
		/// the selected colour at PenTransparency alpha to transparent at the rim.
		/// </summary>
		private void pictureBox_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			int pictWidth = pictureBox.Width;
			int pictHeight = pictureBox.Height;

			// The diameter scales the size position against circleScroll.Maximum (66) to fit the
			// 33-pixel box. With width 33 and PenWidth 33 it gives 16.5, which rounds to even as
			// 16. With PenWidth 1 it gives 0.5, which rounds to 0.
			int circleDiametr = System.Convert.ToInt32(pictWidth * (float)PenWidth /circleScroll.Maximum);
			// A zero diameter would draw nothing, so the smallest brush still shows a 2-pixel dot.
			if (circleDiametr == 0) circleDiametr = 2;

			// Shifting right by one halves the spare space to centre the circle. Width 33 with
			// diameter 16 gives 17>>1 = 8.
			int circleX = (pictWidth - circleDiametr)>>1;
			int circleY = (pictHeight - circleDiametr)>>1;

			System.Drawing.Drawing2D.GraphicsPath graphicsPath = new System.Drawing.Drawing2D.GraphicsPath();
			graphicsPath.AddEllipse(circleX, circleY, circleDiametr, circleDiametr);

			System.Drawing.Drawing2D.PathGradientBrush pgBrush = new System.Drawing.Drawing2D.PathGradientBrush(graphicsPath);
			// The alpha comes from PenTransparency, so moving the transparency slider changes how
			// strong the preview looks.
			pgBrush.CenterColor = Color.FromArgb(PenTransparency, SelectedColor);
			// A single surround colour applies to every point of the ellipse edge.
			Color[] clrs = {Color.Transparent};
			pgBrush.SurroundColors = clrs;
			// The intensity position as a fraction of its maximum is how much of the circle keeps
			// the solid centre colour before it fades to the transparent rim.
			pgBrush.FocusScales = new PointF((float)Intensivity/(float)this.intensivityScrollBar.Maximum,(float)Intensivity/(float)this.intensivityScrollBar.Maximum);

			e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
			e.Graphics.FillEllipse(pgBrush, circleX, circleY, circleDiametr, circleDiametr);
			pgBrush.Dispose();
		}

		/// <summary>
		/// Both the preview and the colour dialog read this value.
		/// </summary>
		public System.Drawing.Color SelectedColor
		{
			get { return m_selColor; }
			// Every assignment repaints the preview and notifies the host, even when the colour is
			// the same.
			set 
			{
				m_selColor = value;
				pictureBox.Invalidate();
				base.OnTuningChanged(new EventArgs());
			}
		}


		/// <summary>
		/// The DefaultValue attribute only informs the designer and serializer. It does not move
		/// the bar.
		/// </summary>
		[System.ComponentModel.DefaultValue(125)]
		public int PenTransparency
		{
			get
			{
				// Position 0..100 is turned around into alpha 255..0. Position 50 gives 127.5,
				// which rounds to 128.
				return System.Convert.ToInt32(255 * (1.0f - ((float)transparencyScroll.Position / 100.0f)));
			}
			set 
			{
				// This is the reverse mapping. Alpha 125 gives 50.98, which becomes position 51,
				// so a value can come back off by one.
				transparencyScroll.Position = System.Convert.ToInt32(100.0f * (1.0f - value / 255.0f));
			}
		}

		/// <summary>
		/// The setter does no clamping, so any value is handed directly to circleScroll.
		/// </summary>
		public int PenWidth
		{
			// Position 0 is reported as 1, so the host and the preview never get a zero width.
			get { return circleScroll.Position == 0 ? 1 : circleScroll.Position; }
			set { circleScroll.Position = value; }
		}

		/// <summary>
		/// A plain pass-through to the intensity bar position, with no scaling in either direction.
		/// </summary>
		public int Intensivity
		{
			get { return intensivityScrollBar.Position; }
			set { intensivityScrollBar.Position = value; }
		}
	}
}
