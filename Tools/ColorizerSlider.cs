/*
 * A colorizing tool's panel holds a color swatch and two percentage sliders, and exposes their
 * state as SelectedColor, Fade and Radius. Moving a slider or picking a color raises TuningChanged
 * through OnTuningChanged from the Slider base. A click on the swatch opens a color picker seeded
 * with the current color. Localize can later replace the designer's skins, swatch image, hints and
 * label text with images and strings from a Localizer.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Bradanor.SA.Gui;
using Bradanor.SA.IO;
using Bradanor.SA.Core;

namespace Bradanor.SA.Tools
{
	/// <summary>
	/// The toolTip used in Localize is not declared here, so it comes from the Slider base.
	/// </summary>
	public class ColorizerSlider : Slider, ILocalizable
	{
		/// <summary>
		/// Backs Fade; the designer creates it hidden, so its position changes through the
		/// property.
		/// </summary>
		private SkinScrollBar intensityScroll;
		/// <summary>
		/// Backs Radius, holding it as a percentage of the swatch width rather than in pixels.
		/// </summary>
		private SkinScrollBar sizeScroll;
		protected SkinLabel sizeLabel;
		private System.Windows.Forms.PictureBox pictureBox;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Starts as Empty, but the constructor replaces it with gray before any caller can read
		/// it.
		/// </summary>
		private Color m_selColor = Color.Empty;

		public ColorizerSlider()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// Assigning through the property raises TuningChanged and repaints the swatch during
			// construction, so handlers attached afterwards never see this first change.
			SelectedColor = Color.Gray;
			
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

		public float Fade
		{
            // The position is a percentage of 0 to 100, mapped to a fade of 0.0 to 1.0; position
            // 50 gives 0.5.
            get { return (intensityScroll.Position / 100.0f); }
            // Convert.ToInt32 rounds to the nearest whole position, so a fade of 0.333 becomes 33
            // and reads back as 0.33.
            set { intensityScroll.Position = Convert.ToInt32(value * 100.0f); }
		}

		public int Radius
		{
			get 
			{ 
				// Position is a percentage, so 50 on a 48-pixel swatch gives a radius of 24
				// pixels.
				float fraction = (sizeScroll.Position / 100.0f);
				int pixSize = Convert.ToInt32(((float)pictureBox.Width) * fraction);
				return pixSize; 
			}
			set {
					// Inverse of the getter: the radius is stored as a percentage of the swatch
					// width. With a 48-pixel swatch, a radius of 12 gives position 25, and
					// position 50 reads back as 24; values round both ways, so a round trip can
					// shift by one pixel.
					sizeScroll.Position = Convert.ToInt32(value * 100.0f / pictureBox.Width); 
			}
		}

		public Color SelectedColor
		{
			get { return m_selColor; }
			set 
			{ 
				// Every assignment notifies and repaints, even when the new color equals the old
				// one.
				m_selColor = value; 
				OnTuningChanged(new EventArgs());
				pictureBox.Invalidate();
			}
		}

		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ColorizerSlider));
			this.intensityScroll = new Bradanor.SA.Gui.SkinScrollBar();
			this.sizeScroll = new Bradanor.SA.Gui.SkinScrollBar();
			this.pictureBox = new System.Windows.Forms.PictureBox();
			this.sizeLabel = new Bradanor.SA.Gui.SkinLabel();
			((System.ComponentModel.ISupportInitialize)(this.sizeLabel)).BeginInit();
			this.SuspendLayout();
			// 
			// intensityScroll
			// 
			this.intensityScroll.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.intensityScroll.EndBackColor = System.Drawing.Color.White;
			this.intensityScroll.Location = new System.Drawing.Point(5, 136);
            this.intensityScroll.Name = "intensityScroll";
			this.intensityScroll.Position = 50;
            this.intensityScroll.Size = new System.Drawing.Size(195, 17);
			this.intensityScroll.SkinGroup = new Bradanor.SA.Gui.SkinScrollBar.ScrollbarSkinGroups(((System.Drawing.Image)(resources.GetObject("resource"))), null, null, ((System.Drawing.Image)(resources.GetObject("resource1"))), null, null, ((System.Drawing.Image)(resources.GetObject("resource2"))), null, null);
			this.intensityScroll.StartBackColor = System.Drawing.Color.FromArgb(175, 211, 148);
			this.intensityScroll.TabIndex = 27;
			this.intensityScroll.Visible = false;
			this.intensityScroll.PositionChanged += new Bradanor.SA.Gui.SkinScrollBar.PositionChangedHandler(this.intensityScroll_PositionChanged);
			this.intensityScroll.PositionChanging += new Bradanor.SA.Gui.SkinScrollBar.PositionChangingHandler(this.intensityScroll_PositionChanging);
			// 
			// sizeScroll
			// 
			this.sizeScroll.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.sizeScroll.EndBackColor = System.Drawing.Color.White;
			this.sizeScroll.Location = new System.Drawing.Point(5, 169);
            this.sizeScroll.Name = "sizeScroll";
			this.sizeScroll.Position = 50;
            this.sizeScroll.Size = new System.Drawing.Size(195, 17);
			this.sizeScroll.SkinGroup = new Bradanor.SA.Gui.SkinScrollBar.ScrollbarSkinGroups(((System.Drawing.Image)(resources.GetObject("resource3"))), null, null, ((System.Drawing.Image)(resources.GetObject("resource4"))), null, null, ((System.Drawing.Image)(resources.GetObject("resource5"))), null, null);
			this.sizeScroll.StartBackColor = System.Drawing.Color.FromArgb(175, 211, 148);
			this.sizeScroll.TabIndex = 28;
			this.sizeScroll.PositionChanged += new Bradanor.SA.Gui.SkinScrollBar.PositionChangedHandler(this.sizeScroll_PositionChanged);
			this.sizeScroll.PositionChanging += new Bradanor.SA.Gui.SkinScrollBar.PositionChangingHandler(this.intensityScroll_PositionChanging);
			// 
			// pictureBox
			// 
			this.pictureBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.pictureBox.Cursor = System.Windows.Forms.Cursors.Hand;
			this.pictureBox.Location = new System.Drawing.Point(136, 16);
            this.pictureBox.Name = "pictureBox";
            this.pictureBox.Size = new System.Drawing.Size(48, 48);
			this.pictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pictureBox.TabIndex = 29;
			this.pictureBox.TabStop = false;
			this.pictureBox.Click += new System.EventHandler(this.colorBtn_Click);
			this.pictureBox.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBox_Paint);
			// 
			// sizeLabel
			// 
			this.sizeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.sizeLabel.BackColor = System.Drawing.Color.Transparent;
			this.sizeLabel.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.sizeLabel.ForeColor = System.Drawing.Color.FromArgb(98, 139, 48);
			this.sizeLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.sizeLabel.Location = new System.Drawing.Point(8, 152);
			this.sizeLabel.Name = "sizeLabel";
			this.sizeLabel.Size = new System.Drawing.Size(192, 16);
			this.sizeLabel.TabIndex = 39;
			this.sizeLabel.Text = "Size";
			this.sizeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// ColorizerSlider
			// 
			this.BackColor = System.Drawing.Color.FromArgb(222, 229, 178);
			this.Controls.Add(this.pictureBox);
			this.Controls.Add(this.sizeLabel);
			this.Controls.Add(this.sizeScroll);
			this.Controls.Add(this.intensityScroll);
			this.EndColor = System.Drawing.Color.FromArgb(222, 229, 178);
			this.Name = "ColorizerSlider";
            this.Size = new System.Drawing.Size(208, 192);
			this.StartColor = System.Drawing.Color.FromArgb(222, 229, 178);
			((System.ComponentModel.ISupportInitialize)(this.sizeLabel)).EndInit();
			this.ResumeLayout(false);

		}

		private void colorBtn_Click(object sender, System.EventArgs e)
		{
			// A new dialog is created for each click and gets its texts from the shared work
			// area's localizer.
			ColorPickerDlg dlg = new ColorPickerDlg();
			dlg.Localize(WorkArea.Instance.Localizer);
			// The owner ties the dialog to the panel's form, so it stays on top and is owned by
			// that window.
			dlg.Owner = this.FindForm();
			// Seeding the dialog lets it open on the current color instead of its own default.
			dlg.SelectedColor = SelectedColor;
			// Any result other than OK leaves the color unchanged and raises no event.
			if(dlg.ShowDialog() == DialogResult.OK)
			{
				// The SelectedColor setter already notifies and repaints, so the host receives
				// TuningChanged twice for one pick.
				SelectedColor = dlg.SelectedColor;
				pictureBox.Invalidate();
				OnTuningChanged(new System.EventArgs());
			}
		}

        public void Localize(Localizer localizer)
        {
            try
            {
                // A null localizer leaves the designer skins and texts in place.
                if (localizer == null) return;

                SkinScrollBar.ScrollbarSkinGroups scrollGroup = new SkinScrollBar.ScrollbarSkinGroups();

                // Each slider part gets a normal, active and pressed image, taken from the
                // fade-slider nodes.
                scrollGroup.LeftNormalSkin = localizer.GetImage(XmlNodes.fadeSliderLeft, XmlAttributes.normalImage);
                scrollGroup.LeftActiveSkin = localizer.GetImage(XmlNodes.fadeSliderLeft, XmlAttributes.activeImage);
                scrollGroup.LeftPressedSkin = localizer.GetImage(XmlNodes.fadeSliderLeft, XmlAttributes.pressedImage);

                scrollGroup.RightNormalSkin = localizer.GetImage(XmlNodes.fadeSliderRight, XmlAttributes.normalImage);
                scrollGroup.RightActiveSkin = localizer.GetImage(XmlNodes.fadeSliderRight, XmlAttributes.activeImage);
                scrollGroup.RightPressedSkin = localizer.GetImage(XmlNodes.fadeSliderRight, XmlAttributes.pressedImage);

                scrollGroup.ThumbNormalSkin = localizer.GetImage(XmlNodes.fadeSliderThumb, XmlAttributes.normalImage);
                scrollGroup.ThumbActiveSkin = localizer.GetImage(XmlNodes.fadeSliderThumb, XmlAttributes.activeImage);
                scrollGroup.ThumbPressedSkin = localizer.GetImage(XmlNodes.fadeSliderThumb, XmlAttributes.pressedImage);

                // The swatch shows the localized color-button image in place of the designer's
                // plain box.
                pictureBox.Image = localizer.GetImage(XmlNodes.colorBtn);

                // Both sliders share one skin group built from the fade-slider images.
                sizeScroll.SkinGroup = intensityScroll.SkinGroup = scrollGroup;
                toolTip.SetToolTip(sizeScroll, localizer.GetHint(XmlNodes.size));
                toolTip.SetToolTip(pictureBox, localizer.GetHint(XmlNodes.color));

                sizeLabel.Text = localizer.GetString(XmlNodes.size);

                BackgroundImage = localizer.GetImage(XmlNodes.mixerSlider,
                    XmlAttributes.backgroundImage);
                }
            catch (System.Exception e)
            {
                // Rethrowing the caught exception object replaces its original stack trace.
                throw e;
            }
        }

		private void pictureBox_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
		}

		/// <summary>
		/// Both sliders use this handler, so a drag on either one repaints the swatch but does not
		/// notify the host.
		/// </summary>
		private void intensityScroll_PositionChanging(object sender, Bradanor.SA.Gui.SkinScrollBar.PosChangedEventArgs args)
		{
			pictureBox.Invalidate();
		}

		/// <summary>
		/// Notification waits for the changed event, so the host reacts to a settled fade value.
		/// </summary>
		private void intensityScroll_PositionChanged(object sender, Bradanor.SA.Gui.SkinScrollBar.PosChangedEventArgs args)
		{
			OnTuningChanged(new System.EventArgs());
		}

		private void sizeScroll_PositionChanged(object sender, Bradanor.SA.Gui.SkinScrollBar.PosChangedEventArgs args)
		{
			// A new size is reported as a tuning change, just as a new fade is.
			OnTuningChanged(new System.EventArgs());
		}

		private void colorMat_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
		}
	}
}
