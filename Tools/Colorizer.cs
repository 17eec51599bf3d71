/*
 * Recolours the active layer's paint image with a round brush, giving pixels the hue and
 * saturation of CurrentColor. Lightness is taken from a snapshot made at mouse down, shifted by
 * the colour's own lightness. Mouse down converts the paint image to 32-bit ARGB, clones it into
 * m_backImage and stamps once. Each move then calls Update, which spaces points along the stroke
 * and passes them with the snapshot to Transform. Mouse up stores the result as the layer's
 * original image, and Dispose releases the region and snapshot and copies that image into the base
 * image.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

namespace Bradanor.SA.Tools
{
	/// <summary>
	/// Summary description for Colorizer.
	/// </summary>
	public class Colorizer : MouseTool, IToolApplicator
	{
		#region Variables
		/// <summary>
		/// 
		/// </summary>
		private int m_nRadius;
		/// <summary>
		/// 
		/// </summary>
		private Region m_circleRegion;
		/// <summary>
		/// 
		/// </summary>
		private Color m_curColor;
		/// <summary>
		/// 
		/// </summary>
		private float m_fFade;
		/// <summary>
		/// 
		/// </summary>
		private Bitmap m_backImage;
		#endregion
		#region Constructors
		/// <summary>
		/// 
		/// </summary>
		public Colorizer()
		{
			Bradanor.SA.Core.WorkArea.Instance.Cursor = new Cursor(this.GetType(), "Colorizer.cur");
			// Setting Radius builds the ellipse region Transform uses to clip each stamp.
			Radius = 32;
			Fade = 0.5f;
			CurrentColor = Color.Blue;

		}
		#endregion
		#region Properties
		/// <summary>
		/// 
		/// </summary>
		public float Fade
		{
			get
			{
				return m_fFade;
			}
			set
			{
				// Out-of-range values reset to 0.5 rather than being ignored, so 1.5 becomes 0.5.
				if (value >= 0 && value <= 1)
					m_fFade = value;
				else
					m_fFade = 0.5f;
			}
		}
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
		/// <summary>
		/// 
		/// </summary>
		public int Radius
		{
			get
			{
			   return m_nRadius;
			}
			set
			{
				// The region is an ellipse inside a Radius by Radius square at (0, 0), the same
				// square Transform walks around each point. There is no lower bound here.
				if (m_nRadius != value)
				{
					m_nRadius = value;
					GraphicsPath path = new GraphicsPath();
					path.AddEllipse(0, 0, m_nRadius, m_nRadius);
					m_circleRegion = new Region(path);
				}
			}
		}
		#endregion
		#region Methods
		/// <summary>
		/// 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected override void ToolMouseDown(object sender, MouseEventArgs e)
		{
			base.ToolMouseDown (sender, e);
			Bradanor.SA.Core.WorkArea w = Bradanor.SA.Core.WorkArea.Instance;
			if (w.HasActiveLayer && ToolStarted)
			{
				// Transform reads pixels as 32-bit ARGB values, so other formats are converted
				// first.
				if (w.ActiveLayer.PaintImage.PixelFormat != PixelFormat.Format32bppArgb)
					w.ActiveLayer.PaintImage = Bradanor.SA.IO.HMFilePart.ChangeBpp(w.ActiveLayer.PaintImage, PixelFormat.Format32bppArgb);
				
				// The previous snapshot is disposed and a fresh clone is taken, so lightness
				// always comes from the image as it was when this stroke began.
				if (m_backImage != null)
				{
					m_backImage.Dispose();
					m_backImage = null;
				}

				m_backImage = w.ActiveLayer.PaintImage.Clone() as Bitmap;
				w.ActiveLayer.SetDefaultOptions();
				Update();
			}
		}
	
		/// <summary>
		/// 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected override void ToolMouseMove(object sender, MouseEventArgs e)
		{
			base.ToolMouseMove (sender, e);
			if (Bradanor.SA.Core.WorkArea.Instance.HasActiveLayer && ToolStarted)
			{
				Update();
				// The current centre starts the next segment, keeping the stroke continuous.
				m_prevPoint = m_toolCenter;
			}
		}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected override void ToolMouseUp(object sender, MouseEventArgs e)
		{
			base.ToolMouseUp (sender, e);
			Bradanor.SA.Core.WorkArea w = Bradanor.SA.Core.WorkArea.Instance;
			if (w.HasActiveLayer)
			{ 
				// The recoloured paint image becomes the layer's original image when the stroke
				// ends.
				w.ActiveLayer.OriginalImage = w.ActiveLayer.PaintImage;
			}
		}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="bmp"></param>
		/// <returns></returns>
		protected unsafe Bitmap Transform(Bitmap bmp, Bitmap pBackBmp, PointF[] points)
		{
			// If either bitmap is null, nothing is changed and null is returned.
			if (bmp == null || pBackBmp == null)
				return null;

			BitmapData data = bmp.LockBits(
				new Rectangle(0, 0, bmp.Width, bmp.Height),
				ImageLockMode.ReadWrite,
				bmp.PixelFormat);

			BitmapData dataBack = pBackBmp.LockBits(
				new Rectangle(0, 0, pBackBmp.Width, pBackBmp.Height),
				ImageLockMode.ReadOnly,
				bmp.PixelFormat);

			Color curColorHSL = Color.Empty;

			int x0 = 0;
			int y0 = 0;
			int ins = 0;
			int insBack = 0;

			uint* pPixel = null;
			uint* pPixelBack = null;

			foreach (PointF p in points)
			{
				// Each stamp covers a Radius-sided square whose top-left corner is the point minus
				// Radius / 2.
				x0 = (int)p.X - Radius / 2;
				y0 = (int)p.Y - Radius / 2;

				ins = 0;
				pPixel = ((uint*)data.Scan0);
				pPixelBack = ((uint*)dataBack.Scan0);

				// The first two components of the converted colour are passed to HSLtoRGB as hue
				// and saturation for every pixel, and its third component shifts lightness.
				curColorHSL = ToolHelper.RGBtoHSL(CurrentColor);

				float step = (Radius * Fade) / 2.0f;
				if (step == 0)
					step = 0.001f;

				for (int y = 0, yr = y0; yr < (y0 + Radius); yr++, y++)
				{
					for (int x = 0, xr = x0; xr < (x0 + Radius); xr++, x++)
					{
						if (xr < 0 || yr < 0 || xr >= bmp.Width || yr >= bmp.Height || !m_circleRegion.IsVisible(x, y))
							continue;

						// The same index reads the snapshot, so the snapshot must match the paint
						// image's size, as the clone taken at mouse down does.
						ins = xr + yr * data.Width;

						// Fully transparent pixels are skipped, and writes keep the existing alpha
						// byte.
						if ((pPixel[ins] >> 24) != 0)
						{
							Color cTemp = ToolHelper.RGBtoHSL((byte)(pPixel[ins] >> 16), (byte)(pPixel[ins] >> 8), (byte)pPixel[ins]);
							Color cTemp2 = ToolHelper.HSLtoRGB(curColorHSL.R, curColorHSL.G, cTemp.B);

							pPixel[ins] = (pPixel[ins] & 0xff000000) | (((uint)cTemp2.R) << 16) | ((uint)cTemp2.G << 8) | cTemp2.B;

							// Lighten the the layer
							// getting back the original lightness from original image
							Color cTemp3 = ToolHelper.RGBtoHSL((byte)(pPixelBack[ins] >> 16), (byte)(pPixelBack[ins] >> 8), (byte)pPixelBack[ins]);

							// compare back the original lightness to the manipulated lightness 
							if (cTemp.B != (cTemp3.B + curColorHSL.B - 128))
							{
								// Target lightness is the snapshot lightness plus the colour's
								// lightness minus 128, clamped: 100 and 160 give 132, while 200
								// and 220 give 292, clamped to 255. Because it comes from the
								// snapshot, stamping the same spot again in one stroke gives the
								// same result instead of drifting.
								int shiftInt = cTemp3.B + curColorHSL.B - 128;
								if (shiftInt > 255)
									shiftInt = 255;
								else if (shiftInt < 0)
									shiftInt = 0;

								cTemp2 = ToolHelper.HSLtoRGB(curColorHSL.R, curColorHSL.G, (byte)shiftInt);
								pPixel[ins] = (pPixel[ins] & 0xff000000) | (((uint)cTemp2.R) << 16) | ((uint)cTemp2.G << 8) | cTemp2.B;
							}

						}
					}
				}
			}

			bmp.UnlockBits(data);
			pBackBmp.UnlockBits(dataBack);
			return bmp;
		}
		/// <summary>
		/// 
		/// </summary>
		public void Update()
		{
			Bradanor.SA.Core.WorkArea w = Bradanor.SA.Core.WorkArea.Instance;
			if (w.HasActiveLayer)
			{
				// Points are spaced Radius / 6 apart: a radius of 32 gives 5.
				PathPoints points = new PathPoints(m_prevPoint, m_toolCenter, Radius / 6);
				Transform((Bitmap)w.ActiveLayer.PaintImage, m_backImage, points.Path);
				w.Invalidate(Rectangle.Round(w.ActiveLayer.DisplayRectangle));
				points = null;
			}
		}
		/// <summary>
		/// 
		/// </summary>
		public new void Dispose()
		{
			base.Dispose ();
			// The region and snapshot are released before the result is committed.
			m_circleRegion.Dispose();
			if (m_backImage!=null)
				m_backImage.Dispose();
			Bradanor.SA.Core.WorkArea w = Bradanor.SA.Core.WorkArea.Instance;
			if (w != null)
			{
				// The strokes become the base image, as with the other painting tools.
				if (w.HasActiveLayer)
					w.ActiveLayer.BaseImage = w.ActiveLayer.OriginalImage;
				w.ResetCapturedLayers();
			}
		}
		#endregion
	}
}
