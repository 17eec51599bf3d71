using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace Bradanor.SA.Core
{
	/// <summary>
	/// Drawing helpers: thumbnails, colour matrices, shadows and halo text.
	/// </summary>
	public class DrawHelper
	{
		/// <summary>
		/// Returns a new 32bpp ARGB image that fits the size, keeping the aspect ratio; null for no
		/// image (previews are cleared that way).
		/// </summary>
		public static Image GetResampleThumb(Image img, Size size)
		{
			return GetResampleThumb(img, size.Width, size.Height);
		}

		public static Image GetResampleThumb(Image img, int width, int height)
		{
			if(img == null)
				return null;

			double scale = Math.Min((double)width / img.Width, (double)height / img.Height);
			int w = Math.Max(1, (int)Math.Round(img.Width * scale));
			int h = Math.Max(1, (int)Math.Round(img.Height * scale));

			Bitmap thumb = new Bitmap(w, h, PixelFormat.Format32bppArgb);
			using(Graphics g = Graphics.FromImage(thumb))
			{
				g.InterpolationMode = InterpolationMode.HighQualityBicubic;
				g.DrawImage(img, new Rectangle(0, 0, w, h), 0, 0, img.Width, img.Height, GraphicsUnit.Pixel);
			}
			return thumb;
		}

		/// <summary>
		/// Returns m followed by t (colours are row vectors: out = in * m * t).
		/// </summary>
		private static ColorMatrix Multiply(ColorMatrix m, float[][] t)
		{
			float[][] r = new float[5][];
			for(int i = 0; i < 5; i++)
			{
				r[i] = new float[5];
				for(int j = 0; j < 5; j++)
				{
					for(int k = 0; k < 5; k++)
					{
						r[i][j] += m[i, k] * t[k][j];
					}
				}
			}
			return new ColorMatrix(r);
		}

		private static float[][] Identity()
		{
			float[][] t = new float[5][];
			for(int i = 0; i < 5; i++)
			{
				t[i] = new float[5];
				t[i][i] = 1;
			}
			return t;
		}

		/// <summary>
		/// Multiplies alpha by a and adds r, g and b (0..1 units) to the channels.
		/// </summary>
		public static ColorMatrix OffsetARGB(ColorMatrix m, float a, float r, float g, float b)
		{
			float[][] t = Identity();
			t[3][3] = a;
			t[4][0] = r;
			t[4][1] = g;
			t[4][2] = b;
			return Multiply(m, t);
		}

		public static ColorMatrix SetBrightness(ColorMatrix m, float brightness)
		{
			return OffsetARGB(m, 1, brightness, brightness, brightness);
		}

		/// <summary>
		/// Scales the colour channels around the middle grey; 1 leaves them unchanged.
		/// </summary>
		public static ColorMatrix SetContrast(ColorMatrix m, float contrast)
		{
			float[][] t = Identity();
			float offset = 0.5f * (1 - contrast);
			for(int i = 0; i < 3; i++)
			{
				t[i][i] = contrast;
				t[4][i] = offset;
			}
			return Multiply(m, t);
		}

		/// <summary>
		/// Saturation: 0 gives grey, 1 leaves the colours unchanged.
		/// </summary>
		public static ColorMatrix Saturate(ColorMatrix m, float saturation)
		{
			float[] lum = { 0.3086f, 0.6094f, 0.0820f };
			float[][] t = Identity();
			for(int i = 0; i < 3; i++)
			{
				for(int j = 0; j < 3; j++)
				{
					t[i][j] = (1 - saturation) * lum[i] + (i == j ? saturation : 0);
				}
			}
			return Multiply(m, t);
		}

		/// <summary>
		/// Rotates the hue by the angle in degrees, turning the colours round the grey axis.
		/// </summary>
		public static ColorMatrix SimpleHueRotate(ColorMatrix m, float degrees)
		{
			double rad = degrees * Math.PI / 180.0;
			float c = (float)Math.Cos(rad);
			float s = (float)(Math.Sin(rad) / Math.Sqrt(3));
			float d = (1 - c) / 3;
			float[][] t = Identity();
			t[0][0] = t[1][1] = t[2][2] = c + d;
			t[0][1] = t[1][2] = t[2][0] = d + s;
			t[0][2] = t[1][0] = t[2][1] = d - s;
			return Multiply(m, t);
		}

		/// <summary>
		/// Returns the innermost visible control under a screen point, or null.
		/// </summary>
		public static Control ControlFromPoint(Point screenPoint)
		{
			Control found = null;
			foreach(Form form in Application.OpenForms)
			{
				if(form.Visible && form.Bounds.Contains(screenPoint))
				{
					found = form;
				}
			}
			while(found != null)
			{
				Control child = found.GetChildAtPoint(found.PointToClient(screenPoint));
				if(child == null || !child.Visible)
					break;
				found = child;
			}
			return found;
		}

		/// <summary>
		/// Fills the rectangle with a shadow that fades from dark to clear, downwards when vertical
		/// and to the right otherwise.
		/// </summary>
		public static void DrawShadow(Graphics g, Rectangle rect, bool vertical)
		{
			if(rect.Width <= 0 || rect.Height <= 0)
				return;

			using(LinearGradientBrush brush = new LinearGradientBrush(rect,
					  Color.FromArgb(90, Color.Black), Color.FromArgb(0, Color.Black),
					  vertical ? LinearGradientMode.Vertical : LinearGradientMode.Horizontal))
			{
				g.FillRectangle(brush, rect);
			}
		}

		public static Point POINTToPoint(POINT pt)
		{
			return new Point(pt.x, pt.y);
		}

		/// <summary>
		/// Draws the text in the colour over a soft white halo one pixel wide.
		/// </summary>
		public static void DrawHaloText(Graphics g, string text, Font font, Color color, Rectangle rect, StringFormat format)
		{
			using(SolidBrush halo = new SolidBrush(Color.FromArgb(128, Color.White)))
			{
				for(int dx = -1; dx <= 1; dx++)
				{
					for(int dy = -1; dy <= 1; dy++)
					{
						if(dx != 0 || dy != 0)
						{
							Rectangle r = rect;
							r.Offset(dx, dy);
							g.DrawString(text, font, halo, r, format);
						}
					}
				}
			}
			using(SolidBrush brush = new SolidBrush(color))
			{
				g.DrawString(text, font, brush, rect, format);
			}
		}
	}
}
