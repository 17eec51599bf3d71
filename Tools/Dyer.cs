using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace Bradanor.SA.Tools
{
	/// <summary>
	/// Summary description for Dyer.
	/// </summary>
	public class Dyer : IToolApplicator
	{
		#region Variables
		/// <summary>
		/// 
		/// </summary>
		private Color m_curColor;
		/// <summary>
		/// 
		/// </summary>
		private Bradanor.SA.Core.WorkArea m_workArea=null;
		#endregion
		#region Properties
		/// <summary>
		/// 
		/// </summary>
		public Color CurrentColor
		{
			get
			{
				return m_curColor;
			}
			set
			{
				m_curColor = value;
			}
		}
		#endregion
		#region Methods
		/// <summary>
		/// 
		/// </summary>
		public Dyer()
		{
			// The constructor hooks mouse down only when a work area exists; Update and Dispose
			// check for null for the same reason.
			CurrentColor = Color.Red;
			if (Bradanor.SA.Core.WorkArea.Instance != null)
			{
				m_workArea = Bradanor.SA.Core.WorkArea.Instance;
				m_workArea.MouseDown += new MouseEventHandler(DyerMouseDown);
				m_workArea.Cursor = new Cursor(this.GetType(), "fill.cur");
				m_workArea.LockLayers = true;
			}
		}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void DyerMouseDown(object sender, MouseEventArgs e)
		{
			if (m_workArea.HasActiveLayer)
			{
				m_workArea.ActiveLayer.SetDefaultOptions();
				Update();
			}
		}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="bmp"></param>
		/// <returns></returns>
		public unsafe Bitmap Transform(Bitmap bmp)
		{
            try
            {
                // Lock the image
                BitmapData data = bmp.LockBits(
                    new Rectangle(0, 0, bmp.Width, bmp.Height),
                    ImageLockMode.ReadWrite,
                    bmp.PixelFormat);

                Color cRealColor = Color.Empty;
                byte desiredR = 0;
                byte desiredG = 0;
                byte desiredB = 0;
                Color cTemp = Color.Empty;
                // get the brightness*255 to shift the brightness of shading
                byte brightness = System.Convert.ToByte(255 * CurrentColor.GetBrightness());
                // get the RGB Values of original color
                uint* pPixel = (uint*)data.Scan0;
                // get the HSL of the original color
                cRealColor = ToolHelper.RGBtoHSL(CurrentColor);

                // Every pixel is indexed as Width * row + column, which assumes a stride of
                // exactly four bytes per pixel, as in 32bpp ARGB.
                for (int index = 0; index < bmp.Width * bmp.Height; index++)
                {
                    if ((pPixel[index] >> 24) != 0)
                    {
                        desiredR = (byte)(pPixel[index] >> 16);
                        desiredG = (byte)(pPixel[index] >> 8);
                        desiredB = (byte)pPixel[index];

                        // Pixels with all three channels at 250 or above are treated as white
                        // highlights and left alone.
                        if (desiredR >= 250)
                            if (desiredG >= 250)
                                if (desiredB >= 250)
                                    continue;

                        // achrome test ;)
                        cTemp = ToolHelper.RGBtoHSL(desiredR, desiredG, desiredB);
                        // Hue and saturation come from the chosen colour while each pixel keeps
                        // its own lightness, so the shading survives the fill.
                        cTemp = ToolHelper.HSLtoRGB(cRealColor.R, cRealColor.G, cTemp.B);

                        // prevent Integer overflow
                        desiredR = (byte)System.Math.Max(0, System.Math.Min(255, cTemp.R + brightness - 128));
                        // Example: a channel of 90 with brightness 200 becomes 90 + 200 - 128 = 162.
                        desiredG = (byte)System.Math.Max(0, System.Math.Min(255, cTemp.G + brightness - 128));
                        desiredB = (byte)System.Math.Max(0, System.Math.Min(255, cTemp.B + brightness - 128));

                        pPixel[index] = (pPixel[index] & 0xff000000) | (((uint)desiredR) << 16) | ((uint)desiredG << 8) | desiredB;
                    }
                }

                bmp.UnlockBits(data);


                // The same bitmap is returned, changed in place; on any exception null is returned
                // instead, and Update then leaves the layer's original image as it was.
                return bmp;
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.Message);
            }
            return null;
		}
		/// <summary>
		/// 
		/// </summary>
		public void Update()
		{
			if (m_workArea!=null)
				if (m_workArea.HasActiveLayer)
				{
					Bitmap dyed = Transform((Bitmap)m_workArea.ActiveLayer.OriginalImage);
					if (dyed != null)
						m_workArea.ActiveLayer.OriginalImage = dyed;
				}

		}
		public void Dispose()
		{
			if (m_workArea!=null)
			{
				m_workArea.MouseDown -= new MouseEventHandler(DyerMouseDown);
				// On leaving the tool the dyed original becomes the layer's base image before
				// captured layers are reset.
				if (m_workArea.HasActiveLayer)
					m_workArea.ActiveLayer.BaseImage = m_workArea.ActiveLayer.OriginalImage;
	
				m_workArea.ResetCapturedLayers();
			}
		}
		#endregion
	}
}
