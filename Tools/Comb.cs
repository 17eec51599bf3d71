/*
 * Drags a row of teeth over hair or beard layers, shifting pixels inside a rotated comb mask along
 * the direction of motion. Initialize builds the tooth mask from Length and Thickness. Each mouse
 * event clamps m_toolCenter into the image and calls Update. Update measures the direction from
 * m_toolCenter back to m_prevPoint, gets a one-entry 5x5 kernel from GetKernel, and passes the
 * locked PaintImage to Transform. Transform rotates the mask, scans the covered rectangle in a
 * direction-dependent order, and calls ToolHelper.FilterM for each pixel. Mouse up commits
 * PaintImage to OriginalImage, and Dispose restores it as BaseImage.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;

using Bradanor.SA.Core;

namespace Bradanor.SA.Tools
{ 
	public class Comb : MouseTool, IToolApplicator
	{
		private int m_nLength = 0;
		private GraphicsPath m_maskPath = null;

		private int m_thickness;
		public int Thickness
		{
			get
			{
				// Reports at least 1, even if the field is zero or negative.
				return (m_thickness > 0) ? m_thickness : 1;
			}
			set
			{
				if(m_thickness != value)
				{
					m_thickness = value;
					Initialize();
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
					Initialize();
				}
			}
		}

		public Comb()
		{
			WorkArea.Instance.Cursor = new Cursor(this.GetType(), "comb.cur");
			
			// The thickness is set through the field so that only the Length assignment below runs
			// Initialize, once, with both values in place.
			m_thickness = 4;
			Length = 100;
		}

		protected override void ToolMouseDown(object sender, MouseEventArgs e)
		{
			base.ToolMouseDown (sender, e);
            WorkArea area = WorkArea.Instance;

			if(area.HasActiveLayer)
			{
				// Keeps the centre at least 6 pixels in from the top-left edges and no further out
				// than the last column and row.
				if(m_toolCenter.X < 6)
					m_toolCenter.X = 6;
				if(m_toolCenter.Y < 6)
					m_toolCenter.Y = 6;
				if(m_toolCenter.X > area.ActiveLayer.PaintImage.Width - 1)
					m_toolCenter.X = area.ActiveLayer.PaintImage.Width - 1;
				if(m_toolCenter.Y > area.ActiveLayer.PaintImage.Height - 1)
					m_toolCenter.Y = area.ActiveLayer.PaintImage.Height - 1;

				WorkArea.Instance.ActiveLayer.SetDefaultOptions();
				
				// Because m_prevPoint now equals the centre, the movement is zero and this Update
				// returns before touching any pixels.
				m_prevPoint = m_toolCenter;
				this.Update();
			}
		}

		protected override void ToolMouseMove(object sender, MouseEventArgs e)
		{
			base.ToolMouseMove (sender, e);
            WorkArea area = WorkArea.Instance;

			// This handler never advances m_prevPoint, so the angle is measured from wherever
			// m_prevPoint was last set.
			if(WorkArea.Instance.HasActiveLayer && ToolStarted)
			{
				if(m_toolCenter.X < 6)
					m_toolCenter.X = 6;
				if(m_toolCenter.Y < 6)
					m_toolCenter.Y = 6;
				if(m_toolCenter.X > area.ActiveLayer.PaintImage.Width - 1)
					m_toolCenter.X = area.ActiveLayer.PaintImage.Width - 1;
				if(m_toolCenter.Y > area.ActiveLayer.PaintImage.Height - 1)
					m_toolCenter.Y = area.ActiveLayer.PaintImage.Height - 1;
				
				this.Update();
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

		/// <summary>
		/// Maps the direction angle (radians, with y pointing up) to one of four 5x5 kernels, each
		/// holding 100 in the single edge-middle cell on the side of the previous point. For
		/// example, moving right gives an angle of pi, quarter 3 and m4, with 100 at the left
		/// middle; moving down gives pi/2, quarter 4 and m2, with 100 at the top middle. An angle
		/// of exactly ±pi/4 lands in quarter 1 because that test comes first; the final return is
		/// reached only when no range matches, such as a NaN angle.
		/// </summary>
		protected int[] GetKernel(double fAngle,ref int quarter)
		{
			quarter = 0;

			int[] m1 = new int[] {00, 00, 00, 00, 00,
								  00, 00, 00, 00, 00,
								  00, 00, 00, 00, 00,
								  00, 00, 00, 00, 00,
								  00, 00, 100, 00, 00};

			int[] m2 = new int[] {00, 00, 100, 00, 00,
								  00, 00, 00, 00, 00,
								  00, 00, 00, 00, 00,
								  00, 00, 00, 00, 00,
								  00, 00, 00, 00, 00};

			int[] m3 = new int[] {00, 00, 00, 00, 00,
								  00, 00, 00, 00, 00,
								  00, 00, 00, 00, 100,
								  00, 00, 00, 00, 00,
								  00, 00, 00, 00, 00};

			int[] m4 = new int[] {00, 00, 00, 00, 00,
								  00, 00, 00, 00, 00,
								  100, 00, 00, 00, 00,
								  00, 00, 00, 00, 00,
								  00, 00, 00, 00, 00};

			if(fAngle <= System.Math.PI / 4 && fAngle >= -System.Math.PI / 4)
			{
				quarter = 1;
				return m3;
			}
			else if(fAngle >= System.Math.PI / 4 && fAngle <= 3 * System.Math.PI / 4)
			{
				quarter = 4;
				return m2;
			}
			else if(fAngle >= 3 * System.Math.PI / 4 || fAngle <= -3 * System.Math.PI / 4)
			{
				quarter = 3;
				return m4;
			}
			else if(fAngle <= -System.Math.PI / 4 && fAngle >= -3 * System.Math.PI / 4)
			{
				quarter = 2;
				return m1;
			}
			
			return m2;
		}

		protected void Initialize()
		{
			m_maskPath = new GraphicsPath();
			RectangleF rect = new RectangleF(0, 0, 3, 30);
			for(int i = 0; i < Length; i++)
			{
				// Teeth are 3 wide and 30 tall, one starting every Thickness + 3 pixels; with
				// Thickness 4 and Length 100 they start at x = 0, 7, ..., 98, giving fifteen
				// teeth.
				if (i % (Thickness + rect.Width) == 0)
					m_maskPath.AddRectangle(new RectangleF(i, 0, rect.Width, rect.Height));
			}
		}

		protected void Transform(BitmapData bmpData, double fAngle, double dAngle, PointF point1, PointF point2)
		{
			Bitmap bmp = ToolHelper.GetRotateMask(m_maskPath, dAngle);
			BitmapData maskData = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height),
												ImageLockMode.ReadOnly,
												bmp.PixelFormat);

			int nmask = 5;
			int fmask = 100;
			int psize = 0;
			int quarter = 0;
			int[] kernel = GetKernel(fAngle, ref quarter);
			// Centres the rotated mask on point1, then clips the rectangle to the image.
			int x1 = (int)point1.X - maskData.Width / 2;
			int y1 = (int)point1.Y - maskData.Height / 2;
			int x2 = x1 + maskData.Width - 1;
			int y2 = y1 + maskData.Height - 1;

			if(x1 < 0)
				x1 = 0;
			if(y1 < 0)
				y1 = 0;
			if(x2 > bmpData.Width)
				x2 = bmpData.Width;
			if(y2 > bmpData.Height)
				y2 = bmpData.Height;

			// Each scan runs away from the kernel's nonzero neighbour, so that neighbour has not
			// yet been visited in this pass. Quarters 3 and 4 (neighbour to the left or above)
			// scan backward from the bottom-right; quarters 1 and 2 (neighbour to the right or
			// below) scan forward.
			if(quarter == 3 || quarter == 4)
			{
				for(int j = y2; j > y1; j--)
					for(int i = x2; i > x1; i--)
						Bradanor.SA.Tools.ToolHelper.FilterM(bmpData, x1, y1, i, j, kernel, nmask, fmask, psize, maskData);
			}
			else if (quarter == 1 || quarter == 2)
			{
				for(int j = y1; j < y2; j++)
					for(int i = x1; i < x2; i++)
						Bradanor.SA.Tools.ToolHelper.FilterM(bmpData, x1, y1, i, j, kernel, nmask, fmask, psize, maskData);
			}

			bmp.UnlockBits(maskData);
			bmp.Dispose();
		}

        new public void Update()
        {
            WorkArea area = WorkArea.Instance;
			
            if(area.HasActiveLayer)
			{
				// Only hair and beard layers are combed; any other layer gets a hint and stays
				// unchanged.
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
				
				// Moves shorter than 3 pixels in Manhattan distance are skipped, which also keeps
				// a zero-length move from producing a meaningless angle.
				if(System.Math.Abs(x2) + System.Math.Abs(y2) < 3)
					return;

				double fAngle = System.Math.Atan2(-y2, x2);
				// Converts the angle to degrees for the mask rotation: an angle of 0 gives 90, and
				// pi gives -90.
				double dAngle = 180f - ((fAngle + System.Math.PI / 2) / System.Math.PI) * 180f;
				
				Bitmap bitmap = (Bitmap)area.ActiveLayer.PaintImage;
				BitmapData bmpData = bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height),
													ImageLockMode.ReadWrite,
													bitmap.PixelFormat);
				Transform(bmpData, fAngle, dAngle, m_toolCenter, m_prevPoint);
				
				bitmap.UnlockBits(bmpData);
                area.Invalidate(Rectangle.Round(area.ActiveLayer.DisplayRectangle));
            }
        }

        new public void Dispose()
        {
            base.Dispose();
            WorkArea area = WorkArea.Instance;
            if (area != null)
            {
				if(area.HasActiveLayer) 
				{
					area.ActiveLayer.BaseImage = area.ActiveLayer.OriginalImage;
				}
                area.ResetCapturedLayers();
            }
        }
    }
}
