/*
 * Erases the active layer's paint image by lowering pixel alpha under a precomputed mask, stamped
 * along the mouse stroke. Initialize builds the mask bitmap and its region from Radius and
 * SolidRadius, and both setters rebuild them whenever their value changes. While the tool is
 * started, mouse down and each mouse move call Update, which spaces points between m_prevPoint and
 * m_toolCenter and passes them to QuickErase. Mouse up stores the erased paint image as the
 * layer's original image, and Dispose copies that into the base image and resets the captured
 * layers.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;


namespace Bradanor.SA.Tools
{
	/// <summary>
	/// Summary description for Cleaner.
	/// </summary>
	public class Cleaner : MouseTool, IToolApplicator
	{
		#region Variables
		/// <summary>
		/// 
		/// </summary>
		private int m_nRadius;
		/// <summary>
		/// 
		/// </summary>
		private float m_fSolidRadius;
		/// <summary>
		/// 
		/// </summary>
		private Bitmap m_imgMask;
		/// <summary>
		/// 
		/// </summary>
		private Region m_maskRegion;
		#endregion
		#region Constructors
		/// <summary>
		/// 
		/// </summary>
		public Cleaner()
		{
			// Radius is set before SolidRadius and each setter rebuilds the mask on change, so the
			// mask is built several times here; the explicit Initialize call builds it once more
			// with the final values.
			Radius = 32;
			SolidRadius = 0.9f;
			Initialize();
			Bradanor.SA.Core.WorkArea.Instance.Cursor = new Cursor(this.GetType(), "Cleaner.cur");
			Bradanor.SA.Core.WorkArea.Instance.LockLayers = true;
		}
		#endregion
		#region Properties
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
				// Values below 5 are raised to 5, so 3 becomes 5; the mask bitmap is Radius pixels
				// wide and Radius pixels high.
				if (m_nRadius != value)
				{
					m_nRadius = (value < 5) ? 5 : value;
					Initialize();
				}
			}
		}
		/// <summary>
		/// 
		/// </summary>
		public float SolidRadius
		{
			get
			{
				return m_fSolidRadius;
			}
			set
			{
				// Values outside 0 to 1 are ignored and the previous value stays; an unchanged
				// value skips the rebuild.
				if (m_fSolidRadius != value && value >= 0 && value <= 1)
				{
					m_fSolidRadius = value;
					Initialize();
				}
			}
		}
		#endregion
		#region Methods
		/// <summary>
		/// Fast method for erasing multiple mask areas
		/// </summary>
		/// <param name="bmp">bitmap to be altered</param>
		/// <param name="points">centers of points to be erased</param>
		/// <returns></returns>
		protected unsafe Bitmap QuickErase(Bitmap bmp, PointF[] points)
		{
			uint new_alpha = 0;

			byte orig_alpha = 0;
			int ins = 0;
			int maskIns = 0;

			// Lock the input bitmap's bits.
			BitmapData buffData = bmp.LockBits(
				new Rectangle(0, 0, bmp.Width, bmp.Height),
				ImageLockMode.ReadWrite,
				bmp.PixelFormat);

			// Both bitmaps stay locked for every point and are unlocked only after the last one.
			// Pixels are read as one 32-bit value per element, with rows Width pixels long, so
			// both bitmaps are expected to be 32 bits per pixel.
			BitmapData maskData = m_imgMask.LockBits(
				new Rectangle(0, 0, m_imgMask.Width, m_imgMask.Height),
				ImageLockMode.ReadWrite,
				m_imgMask.PixelFormat);
	
			foreach (PointF p in points)
			{
				uint* pPixel = ((uint*)buffData.Scan0);
				uint* pMask =  ((uint*)maskData.Scan0);
				
				// The mask is centred on each point: a 32-pixel mask at (100, 50) covers x 84 to
				// 115 and y 34 to 65.
				int x0 = (int)(p.X - m_imgMask.Width / 2);
				int y0 = (int)(p.Y - m_imgMask.Height / 2);

				for (int yMask = 0, y = y0; y < y0 + m_imgMask.Height; y++, yMask++)
				{
					for (int xMask = 0, x = x0; x < x0 + m_imgMask.Width; x++, xMask++)
					{
						// Pixels off the bitmap or outside the mask region are skipped, so a point
						// near an edge erases only the overlapping part.
						if (x < 0 || y < 0 || x >= bmp.Width || y >= bmp.Height || !m_maskRegion.IsVisible(xMask, yMask))
							continue;


						// RGBA = 32 bits =  4 bytes.
						// ARGB buffData.

						ins = x + y * buffData.Width;
						maskIns = xMask + yMask * maskData.Width;

						orig_alpha = (byte)(pPixel[ins] >> 24);
						// The lowest byte of the mask pixel is the target alpha, used only when it
						// is below the current alpha: mask 40 over alpha 200 gives 40, but mask 40
						// over alpha 20 stays 20. Because alpha only falls, overlapping stamps
						// from close points never erase more than a single stamp would.
						if ((byte)pMask[maskIns] < orig_alpha)
						{
							new_alpha = (byte)pMask[maskIns];
							// The colour bits are kept and only the top alpha byte is replaced.
							pPixel[ins] = (pPixel[ins] & 0x00ffffff) | (new_alpha << 24);
						}
					}
				}
			}
			bmp.UnlockBits(buffData);
			m_imgMask.UnlockBits(maskData);
			return bmp;
		}
		/// <summary>
		/// Fast method for erasing single mask area
		/// </summary>
		/// <param name="bmp">bitmap to be altered</param>
		/// <param name="eraseCenter">center of the mask point</param>
		/// <returns></returns>
		protected unsafe Bitmap QuickErase(Bitmap bmp, Point eraseCenter)
		{
			// Same stamping as the multi-point overload, for one centre only.
			int x0 = eraseCenter.X - m_imgMask.Width / 2;
			int y0 = eraseCenter.Y - m_imgMask.Height / 2;

			uint new_alpha = 0;

			byte orig_alpha = 0;
			int ins = 0;
			int maskIns = 0;

			// Lock the input bitmap's bits.
			BitmapData buffData = bmp.LockBits(
				new Rectangle(0, 0, bmp.Width, bmp.Height),
				ImageLockMode.ReadWrite,
				bmp.PixelFormat);

			BitmapData maskData = m_imgMask.LockBits(
				new Rectangle(0, 0, m_imgMask.Width, m_imgMask.Height),
				ImageLockMode.ReadWrite,
				m_imgMask.PixelFormat);

			uint* pPixel = ((uint*)buffData.Scan0);
			uint* pMask =  ((uint*)maskData.Scan0);
				

			for (int yMask = 0, y = y0; y < y0 + m_imgMask.Height; y++, yMask++)
			{
				for (int xMask = 0, x = x0; x < x0 + m_imgMask.Width; x++, xMask++)
				{
					if (x < 0 || y < 0 || x >= bmp.Width || y >= bmp.Height || !m_maskRegion.IsVisible(xMask, yMask))
						continue;



					// RGBA = 32 bits =  4 bytes.
					// ARGB buffData.

					ins = x + y * buffData.Width;
					maskIns = xMask + yMask * maskData.Width;

					orig_alpha = (byte)(pPixel[ins] >> 24);
					if ((byte)pMask[maskIns] < orig_alpha)
					{
						new_alpha = (byte)pMask[maskIns];
						pPixel[ins] = (pPixel[ins] & 0x00ffffff) | (new_alpha << 24);
					}
				}
			}
			bmp.UnlockBits(buffData);
			m_imgMask.UnlockBits(maskData);
			return bmp;
		}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="bmp"></param>
		/// <returns></returns>
		protected Bitmap Erase(Bitmap bmp)
		{
			// Slower GetPixel and SetPixel version stamping once at m_toolCenter, taking the
			// target alpha from the mask's red channel and applying the same only-lower rule.
			int lx = m_toolCenter.X - m_imgMask.Width / 2;
			int ly = m_toolCenter.Y - m_imgMask.Height / 2;
			Color imgCol = Color.Empty;
			Color layerCol = Color.Empty;

			for (int y = 0, yl = ly; yl < ly + m_imgMask.Height; yl++, y++)
			{
				for (int x = 0, xl = lx; xl < lx + m_imgMask.Width; xl++, x++)
				{
					if (xl < 0 || yl < 0 || xl >= bmp.Width || yl >= bmp.Height || !m_maskRegion.IsVisible(x, y))
						continue;
					
					imgCol = m_imgMask.GetPixel(x, y);
					layerCol = bmp.GetPixel(xl, yl);

					if (imgCol.R < layerCol.A)
					{
						layerCol = Color.FromArgb(imgCol.R, layerCol.R, layerCol.G, layerCol.B);
						bmp.SetPixel(xl, yl, layerCol);
					}
				}
			}
			return bmp;
		}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected override void ToolMouseDown(object sender, MouseEventArgs e)
		{
			base.ToolMouseDown (sender, e);
			Bradanor.SA.Core.WorkArea w = Bradanor.SA.Core.WorkArea.Instance;
			// SetDefaultOptions runs on the layer before the first stamp of a stroke.
			if (w.HasActiveLayer && ToolStarted)
			{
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
				// The current centre becomes the start of the next segment, so fast mouse moves
				// still leave a continuous erased stroke.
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
				w.ActiveLayer.OriginalImage = w.ActiveLayer.PaintImage;
			}
		}
		/// <summary>
		/// 
		/// </summary>
		protected void Initialize()
		{
			// The old mask is disposed before replacement; CreateImageMask fills the new bitmap
			// and returns the region that limits which mask pixels are used.
			if (m_imgMask!=null)
				m_imgMask.Dispose();

			m_imgMask = new Bitmap(Radius, Radius);
			ToolHelper.CreateImageMask(m_imgMask, Color.Black, Color.White, Radius, SolidRadius, out m_maskRegion);
		}
		/// <summary>
		/// 
		/// </summary>
		public void Update()
		{
			Bradanor.SA.Core.WorkArea w = Bradanor.SA.Core.WorkArea.Instance;
			if (w.HasActiveLayer)
			{
				// Points are spaced Radius / 7 apart in integer division: a radius of 32 gives a
				// spacing of 4.
				PathPoints points = new PathPoints(m_prevPoint, m_toolCenter, Radius / 7);
				QuickErase((Bitmap)w.ActiveLayer.PaintImage, points.Path);
				points = null;
				w.Invalidate(Rectangle.Round(w.ActiveLayer.DisplayRectangle));
			}
		}
		/// <summary>
		/// 
		/// </summary>
		public new void Dispose()
		{
			// Declared with new, this hides rather than overrides the base Dispose, so it runs
			// only when called through a Cleaner reference.
			base.Dispose ();
			if (Bradanor.SA.Core.WorkArea.Instance != null)
			{
		
				if (Bradanor.SA.Core.WorkArea.Instance.HasActiveLayer)
					Bradanor.SA.Core.WorkArea.Instance.ActiveLayer.BaseImage = Bradanor.SA.Core.WorkArea.Instance.ActiveLayer.OriginalImage;

				Bradanor.SA.Core.WorkArea.Instance.ResetCapturedLayers();
			}
		}
		#endregion
	}
}
