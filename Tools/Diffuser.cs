/*
 * Softens the active layer inside a circle dragged by the mouse. The Radius setter caches an
 * elliptical Region of that size. Each mouse down and move calls Update, which spaces points along
 * the segment from m_prevPoint to m_toolCenter. Transform then runs ToolHelper.FilterA with a 3x3
 * kernel on every in-image pixel under the circle at each point. Mouse down first converts
 * PaintImage to 32bpp ARGB; mouse up commits it to OriginalImage, and Dispose restores it as
 * BaseImage.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;

using Bradanor.SA.Core;

namespace Bradanor.SA.Tools
{
    public class Diffuser : MouseTool, IToolApplicator 
	{
		private int m_nRadius;
		private Region m_circleRegion = null;

        public Diffuser()
		{
			m_circleRegion = new Region();
			Radius = 32;
			WorkArea.Instance.Cursor = new Cursor(this.GetType(), "diffuse.cur");
		}

		protected Bitmap Transform(Bitmap bmp, PointF[] points)
		{
			// The centre is weighted 2 and the neighbours 1, so the nine weights sum to 10.
			int[] kernel = new int[]{1, 1, 1,
									 1, 2, 1,
									 1, 1, 1};
			BitmapData srcData = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height),
								ImageLockMode.ReadWrite,
								bmp.PixelFormat);

			foreach(PointF point in points)
			{
				// Uses integer halving: a Radius of 32 scans from 16 pixels before the point to 15
				// after it, on both axes.
				int xx = (int)point.X - Radius / 2;
				int yy = (int)point.Y - Radius / 2;
				
				for(int y = 0, yy1 = yy; yy1 < yy + Radius; y++, yy1++)
				{
					for(int x = 0, xx1 = xx; xx1 < xx + Radius; x++, xx1++)
					{
						// Pixels outside the image are skipped, but the x and y offsets still
						// advance, so the circle stays aligned with the point.
						if(xx1 >= 0 &&  yy1 >= 0 && xx1 < bmp.Width && yy1 < bmp.Height)
						{
							// The region is tested in square-local coordinates, matching the
							// ellipse drawn from (0, 0).
							if(m_circleRegion.IsVisible(x, y))
							{
								Bradanor.SA.Tools.ToolHelper.FilterA(srcData, xx1, yy1, kernel, 3, 10, 0);
							}
						}
					}
				}
			}

			bmp.UnlockBits(srcData);

			return bmp;
		}

        protected override void ToolMouseDown(object sender, MouseEventArgs e)
		{
			base.ToolMouseDown (sender, e);

            if(WorkArea.Instance.HasActiveLayer && ToolStarted) 
			{
				// Converting before any filtering means Transform always locks a 32bpp ARGB image.
				if(WorkArea.Instance.ActiveLayer.PaintImage.PixelFormat != System.Drawing.Imaging.PixelFormat.Format32bppArgb)  
				{
					WorkArea.Instance.ActiveLayer.PaintImage = Bradanor.SA.IO.HMFilePart.ChangeBpp(WorkArea.Instance.ActiveLayer.PaintImage, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
				}
				WorkArea.Instance.ActiveLayer.SetDefaultOptions();
				this.Update();
			}
		}

        protected override void ToolMouseMove(object sender, MouseEventArgs e)
		{
			base.ToolMouseMove (sender, e);

            if(WorkArea.Instance.HasActiveLayer && ToolStarted)
			{
				this.Update();
				// Advancing the previous point makes the next move filter only the new segment.
				m_prevPoint = m_toolCenter;
			}
		}

        protected override void ToolMouseUp(object sender, MouseEventArgs e)
		{
			base.ToolMouseUp (sender, e);

			if(WorkArea.Instance.HasActiveLayer) 
			{
				WorkArea.Instance.ActiveLayer.OriginalImage = WorkArea.Instance.ActiveLayer.PaintImage;
			}
		}

		public int Radius
		{
			get
			{
				return m_nRadius;
			}
			set
			{
				if(m_nRadius != value)
				{
					m_nRadius = value;
					GraphicsPath path = new GraphicsPath();
					// Draws the ellipse in a Radius-sized square at the origin; Transform maps
					// each point's square onto it.
					path.AddEllipse(0, 0, value, value);
					m_circleRegion = new Region(path);
				}
			}
		}

        new public void Update()
        {
            WorkArea area = WorkArea.Instance;
            if (area.HasActiveLayer)
            {
				PathPoints pp = new PathPoints(m_prevPoint, m_toolCenter, (float)(Radius/6));
				Transform((Bitmap)area.ActiveLayer.PaintImage, pp.Path);
				area.Invalidate(Rectangle.Round(area.ActiveLayer.DisplayRectangle), false);
				pp = null;
			}
        }

        new public void Dispose()
        {
            base.Dispose();
			m_circleRegion.Dispose();
			m_circleRegion = null;
            if (WorkArea.Instance != null)
            {
                if(WorkArea.Instance.HasActiveLayer) 
                {
                    WorkArea.Instance.ActiveLayer.BaseImage = WorkArea.Instance.ActiveLayer.OriginalImage;
                }
                WorkArea.Instance.ResetCapturedLayers();
            }
        }

    }
}
