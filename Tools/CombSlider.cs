/*
 * A settings panel previews a comb-shaped mask and reports its size and thickness through two
 * skinned sliders. Dragging either slider redraws the preview from the current slider positions.
 * Releasing a slider raises the base tuning-changed event. Length reads the size slider directly,
 * and Thickness reads the thickness slider scaled down by ten. Localize swaps in the skins,
 * tooltips, label texts and background from a Localizer.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Resources;

using Bradanor.SA.IO;
using Bradanor.SA.Gui;

namespace Bradanor.SA.Tools
{
	/// <summary>
	/// Panel that draws a preview of a comb-shaped mask, made of vertical teeth clipped to an
	/// ellipse, from a size slider and a thickness slider.
	/// </summary>
	public class CombSlider : Slider, ILocalizable
	{
		/// <summary>
		/// Its position is used as Length as is, while the thickness slider below holds ten times
		/// Thickness.
		/// </summary>
		protected SkinScrollBar combWidthScroll;
		protected SkinScrollBar thiscknessScroll;
		private PictureBox pictureBox;
		protected SkinLabel sizeLabel;
		protected SkinLabel thicknessLabel;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// The designer positions 70 and 40 give a starting Length of 70 and Thickness of 4. The
		/// preview box has no image until a slider is dragged, because only the PositionChanging
		/// handler sets it.
		/// </summary>
		public CombSlider()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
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

		#region Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			ResourceManager resources = new ResourceManager(typeof(CombSlider));
			this.combWidthScroll = new Bradanor.SA.Gui.SkinScrollBar();
			this.thiscknessScroll = new Bradanor.SA.Gui.SkinScrollBar();
			this.pictureBox = new System.Windows.Forms.PictureBox();
			this.sizeLabel = new Bradanor.SA.Gui.SkinLabel();
			this.thicknessLabel = new Bradanor.SA.Gui.SkinLabel();
			((System.ComponentModel.ISupportInitialize)(this.sizeLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.thicknessLabel)).BeginInit();
			this.SuspendLayout();
			// 
			// combWidthScroll
			// 
			this.combWidthScroll.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left) 
				| AnchorStyles.Right;
			this.combWidthScroll.EndBackColor = System.Drawing.Color.White;
			this.combWidthScroll.Location = new System.Drawing.Point(4, 136);
			this.combWidthScroll.Name = "combWidthScroll";
			this.combWidthScroll.Position = 70;
			this.combWidthScroll.Size = new System.Drawing.Size(204, 17);
			this.combWidthScroll.SkinGroup = new Bradanor.SA.Gui.SkinScrollBar.ScrollbarSkinGroups(
				((System.Drawing.Image)(resources.GetObject("resource"))), 
				null, 
				null, 
				((System.Drawing.Image)(resources.GetObject("resource1"))), 
				null, 
				null, 
				((System.Drawing.Image)(resources.GetObject("resource2"))), 
				null, 
				null);
			this.combWidthScroll.StartBackColor = System.Drawing.Color.FromArgb(((System.Byte)(175)), ((System.Byte)(211)), ((System.Byte)(148)));
			this.combWidthScroll.TabIndex = 24;
			this.combWidthScroll.PositionChanged += new Bradanor.SA.Gui.SkinScrollBar.PositionChangedHandler(this.combWidthScroll_PositionChanged);
			this.combWidthScroll.PositionChanging += new Bradanor.SA.Gui.SkinScrollBar.PositionChangingHandler(this.combWidthScroll_PositionChanging);
			// 
			// thiscknessScroll
			// 
			this.thiscknessScroll.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left) 
				| AnchorStyles.Right;
			this.thiscknessScroll.EndBackColor = System.Drawing.Color.White;
			this.thiscknessScroll.Location = new System.Drawing.Point(4, 169);
			this.thiscknessScroll.Name = "thiscknessScroll";
			this.thiscknessScroll.Position = 40;
			this.thiscknessScroll.Size = new System.Drawing.Size(204, 17);
			this.thiscknessScroll.SkinGroup = new Bradanor.SA.Gui.SkinScrollBar.ScrollbarSkinGroups(
				((System.Drawing.Image)(resources.GetObject("resource3"))), 
				null, 
				null, 
				((System.Drawing.Image)(resources.GetObject("resource4"))), 
				null, 
				null, 
				((System.Drawing.Image)(resources.GetObject("resource5"))), 
				null, 
				null);
			this.thiscknessScroll.StartBackColor = System.Drawing.Color.FromArgb(((System.Byte)(175)), ((System.Byte)(211)), ((System.Byte)(148)));
			this.thiscknessScroll.Step = 10;
			this.thiscknessScroll.TabIndex = 25;
			this.thiscknessScroll.PositionChanged += new Bradanor.SA.Gui.SkinScrollBar.PositionChangedHandler(this.combWidthScroll_PositionChanged);
			this.thiscknessScroll.PositionChanging += new Bradanor.SA.Gui.SkinScrollBar.PositionChangingHandler(this.combWidthScroll_PositionChanging);
			// 
			// pictureBox
			// 
			this.pictureBox.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.pictureBox.BackColor = System.Drawing.Color.Transparent;
			this.pictureBox.Location = new System.Drawing.Point(112, 24);
			this.pictureBox.Name = "pictureBox";
			this.pictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.pictureBox.TabIndex = 26;
			this.pictureBox.TabStop = false;
			// 
			// sizeLabel
			// 
			this.sizeLabel.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left) 
				| AnchorStyles.Right;
			this.sizeLabel.BackColor = System.Drawing.Color.Transparent;
			this.sizeLabel.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.sizeLabel.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(98)), ((System.Byte)(139)), ((System.Byte)(48)));
			this.sizeLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.sizeLabel.Location = new System.Drawing.Point(8, 120);
			this.sizeLabel.Name = "sizeLabel";
			this.sizeLabel.Size = new System.Drawing.Size(200, 16);
			this.sizeLabel.TabIndex = 38;
			this.sizeLabel.Text = "Size";
			this.sizeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// thicknessLabel
			// 
			this.thicknessLabel.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left) 
				| AnchorStyles.Right;
			this.thicknessLabel.BackColor = System.Drawing.Color.Transparent;
			this.thicknessLabel.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.thicknessLabel.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(98)), ((System.Byte)(139)), ((System.Byte)(48)));
			this.thicknessLabel.Location = new System.Drawing.Point(16, 153);
			this.thicknessLabel.Name = "thicknessLabel";
			this.thicknessLabel.Size = new System.Drawing.Size(184, 16);
			this.thicknessLabel.TabIndex = 0;
			this.thicknessLabel.Text = "Thickness";
			this.thicknessLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// CombSlider
			// 
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(229)), ((System.Byte)(178)));
			this.Controls.Add(this.thicknessLabel);
			this.Controls.Add(this.sizeLabel);
			this.Controls.Add(this.pictureBox);
			this.Controls.Add(this.thiscknessScroll);
			this.Controls.Add(this.combWidthScroll);
			this.EndColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(229)), ((System.Byte)(178)));
			this.Name = "CombSlider";
			this.Size = new System.Drawing.Size(216, 192);
			this.StartColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(229)), ((System.Byte)(178)));
			this.Load += new System.EventHandler(this.CombSlider_Load);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.CombSlider_Paint);
			((System.ComponentModel.ISupportInitialize)(this.sizeLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.thicknessLabel)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void CombSlider_Paint(object sender, PaintEventArgs e)
		{
		}

		private void combWidthScroll_PositionChanged(object sender, SkinScrollBar.PosChangedEventArgs args)
		{
			// Listeners hear about the change only once the position has settled, not on every
			// drag step.
			base.OnTuningChanged(new EventArgs());
		}

		private void combWidthScroll_PositionChanging(object sender, SkinScrollBar.PosChangedEventArgs args)
		{
			// The preview is rebuilt while the thumb is dragged, and either slider triggers it
			// because both share these handlers.
			pictureBox.Image = CombMask;
		}

		private void CombSlider_Load(object sender, EventArgs e)
		{
		}

		public int Length
		{
			get
			{
				// Positions of zero or below are reported as 1, so the mask bitmap never gets a
				// zero width.
				if (combWidthScroll.Position > 0)
					return combWidthScroll.Position;
				return 1;
			}
			set
			{
				// The setter stores the value without clamping, so assigning 0 stores 0 while the
				// getter still reports 1.
				if (combWidthScroll.Position != value)
					combWidthScroll.Position = value;
			}
		}

		public int Thickness
		{
			get
			{
				// The slider position is stored at ten times the thickness; integer division drops
				// the remainder, e.g. position 45 gives 4.
				return thiscknessScroll.Position / 10;
			}
			set
			{
				// No range check is made here: Thickness = 4 stores position 40, which reads back
				// as 4.
				thiscknessScroll.Position = value * 10;
			}
		}

		protected Image CombMask
		{
			get
			{
				// A new path, region and bitmap are built on every read, and the teeth span the
				// whole preview box width whatever Length is.
				GraphicsPath teethPath = new GraphicsPath();
				RectangleF oneRect = new RectangleF(0, 0, 3, pictureBox.Height);
				for (int x = 0; x < pictureBox.Width; x++)
				{
					// Teeth are 3 pixels wide and start every Thickness + 4 pixels, e.g. Thickness
					// 4 puts teeth at x = 0, 8, 16.
					if (x % (Thickness + oneRect.Width + 1) == 0)
						teethPath.AddRectangle(new RectangleF(x, 0, oneRect.Width, oneRect.Height));
				}
				GraphicsPath gp = new GraphicsPath();
				int height = 0;

				// The mask height is capped at the preview box height, so a Length larger than the
				// box gives an ellipse that is wider than it is tall.
				if (pictureBox.Height < Length)
					height = pictureBox.Height;
				else
					height = Length;

				// The ellipse bounds the teeth. With Length 70 and a 100-pixel box, height is 70,
				// so the teeth are clipped to a 70-pixel circle.
				gp.AddEllipse(0, 0, this.Length, height);
				Region region = new Region(gp);
				region.Intersect(teethPath);
				// The bitmap is Length by the capped height, so teeth beyond Length fall outside
				// it and are not drawn.
				Image img = new Bitmap(this.Length, height);
				Graphics graphics = Graphics.FromImage(img);
				// A new Bitmap(width, height) starts fully transparent, so only the clipped teeth
				// become opaque white.
				graphics.FillRegion(Brushes.White, region);

				gp = null;
				region = null;
				teethPath = null;
				return img;
			}
		}


		#region ILocalizable Members

		public void Localize(Localizer localizer)
		{
			try
			{
				// A null localizer leaves the current skins, tooltips and texts unchanged.
				if (localizer == null)
					return;

				SkinScrollBar.ScrollbarSkinGroups skinGroup = new SkinScrollBar.ScrollbarSkinGroups();

				skinGroup.LeftNormalSkin = localizer.GetImage(IO.XmlNodes.scrollBarLeft, IO.XmlAttributes.normalSkin);
				skinGroup.LeftActiveSkin = localizer.GetImage(IO.XmlNodes.scrollBarLeft, IO.XmlAttributes.activeSkin);
				skinGroup.LeftPressedSkin = localizer.GetImage(IO.XmlNodes.scrollBarLeft, IO.XmlAttributes.pressedSkin);

				skinGroup.RightNormalSkin = localizer.GetImage(IO.XmlNodes.scrollBarRight, IO.XmlAttributes.normalSkin);
				skinGroup.RightActiveSkin = localizer.GetImage(IO.XmlNodes.scrollBarRight, IO.XmlAttributes.activeSkin);
				skinGroup.RightPressedSkin = localizer.GetImage(IO.XmlNodes.scrollBarRight, IO.XmlAttributes.pressedSkin);

				skinGroup.ThumbNormalSkin = localizer.GetImage(IO.XmlNodes.scrollBarThumb, IO.XmlAttributes.normalSkin);
				skinGroup.ThumbActiveSkin = localizer.GetImage(IO.XmlNodes.scrollBarThumb, IO.XmlAttributes.activeSkin);
				skinGroup.ThumbPressedSkin = localizer.GetImage(IO.XmlNodes.scrollBarThumb, IO.XmlAttributes.pressedSkin);
			
				// Both sliders get the same skin group object.
				thiscknessScroll.SkinGroup = combWidthScroll.SkinGroup = skinGroup;

				// The thickness slider and its label share the mask-thickness key, and the size
				// slider and its label share the mask-comb key, which are used for both the
				// tooltip hint and the label string.
				toolTip.SetToolTip( thiscknessScroll, localizer.GetHint(IO.XmlNodes.hint_maskThickness));
				toolTip.SetToolTip(combWidthScroll, localizer.GetHint(IO.XmlNodes.hint_maskComb));
				this.thicknessLabel.Text = localizer.GetString(IO.XmlNodes.hint_maskThickness);
				this.sizeLabel.Text = localizer.GetString(IO.XmlNodes.hint_maskComb);
				this.BackgroundImage = localizer.GetImage(IO.XmlNodes.mskComb, IO.XmlAttributes.background);
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		#endregion
	}
}
