/*
 * Hosts two skinned scroll bars, one for pen size and one for intensity, and previews the pen as
 * two nested circles in a picture box. While a thumb is being dragged, only the preview is
 * repainted; once a position is settled, OnTuningChanged is called so listeners can read PenWidth
 * and Intensivity. Localize replaces the bars' skins, tooltips, label texts and background with
 * images and strings from a Localizer.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using Bradanor.SA.IO;
using Bradanor.SA.Gui;

namespace Bradanor.SA.Tools
{
	public partial class PenSlider : Slider, ILocalizable
	{
	#region Properties

		public int PenWidth
		{
			get
			{
				return circleScroll.Position;
			}
			set
			{
				circleScroll.Position = value;
			}
		}

		public int Intensivity
		{
			get
			{
				return intensivityScrollBar.Position;
			}
			set
			{
				intensivityScrollBar.Position = value;
			}
		}

	#endregion

		public void Localize(Localizer localizer)
		{
			try
			{
				// A null localizer leaves the designer's skins and texts in place.
				if (localizer == null) return;

				SkinScrollBar.ScrollbarSkinGroups scrollGroup = new SkinScrollBar.ScrollbarSkinGroups();
				scrollGroup.LeftNormalSkin = localizer.GetImage(XmlNodes.LargeTrackbar, XmlAttributes.NormalSkin);
				scrollGroup.LeftActiveSkin = localizer.GetImage(XmlNodes.LargeTrackbar, XmlAttributes.ActiveSkin);
				scrollGroup.LeftPressedSkin = localizer.GetImage(XmlNodes.LargeTrackbar, XmlAttributes.PressedSkin);
				scrollGroup.RightNormalSkin = localizer.GetImage(XmlNodes.RightButton, XmlAttributes.NormalSkin);
				scrollGroup.RightActiveSkin = localizer.GetImage(XmlNodes.RightButton, XmlAttributes.ActiveSkin);
				scrollGroup.RightPressedSkin = localizer.GetImage(XmlNodes.RightButton, XmlAttributes.PressedSkin);
				scrollGroup.ThumbNormalSkin = localizer.GetImage(XmlNodes.Thumb, XmlAttributes.NormalSkin);
				scrollGroup.ThumbActiveSkin = localizer.GetImage(XmlNodes.Thumb, XmlAttributes.ActiveSkin);
				scrollGroup.ThumbPressedSkin = localizer.GetImage(XmlNodes.Thumb, XmlAttributes.PressedSkin);

				// Both bars receive the same skin group instance, so they always look alike.
				circleScroll.SkinGroup = intensivityScrollBar.SkinGroup = scrollGroup;

				toolTip.SetToolTip(circleScroll, localizer.GetHint(XmlNodes.SizeScrollBar));
				toolTip.SetToolTip(intensivityScrollBar, localizer.GetHint(XmlNodes.IntensityScrollBar));

				sizeLabel.Text = localizer.GetString(XmlNodes.SizeScrollBar);
				intensityLabel.Text = localizer.GetString(XmlNodes.IntensityScrollBar);

				this.BackgroundImage = localizer.GetImage(XmlNodes.PennelWindow, XmlAttributes.BackGroundSkin);

				colorMat.NormalSkin =  localizer.GetImage(XmlNodes.PennelMarkerButton);
			}
			catch(Exception e)
			{
				throw e;
			}
		}

	#region Handlers

		/// <summary>
		/// Changing events fire during a drag, so they only refresh the preview and do not notify
		/// listeners.
		/// </summary>
		private void circleScroll_PositionChanging(object sender, SkinScrollBar.PosChangedEventArgs args)
		{
			pictureBox.Invalidate();
		}

		private void intensivityScrollBar_PositionChanging(object sender, SkinScrollBar.PosChangedEventArgs args)
		{
			pictureBox.Invalidate();
		}

		/// <summary>
		/// Changed events mark a settled value, which is the point at which listeners are told
		/// through OnTuningChanged.
		/// </summary>
		private void intensivityScrollBar_PositionChanged(object sender, SkinScrollBar.PosChangedEventArgs args)
		{
			this.OnTuningChanged(new EventArgs());
		}

		private void circleScroll_PositionChanged(object sender, SkinScrollBar.PosChangedEventArgs args)
		{
			this.OnTuningChanged(new EventArgs());
		}

		/// <summary>
		/// The outer diameter is the share of the box width given by PenWidth/Maximum; with width
		/// 33, Maximum 66 and PenWidth 33, 16.5 rounds to 16, and left = (33-16)&gt;&gt;1 = 8.
		/// </summary>
		private void pictureBox_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			//Draw pen size indicator
			int penWidth = Convert.ToInt32( (float)pictureBox.Width * (float)PenWidth / circleScroll.Maximum);
			// A zero diameter falls back to 2 so that a dot still shows.
			if (penWidth == 0) penWidth = 2;

			int left = (pictureBox.Width - penWidth) >> 1;
			int top = (pictureBox.Height - penWidth) >> 1;

		// Draw standard shadow
			GraphicsPath shadow = new GraphicsPath();
			shadow.AddEllipse(left, top, penWidth, penWidth);

			PathGradientBrush pgBrush = new PathGradientBrush(shadow);
			pgBrush.CenterColor = Color.White;
			pgBrush.SurroundColors = new Color[]{Color.FromArgb(0, Color.White)};

			// The path gradient fades from white at the centre to transparent at the edge, giving
			// a soft halo.
			e.Graphics.FillEllipse(pgBrush, left, top, penWidth, penWidth);
		
		// Draw pen intensity indicator
			int penIntensity = Convert.ToInt32((float)pictureBox.Width * (float)PenWidth / circleScroll.Maximum * Intensivity / intensivityScrollBar.Maximum);
			// The inner diameter is the outer one scaled by Intensivity/Maximum, with a floor of 1
			// pixel.
			if (penIntensity == 0) penIntensity = 1;

			left = (pictureBox.Width - penIntensity) >> 1;
			top = (pictureBox.Height - penIntensity) >> 1;

			e.Graphics.FillEllipse(Brushes.White, left,top, penIntensity, penIntensity);
		}

	#endregion
	}
}
