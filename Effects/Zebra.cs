/*
 * Recolors a bitmap in bands, one per palette entry, repeated CyclesCount times across the width
 * when vertical, otherwise down the height. For each pixel in a band, the first two components of
 * its RGBtoHSL result are replaced by the palette color's, the third is kept, and HSLtoRGB
 * converts back. Transform edits locked 32-bit pixel memory; Apply runs it on the chosen layers
 * after recording undo.
 */
using System.Drawing;
using System.Drawing.Imaging;
using Bradanor.SA.Core;
using Bradanor.SA.Tools;

namespace Bradanor.SA.Effects
{
	public class Zebra : IEffectApplictator
	{
		private WorkArea m_workArea;
        /// <summary>
        /// Number of cycles
        /// </summary>
		private int m_nCyclesCount; 
        /// <summary>
        /// Shades of the colors
        /// </summary>
		private Color[] m_colPalette;
		ZebraDirection m_direction;

		public Zebra(WorkArea workArea)
		{
			m_workArea = workArea;
			this.CyclesCount = 1;
			this.Palette = new Color[7];
			this.Palette[0] = Color.Red;
			this.Palette[1] = Color.Orange;
			this.Palette[2] = Color.Yellow;
			this.Palette[3] = Color.Green;
            this.Palette[4] = Color.LightBlue;
            this.Palette[5] = Color.Blue;
            this.Palette[6] = Color.Violet;
			this.ZebraDirection = ZebraDirection.Vertical;
		}

		#region IEffectApplictator Members

        /// <summary>
        /// Number of cycles
        /// </summary>
		public int CyclesCount 
		{
			get
			{
				return m_nCyclesCount;
			}
			set
			{
				// Negative values are ignored and the old count is kept; 0 is accepted and makes
				// Transform leave the bitmap unchanged.
				if (value >= 0)
					m_nCyclesCount = value;
			}
		}

        /// <summary>
        /// Shades of the colors
        /// </summary>
		public Color[] Palette
		{
			get
			{
				return m_colPalette;
			}
			set
			{
				m_colPalette = value;
			}
		}

		public ZebraDirection ZebraDirection
		{
			get
			{
				return m_direction;
			}
			set
			{
				m_direction = value;
			}
		}

		public unsafe Bitmap Transform(Bitmap bmp)
		{
			// Indexed images are first copied into a new Bitmap, which is then edited and returned
			// instead of the argument.
			if ((bmp.PixelFormat & PixelFormat.Indexed) != 0)
				bmp = new Bitmap(bmp);
			BitmapData data = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
			byte val_red = 0, val_green = 0, val_blue = 0;
			// Example: width 700, one cycle and seven colors give len_width 700 and step_w 100, so
			// entry p covers columns p*100 up to (p+1)*100; with two cycles each band is 50 wide
			// and the second cycle is shifted by 350.
			float len_width = (float)bmp.Width / (float)this.CyclesCount;
			float lenh_height = (float)bmp.Height / (float)this.CyclesCount;
			float step_w = len_width / this.Palette.Length;
			float step_h = lenh_height / this.Palette.Length;
						
			// For 32bpp data a row is Width*4 bytes, so a pixel's index in this uint view is x +
			// y*Width.
			uint* pPixel = (uint*)data.Scan0;
			int offset = 0;
			float x_inc = 0;
			float y_inc = 0;
			Color c = Color.Empty;
			for (int i = 0; i < this.CyclesCount; i++)
			{
				for (int p = 0; p < this.Palette.Length; p++)
				{
					Color hlsColor = ToolHelper.RGBtoHSL(this.Palette[p]);
					if (ZebraDirection == ZebraDirection.Vertical)
					{
						for (int y = 0; y < bmp.Height; y++)
						{
							for (int x = (int)(p * step_w); x < (int)((p + 1) * step_w); x++)
							{
								offset = (int)(x + x_inc) + y * data.Width;
								// Fully transparent pixels (alpha 0) are skipped.
								if ((pPixel[offset] >> 24) == 0)
									continue;

								// collecting the parameters of the passed color
								val_red = (byte)(pPixel[offset] >> 16);
								val_green = (byte)(pPixel[offset] >> 8);
								val_blue = (byte)(pPixel[offset] >> 0);
								// Pixels with all three channels at 240 or above stay as they are.
								if (val_red < 240 || val_green < 240 || val_blue < 240)
								{
									c = ToolHelper.RGBtoHSL(val_red, val_green, val_blue);
									c = ToolHelper.HSLtoRGB((byte)hlsColor.R, (byte)hlsColor.G, (byte)c.B);
									// The mask keeps the original alpha byte.
									pPixel[offset] = (pPixel[offset] & 0xff000000) | (uint)c.R << 16 | (uint)c.G << 8 | c.B;
								}
							}
						}
					}
					else
					{
						for (int y = (int)(p * step_h); y < (int)((p + 1) * step_h); y++)
						{
							for (int x = 0; x < bmp.Width; x++)
							{
								offset = x + (int)(y + y_inc) * bmp.Width;
								if ((pPixel[offset] >> 24) == 0)
									continue;

								// collecting the parameters of the passed color
								val_red = (byte)(pPixel[offset] >> 16);
								val_green = (byte)(pPixel[offset] >> 8);
								val_blue = (byte)(pPixel[offset] >> 0);
								if (val_red < 240 || val_green < 240 || val_blue < 240)
								{
									c = ToolHelper.RGBtoHSL(val_red, val_green, val_blue);
									c = ToolHelper.HSLtoRGB((byte)hlsColor.R, (byte)hlsColor.G, (byte)c.B);
									pPixel[offset] = (pPixel[offset] & 0xff000000) | (uint)c.R << 16 | (uint)c.G << 8 | c.B;
								}
							}
						}
					}
				}
				// Moves the next cycle's bands one cycle length further along.
				x_inc += len_width;
				y_inc += lenh_height;
			}

			bmp.UnlockBits(data);
			return bmp;
		}

		public bool Apply()
		{
			if (m_workArea != null)
			{
				bool haveSelected = (m_workArea.HasActiveLayer || m_workArea.HasCapturedLayers);

				foreach (Layer layer in m_workArea.Layers)
				{
					if ((layer.Focused || layer.Selected) || !haveSelected)
					{
						layer.AddUndo();
						Bitmap bmp = layer.OriginalImage as Bitmap;
						bmp = this.Transform(bmp);
						if (bmp != null)
						{
							layer.OriginalImage = bmp;
							layer.BaseImage = bmp.Clone() as Image;
						}
					}
				}
				m_workArea.Invalidate();
				return true;
			}
			return false;
		}

		#endregion
	}
}
