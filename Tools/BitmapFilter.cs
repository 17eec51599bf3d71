using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace Bradanor.SA.Tools
{
	/// <summary>
	/// Filters that change a bitmap in place (as 32bpp ARGB). They return false on failure.
	/// </summary>
	public sealed class BitmapFilter
	{
		private static Random m_random = new Random();

		private BitmapFilter()
		{
		}

		/// <summary>
		/// 3x3 blur [1 2 1; 2 w 2; 1 2 1] / (w + 12); alpha is kept.
		/// </summary>
		public static bool GaussianBlur(Bitmap b, int weight)
		{
			ConvMatrix m = new ConvMatrix();
			m.SetAll(1);
			m.Pixel = weight;
			m.TopMid = m.MidLeft = m.MidRight = m.BottomMid = 2;
			m.Factor = weight + 12;
			return Conv3x3(b, m);
		}

		/// <summary>
		/// 3x3 sharpen [0 -2 0; -2 w -2; 0 -2 0] / (w - 8); alpha is kept.
		/// </summary>
		public static bool Sharpen(Bitmap b, int weight)
		{
			ConvMatrix m = new ConvMatrix();
			m.SetAll(0);
			m.Pixel = weight;
			m.TopMid = m.MidLeft = m.MidRight = m.BottomMid = -2;
			m.Factor = weight - 8;
			return Conv3x3(b, m);
		}

		/// <summary>
		/// Moves each pixel from a random neighbour within +-degree/2.
		/// </summary>
		public static unsafe bool RandomJitter(Bitmap b, short degree)
		{
			try
			{
				int half = degree / 2;
				BitmapData d = b.LockBits(new Rectangle(0, 0, b.Width, b.Height), ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
				uint[] src = Copy(d);
				for (int y = 0; y < d.Height; y++)
				{
					uint* row = (uint*)((byte*)d.Scan0 + y * d.Stride);
					for (int x = 0; x < d.Width; x++)
					{
						int xs = x + m_random.Next(-half, half + 1);
						int ys = y + m_random.Next(-half, half + 1);
						if (xs >= 0 && ys >= 0 && xs < d.Width && ys < d.Height)
							row[x] = src[ys * d.Width + xs];
					}
				}
				b.UnlockBits(d);
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Convolves R, G and B with the matrix (edges clamped), keeping alpha.
		/// </summary>
		public static unsafe bool Conv3x3(Bitmap b, ConvMatrix m)
		{
			if (m.Factor == 0)
				return false;
			try
			{
				int[] k = new int[] { m.TopLeft, m.TopMid, m.TopRight, m.MidLeft, m.Pixel, m.MidRight, m.BottomLeft, m.BottomMid, m.BottomRight };
				Rectangle rc = new Rectangle(0, 0, b.Width, b.Height);
				Bitmap src = b.Clone(rc, PixelFormat.Format32bppArgb);
				BitmapData s = src.LockBits(rc, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
				BitmapData d = b.LockBits(rc, ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
				for (int y = 0; y < d.Height; y++)
				{
					uint* row = (uint*)((byte*)d.Scan0 + y * d.Stride);
					for (int x = 0; x < d.Width; x++)
						row[x] = (row[x] & 0xff000000) | (ToolHelper.Convolve(s, x, y, k, 3, m.Factor, m.Offset) & 0xffffff);
				}
				b.UnlockBits(d);
				src.UnlockBits(s);
				src.Dispose();
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		private static unsafe uint[] Copy(BitmapData d)
		{
			uint[] a = new uint[d.Width * d.Height];
			for (int y = 0; y < d.Height; y++)
			{
				uint* row = (uint*)((byte*)d.Scan0 + y * d.Stride);
				for (int x = 0; x < d.Width; x++)
					a[y * d.Width + x] = row[x];
			}
			return a;
		}
	}
}
