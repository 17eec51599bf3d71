/*
 * Thins hair or beard layers by lowering alpha along a rotated dashed line that follows the mouse.
 * Initialize builds the dash pattern as a path from Length and Thickness. A move of at least STEP
 * pixels calls Update, which turns the direction of travel into a rotation angle and passes the
 * locked PaintImage to Transform. Transform places and rotates the pattern at m_toolCenter, joins
 * it with the previous step's pattern in m_prevPath, and walks the result segment by segment,
 * cutting each pixel's alpha by a fraction set by Intension. Mouse up resets m_prevPath and
 * commits PaintImage to OriginalImage.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;

using Bradanor.SA.Core;

namespace Bradanor.SA.Tools
{
	public class Scissor : MouseTool, IToolApplicator
	{
		private const int PEN_WIDTH = 3;
		private const int STEP = 7;
		private int m_nLength = 0;
		/// <summary>
		/// Divisor for the alpha reduction; the setter keeps it within 1..255, so it is never zero
		/// once the constructor has run.
		/// </summary>
		private int m_nIntension = 0;
		private int m_thickness;
		private GraphicsPath m_maskPath = null;
		/// <summary>
		/// Holds the pattern placed by the last Transform so it can be joined with the next; mouse
		/// up replaces it with an empty path so separate strokes do not connect.
		/// </summary>
		private GraphicsPath m_prevPath = new GraphicsPath();

		public int Intension
		{
			get
			{
				return m_nIntension;
			}
			set
			{
				// Values outside 1..255 are ignored and the old value stays.
				if(value > 0 && value <= 255) 
					m_nIntension = value;
			}
		}
		public int Thickness
		{
			get
			{
				return (m_thickness > 0) ? m_thickness : 1;
			}
			set
			{
				if(m_thickness != value)
				{
					m_thickness = value;
					this.Initialize();
				}
			}
		}
		public int Length
		{
			get
			{
				return m_nLength;
			}
			set
			{
				if(this.m_nLength != value)
				{
					this.m_nLength = value;
					this.Initialize();
				}
			}
		}

		public Scissor()
		{
			m_maskPath = new GraphicsPath();

			// Builds the pattern while m_thickness is still 0, so Thickness reads 1 and the dashes
			// start 4 pixels apart.
			Length = 60;
			Intension = 5;
			WorkArea.Instance.Cursor = new Cursor(this.GetType(), "scissors.cur");
			WorkArea.Instance.LockLayers = true;
		}

		protected override void ToolMouseDown(object sender, MouseEventArgs e)
		{
			base.ToolMouseDown (sender, e);
			
			if(WorkArea.Instance.HasActiveLayer)
                WorkArea.Instance.ActiveLayer.SetDefaultOptions();
		}

		protected override void ToolMouseMove(object sender, MouseEventArgs e)
		{
			base.ToolMouseMove (sender, e);
			
            if(WorkArea.Instance.HasActiveLayer && ToolStarted)
			{
				float x1, y1;
				x1 = m_prevPoint.X - m_toolCenter.X;
				y1 = m_prevPoint.Y - m_toolCenter.Y;

				// Requires a Manhattan distance of 7 or more; shorter moves leave m_prevPoint in
				// place, so small moves add up.
				if(System.Math.Abs(x1) + System.Math.Abs(y1) >= STEP)
				{
					Update();
					m_prevPoint = m_toolCenter;
				}
			}
		}

        protected override void ToolMouseUp(object sender, MouseEventArgs e)
		{
			base.ToolMouseUp (sender, e);

			if(m_prevPath != null)
				m_prevPath.Dispose();
			m_prevPath = new GraphicsPath();

            WorkArea area = WorkArea.Instance;

			if(area.HasActiveLayer) 
            {
                area.ActiveLayer.OriginalImage = area.ActiveLayer.PaintImage;
            }
		}

		protected void Initialize()
		{
			if(m_maskPath != null)
				m_maskPath.Dispose();

			m_maskPath = new GraphicsPath();
			// Each dash is the point pair (i, 0), (i + 1, 0); with Thickness 1 and Length 60 that
			// gives i = 0, 4, ..., 56, which is fifteen pairs or 30 points.
			int dashSpacing = Thickness + 3;

			System.Collections.ArrayList pointList = new System.Collections.ArrayList();
			for(int i = 0; i < Length; i++)
			{
				if (i % dashSpacing == 0)
				{
					pointList.Add(new Point(i, 0));
					pointList.Add(new Point(i+1, 0));
				}
			}
			Point[] points = (Point[])Array.CreateInstance(typeof(Point), pointList.Count);
			pointList.CopyTo(points);

			m_maskPath.AddLines(points);
		}

		protected unsafe void Transform(BitmapData bmpData, double dAngle, PointF point1, PointF point2)
		{
			GraphicsPath path1 = m_maskPath.Clone() as GraphicsPath;

			RectangleF maskRect = path1.GetBounds();

			float x1, y1;

			x1 = point1.X - maskRect.Width/2;
			y1 = point1.Y - maskRect.Height/2;

			Matrix matrix = new Matrix();
			matrix.Translate(x1, y1);

			path1.Transform(matrix);
			path1 = ToolHelper.RotatePath(path1, dAngle);

			GraphicsPath path = ToolHelper.JoinPaths(path1, m_prevPath, Thickness + PEN_WIDTH);
			
			matrix.Dispose();
			
			int val = 0, pos = 0, prevPos = -1;
			int size = bmpData.Width * bmpData.Height;

			uint* ptr = (uint*)bmpData.Scan0;
			// Takes points two at a time as segment ends and rasterises each segment with a step
			// of 1.
			for(int i = 0; i < path.PointCount - 1; i+=2)
			{
				PathPoints pathPoints = new PathPoints(Point.Round(path.PathPoints[i]), 
					Point.Round(path.PathPoints[i + 1]), 1);
				
				foreach(PointF point in pathPoints.Path)
				{
					int xx = (int)point.X;
					int yy = (int)point.Y;

					if(xx < bmpData.Width && yy < bmpData.Height && xx >= 0 && yy >= 0)
					{
						// Treats the data as one uint per pixel, with rows Width long and alpha in
						// the top byte.
						pos = xx + yy * bmpData.Width;

						// prevPos skips a pixel that repeats immediately, so it is not thinned
						// twice in a row.
						if(pos >= 0 && pos < size && prevPos != pos)
						{
							val = (int)(ptr[pos] >> 24);
							// Example: alpha 255 with Intension 5 loses 51 and becomes 204; an
							// alpha below Intension loses nothing.
							val -= val / m_nIntension;
							// Keeps the low 24 colour bits and replaces only the alpha.
							ptr[pos] = (uint)((ptr[pos] & 0xffffff) | (val << 24));
							prevPos = pos;
						}
					}
				}
			}

			if(m_prevPath != null)
				m_prevPath.Dispose();
			// The placed pattern path1, not the joined path, is what carries over to the next
			// step.
			m_prevPath = path1;


		}

        new public void Update()
        {
            WorkArea area = WorkArea.Instance;
            if(area.HasActiveLayer) 
            {
				if (!area.ActiveLayer.PartInfo.IsHair() && !area.ActiveLayer.PartInfo.IsBeard())
				{
					Form frm = area.FindForm();
					if(frm != null && frm is IActionNotify) 
						((IActionNotify)frm).ShowHint(area.Localizer.GetHint(Bradanor.SA.IO.XmlNodes.hintSelectionMustBeSimple));
					return;
				}

				float x2, y2;
				x2 = m_prevPoint.X - m_toolCenter.X;
				y2 = m_prevPoint.Y - m_toolCenter.Y;

				// Unlike Comb, y is not negated here: moving right gives an angle of pi and a
				// rotation of 270 degrees.
				double fAngle = System.Math.Atan2(y2, x2);
				double dAngle = 180f * (fAngle + System.Math.PI / 2) / System.Math.PI;
				
				Bitmap bitmap = (Bitmap)area.ActiveLayer.PaintImage;
				BitmapData bmpData = bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height),
													ImageLockMode.ReadWrite,
													bitmap.PixelFormat);
				Transform(bmpData, dAngle, m_toolCenter, Point.Empty);

				bitmap.UnlockBits(bmpData);
				area.Invalidate(Rectangle.Round(area.ActiveLayer.DisplayRectangle));
			}
        }

        new public void Dispose()
        {
            base.Dispose();

            if(m_maskPath != null)
            {
                m_maskPath.Dispose();
                m_maskPath = null;
            }

            if(WorkArea.Instance.HasActiveLayer) 
            {
                WorkArea.Instance.ActiveLayer.BaseImage = WorkArea.Instance.ActiveLayer.OriginalImage;
            }

            WorkArea.Instance.ResetCapturedLayers();
        }

    }
}
