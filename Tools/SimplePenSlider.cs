/*
 * A Slider panel that picks a pen width with a skinned scroll bar and previews it as a white
 * circle in a 48x48 picture box. While the scroll position is changing, only the preview repaints.
 * Once the position has changed, the slider raises its tuning-changed event so listeners read
 * PenWidth. Localize swaps the scroll bar skins, label text, tooltip and background for localized
 * ones.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;

using Bradanor.SA.IO;
using Bradanor.SA.Gui;

namespace Bradanor.SA.Tools
{
	public class SimplePenSlider : Slider, ILocalizable
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private SkinScrollBar penWidthScroll;
		private SkinLabel sizeLabel;
		private PictureBox pictureBox;
	
		private SkinButton colorMat;

		public SimplePenSlider()
		{
			InitializeComponent();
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SimplePenSlider));
			this.penWidthScroll = new SkinScrollBar();
			this.sizeLabel = new SkinLabel();
			this.pictureBox = new PictureBox();
			this.colorMat = new SkinButton();
			((System.ComponentModel.ISupportInitialize)(this.sizeLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.colorMat)).BeginInit();
			this.SuspendLayout();
			//
			// penWidthScroll
			//
			this.penWidthScroll.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.penWidthScroll.EndBackColor = System.Drawing.Color.White;
			this.penWidthScroll.Location = new System.Drawing.Point(4, 152);
			this.penWidthScroll.Name = "penWidthScroll";
			this.penWidthScroll.Position = 50;
			this.penWidthScroll.Size = new System.Drawing.Size(172, 17);
			this.penWidthScroll.SkinGroup = new Bradanor.SA.Gui.SkinScrollBar.ScrollbarSkinGroups(((System.Drawing.Image)(resources.GetObject("resource"))), null, null, ((System.Drawing.Image)(resources.GetObject("resource1"))), null, null, ((System.Drawing.Image)(resources.GetObject("resource2"))), null, null);
			this.penWidthScroll.StartBackColor = System.Drawing.Color.FromArgb(((System.Byte)(175)), ((System.Byte)(211)), ((System.Byte)(148)));
			this.penWidthScroll.TabIndex = 23;
			this.penWidthScroll.PositionChanged += new Bradanor.SA.Gui.SkinScrollBar.PositionChangedHandler(this.penWidthScroll_PositionChanged);
			this.penWidthScroll.PositionChanging += new Bradanor.SA.Gui.SkinScrollBar.PositionChangingHandler(this.penWidthScrollBar_PositionChanging);
			//
			// sizeLabel
			//
			this.sizeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.sizeLabel.BackColor = System.Drawing.Color.Transparent;
			this.sizeLabel.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.sizeLabel.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(98)), ((System.Byte)(139)), ((System.Byte)(48)));
			this.sizeLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.sizeLabel.Location = new System.Drawing.Point(8, 136);
			this.sizeLabel.Name = "sizeLabel";
			this.sizeLabel.Size = new System.Drawing.Size(168, 16);
			this.sizeLabel.TabIndex = 41;
			this.sizeLabel.Text = "Size";
			this.sizeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			//
			// pictureBox
			//
			this.pictureBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.pictureBox.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(229)), ((System.Byte)(178)));
			this.pictureBox.Location = new System.Drawing.Point(121, 17);
			this.pictureBox.Name = "pictureBox";
			this.pictureBox.Size = new System.Drawing.Size(48, 48);
			this.pictureBox.TabIndex = 42;
			this.pictureBox.TabStop = false;
			this.pictureBox.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBox_Paint);
			//
			// colorMat
			//
			this.colorMat.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.colorMat.ForeColor = System.Drawing.Color.Transparent;
			this.colorMat.Location = new System.Drawing.Point(112, 8);
			this.colorMat.LockResize = false;
			this.colorMat.Name = "colorMat";
			this.colorMat.NormalSkin = ((System.Drawing.Image)(resources.GetObject("colorMat.NormalSkin")));
			this.colorMat.ShowShadow = false;
			this.colorMat.Size = new System.Drawing.Size(64, 64);
			this.colorMat.TabIndex = 47;
			this.colorMat.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			//
			// SimplePenSlider
			//
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(229)), ((System.Byte)(178)));
			this.Controls.Add(this.pictureBox);
			this.Controls.Add(this.colorMat);
			this.Controls.Add(this.sizeLabel);
			this.Controls.Add(this.penWidthScroll);
			this.EndColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(229)), ((System.Byte)(178)));
			this.Name = "SimplePenSlider";
			this.Size = new System.Drawing.Size(184, 184);
			this.StartColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(229)), ((System.Byte)(178)));
			((System.ComponentModel.ISupportInitialize)(this.sizeLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.colorMat)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Repaints only the preview while the position is still moving, so the circle follows the
		/// scroll bar without raising the tuning-changed event.
		/// </summary>
		private void penWidthScrollBar_PositionChanging(object sender, SkinScrollBar.PosChangedEventArgs args)
		{
			pictureBox.Invalidate( );
		}

		/// <summary>
		/// Raises tuning-changed only for a settled position, so listeners are not notified on
		/// every intermediate step.
		/// </summary>
		private void penWidthScroll_PositionChanged(object sender, Bradanor.SA.Gui.SkinScrollBar.PosChangedEventArgs args)
		{
			this.OnTuningChanged(new EventArgs( ));
		}

		/// <summary>
		/// Reads and writes the scroll position directly; the paint handler treats this value as a
		/// percentage of the preview width.
		/// </summary>
		public int PenWidth
		{
			get
			{
				return penWidthScroll.Position; 
			}
			set 
			{
				penWidthScroll.Position = value;
			}
		}

		public void Localize(Localizer localizer)
		{
			try
			{
				// A null localizer leaves the current skins and texts as they are.
				if(localizer == null)
				{
					return;
				}
				
				// Builds a new skin group from images for the left arrow, the right arrow and the
				// thumb, each in its normal, active and pressed state.
				SkinScrollBar.ScrollbarSkinGroups skinGroup = new SkinScrollBar.ScrollbarSkinGroups( );
				skinGroup.LeftNormalSkin   = localizer.GetImage(XmlNodes.ScrollBarLeft, XmlAttributes.NormalSkin);
				skinGroup.LeftActiveSkin   = localizer.GetImage(XmlNodes.ScrollBarLeft, XmlAttributes.ActiveSkin);
				skinGroup.LeftPressedSkin  = localizer.GetImage(XmlNodes.ScrollBarLeft, XmlAttributes.PressedSkin);
				skinGroup.RightNormalSkin  = localizer.GetImage(XmlNodes.ScrollBarRight, XmlAttributes.NormalSkin);
				skinGroup.RightActiveSkin  = localizer.GetImage(XmlNodes.ScrollBarRight, XmlAttributes.ActiveSkin);
				skinGroup.RightPressedSkin = localizer.GetImage(XmlNodes.ScrollBarRight, XmlAttributes.PressedSkin);
				skinGroup.ThumbNormalSkin  = localizer.GetImage(XmlNodes.ScrollBarThumb, XmlAttributes.NormalSkin);
				skinGroup.ThumbActiveSkin  = localizer.GetImage(XmlNodes.ScrollBarThumb, XmlAttributes.ActiveSkin);
				skinGroup.ThumbPressedSkin = localizer.GetImage(XmlNodes.ScrollBarThumb, XmlAttributes.PressedSkin);
				penWidthScroll.SkinGroup = skinGroup;
				toolTip.SetToolTip(penWidthScroll, localizer.GetHint(XmlNodes.PenSize));
				this.sizeLabel.Text = localizer.GetString(XmlNodes.PenSize);

				this.BackgroundImage = localizer.GetImage(XmlNodes.SimplePenSlider, XmlAttributes.PenSliderBackgroundSkin);
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

		private void pictureBox_Paint(object sender, PaintEventArgs e)
		{
			// All operands are int, so the division truncates: the default position of 50 gives 48
			// * 50 / 100 = 24.
			int penWidth = Convert.ToInt32( pictureBox.Width * this.PenWidth / 100 );
			// Halving the leftover space centers the circle: (48 - 24) >> 1 = 12.
			int X = (pictureBox.Width - penWidth ) >> 1;
			int Y = (pictureBox.Height-penWidth) >> 1;
			e.Graphics.FillEllipse(Brushes.White, X, Y, penWidth, penWidth );
		}
	}
}
