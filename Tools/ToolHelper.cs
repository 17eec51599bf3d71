using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace Bradanor.SA.Tools
{
	/// <summary>
	/// Colour conversions (through Gui.ColorHelper), pixel filters and path helpers shared by the
	/// tools.
	/// </summary>
	public sealed class ToolHelper
	{
		private ToolHelper()
		{
		}

		#region HSL

		public static Color RGBtoHSL(Color c)
		{
			return RGBtoHSL(c.R, c.G, c.B);
		}

		public static Color RGBtoHSL(byte r, byte g, byte b)
		{
			return Bradanor.SA.Gui.ColorHelper.RGBtoHSL(Color.FromArgb(r, g, b));
		}

		public static Color HSLtoRGB(byte h, byte s, byte l)
		{
			return Bradanor.SA.Gui.ColorHelper.HSLtoRGB(h, s, l);
		}

		#endregion

		#region Filters

		/// <summary>
		/// Convolves the pixel (x, y) of a locked 32bpp ARGB bitmap in place, all four channels.
		/// </summary>
		public static unsafe void FilterA(BitmapData d, int x, int y, int[] kernel, int size, int divisor, int offset)
		{
			if (x < 0 || y < 0 || x >= d.Width || y >= d.Height || divisor == 0)
				return;
			*((uint*)((byte*)d.Scan0 + y * d.Stride) + x) = Convolve(d, x, y, kernel, size, divisor, offset);
		}

		/// <summary>
		/// The pixel (x, y) of a locked 32bpp ARGB bitmap convolved, all four channels. Neighbours
		/// outside the image are taken from the nearest edge pixel.
		/// </summary>
		internal static unsafe uint Convolve(BitmapData d, int x, int y, int[] kernel, int size, int divisor, int offset)
		{
			int half = size / 2;
			int a = 0, r = 0, g = 0, b = 0;
			for (int ky = 0; ky < size; ky++)
			{
				int yy = Math.Max(0, Math.Min(d.Height - 1, y + ky - half));
				uint* row = (uint*)((byte*)d.Scan0 + yy * d.Stride);
				for (int kx = 0; kx < size; kx++)
				{
					int k = kernel[ky * size + kx];
					if (k == 0)
						continue;
					uint p = row[Math.Max(0, Math.Min(d.Width - 1, x + kx - half))];
					a += k * (int)(p >> 24);
					r += k * (int)((p >> 16) & 0xff);
					g += k * (int)((p >> 8) & 0xff);
					b += k * (int)(p & 0xff);
				}
			}
			return (Clamp(a / divisor + offset) << 24) | (Clamp(r / divisor + offset) << 16) |
				(Clamp(g / divisor + offset) << 8) | Clamp(b / divisor + offset);
		}

		/// <summary>
		/// FilterA on (x, y), only where the mask pixel at (x - x0, y - y0) is set.
		/// </summary>
		public static unsafe void FilterM(BitmapData d, int x0, int y0, int x, int y, int[] kernel, int size, int divisor, int offset, BitmapData mask)
		{
			int mx = x - x0, my = y - y0;
			if (x < 0 || y < 0 || x >= d.Width || y >= d.Height || mx < 0 || my < 0 || mx >= mask.Width || my >= mask.Height)
				return;
			uint m = *((uint*)((byte*)mask.Scan0 + my * mask.Stride) + mx);
			if ((m >> 24) != 0)
				FilterA(d, x, y, kernel, size, divisor, offset);
		}

		private static uint Clamp(int v)
		{
			return (uint)(v < 0 ? 0 : (v > 255 ? 255 : v));
		}

		#endregion

		#region Masks and paths

		/// <summary>
		/// Fills bmp with a radial gradient: inner up to solid x radius, blending to outer at the
		/// rim and beyond. The region is the disc.
		/// </summary>
		public static void CreateImageMask(Bitmap bmp, Color inner, Color outer, int size, float solid, out Region region)
		{
			float r = size / 2f;
			float core = r * solid;
			for (int y = 0; y < bmp.Height; y++)
			{
				for (int x = 0; x < bmp.Width; x++)
				{
					float dx = x + 0.5f - r, dy = y + 0.5f - r;
					float dist = (float)Math.Sqrt(dx * dx + dy * dy);
					float t = (dist <= core) ? 0 : ((r - core <= 0) ? 1 : Math.Min(1, (dist - core) / (r - core)));
					bmp.SetPixel(x, y, Color.FromArgb(
						(int)(inner.A + (outer.A - inner.A) * t), (int)(inner.R + (outer.R - inner.R) * t),
						(int)(inner.G + (outer.G - inner.G) * t), (int)(inner.B + (outer.B - inner.B) * t)));
				}
			}
			GraphicsPath path = new GraphicsPath();
			path.AddEllipse(0, 0, size, size);
			region = new Region(path);
			path.Dispose();
		}

		/// <summary>
		/// Renders the path rotated by angle (degrees) about its centre into a bitmap of the
		/// rotated bounds; the path's inside is opaque, the rest transparent.
		/// </summary>
		public static Bitmap GetRotateMask(GraphicsPath path, double angle)
		{
			GraphicsPath p = RotatePath((GraphicsPath)path.Clone(), angle);
			RectangleF rc = p.GetBounds();
			Bitmap bmp = new Bitmap((int)Math.Ceiling(rc.Width) + 1, (int)Math.Ceiling(rc.Height) + 1, PixelFormat.Format32bppArgb);
			using (Graphics g = Graphics.FromImage(bmp))
			{
				g.TranslateTransform(-rc.X, -rc.Y);
				g.FillPath(Brushes.Black, p);
			}
			p.Dispose();
			return bmp;
		}

		/// <summary>
		/// Rotates the path in place by angle (degrees) about the centre of its bounds.
		/// </summary>
		public static GraphicsPath RotatePath(GraphicsPath p, double angle)
		{
			RectangleF rc = p.GetBounds();
			using (Matrix m = new Matrix())
			{
				m.RotateAt((float)angle, new PointF(rc.X + rc.Width / 2, rc.Y + rc.Height / 2));
				p.Transform(m);
			}
			return p;
		}

		/// <summary>
		/// Returns a path to be read as point pairs (segments): the pairs of cur, then a link from
		/// each point of prev to the matching point of cur, when both hold the same points and the
		/// link is no longer than the move of the centre plus width.
		/// </summary>
		public static GraphicsPath JoinPaths(GraphicsPath cur, GraphicsPath prev, int width)
		{
			PointF[] pc = cur.PointCount > 0 ? cur.PathPoints : new PointF[0];
			System.Collections.ArrayList pts = new System.Collections.ArrayList(pc);
			if (pts.Count % 2 != 0)
				pts.RemoveAt(pts.Count - 1);
			if (prev != null && prev.PointCount == pc.Length && pc.Length > 0)
			{
				PointF[] pp = prev.PathPoints;
				RectangleF rc = cur.GetBounds(), rp = prev.GetBounds();
				double move = Distance(new PointF(rc.X + rc.Width / 2, rc.Y + rc.Height / 2),
					new PointF(rp.X + rp.Width / 2, rp.Y + rp.Height / 2));
				for (int i = 0; i < pc.Length; i++)
				{
					if (Distance(pp[i], pc[i]) <= move + width)
					{
						pts.Add(pp[i]);
						pts.Add(pc[i]);
					}
				}
			}
			if (pts.Count == 0)
				return new GraphicsPath();
			byte[] types = new byte[pts.Count];
			for (int i = 1; i < types.Length; i++)
				types[i] = (byte)PathPointType.Line;
			return new GraphicsPath((PointF[])pts.ToArray(typeof(PointF)), types);
		}

		private static double Distance(PointF a, PointF b)
		{
			return Math.Sqrt((a.X - b.X) * (a.X - b.X) + (a.Y - b.Y) * (a.Y - b.Y));
		}

		#endregion

		#region GIF

		/// <summary>
		/// Saves the image as an 8-bit GIF; pixels with alpha below 128 map to a transparent
		/// palette entry (index 255), the rest to a 6x6x6 colour cube.
		/// </summary>
		public static unsafe void SaveGifWithTransparentSupport(Image img, string file)
		{
			Bitmap src = new Bitmap(img);
			Bitmap gif = new Bitmap(src.Width, src.Height, PixelFormat.Format8bppIndexed);
			ColorPalette pal = gif.Palette;
			Color[] entries = pal.Entries;
			for (int i = 0; i < entries.Length; i++)
				entries[i] = (i < 216) ? Color.FromArgb(i / 36 * 51, i / 6 % 6 * 51, i % 6 * 51) : Color.FromArgb(0, 0, 0, 0);
			gif.Palette = pal;

			BitmapData sd = src.LockBits(new Rectangle(0, 0, src.Width, src.Height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
			BitmapData gd = gif.LockBits(new Rectangle(0, 0, gif.Width, gif.Height), ImageLockMode.WriteOnly, PixelFormat.Format8bppIndexed);
			for (int y = 0; y < src.Height; y++)
			{
				uint* s = (uint*)((byte*)sd.Scan0 + y * sd.Stride);
				byte* g = (byte*)gd.Scan0 + y * gd.Stride;
				for (int x = 0; x < src.Width; x++)
				{
					uint p = s[x];
					g[x] = ((p >> 24) < 128) ? (byte)255 :
						(byte)(((p >> 16 & 0xff) + 25) / 51 * 36 + ((p >> 8 & 0xff) + 25) / 51 * 6 + ((p & 0xff) + 25) / 51);
				}
			}
			src.UnlockBits(sd);
			gif.UnlockBits(gd);
			System.IO.MemoryStream ms = new System.IO.MemoryStream();
			gif.Save(ms, ImageFormat.Gif);
			gif.Dispose();
			src.Dispose();
			System.IO.File.WriteAllBytes(file, MarkTransparentIndex(ms.ToArray(), 255));
		}

		/// <summary>
		/// Adds a graphic control extension naming the transparent index before the first image,
		/// unless the encoder wrote one (libgdiplus writes none).
		/// </summary>
		private static byte[] MarkTransparentIndex(byte[] gif, byte index)
		{
			int pos = 13;
			if ((gif[10] & 0x80) != 0)
				pos += 3 << ((gif[10] & 7) + 1);
			while (pos < gif.Length && gif[pos] == 0x21)
			{
				if (gif[pos + 1] == 0xF9)
					return gif;
				pos += 2;
				while (pos < gif.Length && gif[pos] != 0)
					pos += gif[pos] + 1;
				pos++;
			}
			if (pos >= gif.Length || gif[pos] != 0x2C)
				return gif;
			byte[] gce = new byte[] { 0x21, 0xF9, 4, 1, 0, 0, index, 0 };
			byte[] res = new byte[gif.Length + gce.Length];
			Array.Copy(gif, res, pos);
			Array.Copy(gce, 0, res, pos, gce.Length);
			Array.Copy(gif, pos, res, pos + gce.Length, gif.Length - pos);
			// Extensions need the 89a header.
			res[4] = (byte)'9';
			return res;
		}

		#endregion
	}
}
