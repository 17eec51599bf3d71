using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;

using Bradanor.SA.Core;

namespace Bradanor.SA.Tools
{
	/// <summary>
	/// Responsible for painting on layers with a simple filtering.
	/// </summary>
	public partial class Shiner : MouseTool, IToolApplicator, IDisposable
	{ 
		#region Constructors and Destructors

		/// <summary>
		/// Initializes an object with default values.
		/// </summary>
		public Shiner()
		{
			if(WorkArea.Instance != null)
			{
				// Defaults are set only when a work area exists; otherwise Size and Intension stay
				// zero.
				this.Size = 10;
				this.Intension = 2;
				this.SelectedColor = Color.White;

				WorkArea.Instance.Cursor = new Cursor(this.GetType(), "shine.cur");
			}
		}

		#endregion // Constructors and Destructors
	 
		#region Properties

		/// <summary>
		/// Gets/Sets current color used by the tool.
		/// </summary>
		public Color SelectedColor
		{
			get { return this.m_selColor; }
			set { this.m_selColor = value; }
		}

		/// <summary>
		/// Gets/Sets current brush size.
		/// </summary>
		public int Size
		{
			get { return this.m_nSize; }
			set	{ this.m_nSize = value; }
		}

		/// <summary>
		/// Specifies an intension of brightness.
		/// </summary>
		public int Intension
		{
			get 
			{
				return this.m_nIntension; 
			}
			set 
			{ 
				// Zero or negative values are stored as 1, so Intension is always at least 1.
				this.m_nIntension = value <= 0 ? 1 : value; 
			}
		}

		#endregion // Properties

		#region IToolApplicator Members
		
		/// <summary>
		/// Update the bitmap by tool's effect.
		/// </summary>
		public void Update()
		{
		 	if (WorkArea.Instance != null && WorkArea.Instance.HasActiveLayer) 
			{
				// Fills in points between the previous and the current center so a fast drag
				// leaves no gaps; the spacing argument is Size + 10, the same figure the brush
				// diameter is based on.
				PathPoints pp = new PathPoints(this.m_prevPoint, this.m_toolCenter, (this.Size + 10));
				foreach (PointF pf in pp.Path) 
				{
					// PaintImage is cast to Bitmap, so a layer whose paint image is another Image
					// type throws here.
					Transform((Bitmap)WorkArea.Instance.ActiveLayer.PaintImage, (int)pf.X, (int)pf.Y);
				}
				WorkArea.Instance.Invalidate(Rectangle.Round(WorkArea.Instance.ActiveLayer.DisplayRectangle), false);
				pp = null;
			}
		}

		/// <summary>
		/// Release allocated resources.
		/// </summary>
		public new void Dispose()
		{
			base.Dispose();

			if(WorkArea.Instance != null)
			{
				if(WorkArea.Instance.HasActiveLayer) 
				{
					// Leaving the tool turns the last committed image (OriginalImage, set on mouse
					// up) into the layer's base image.
					WorkArea.Instance.ActiveLayer.BaseImage = WorkArea.Instance.ActiveLayer.OriginalImage;
				}
				
				WorkArea.Instance.ResetCapturedLayers();
			}
		}

		#endregion // IToolApplicator Members

		#region Helper Methods
		
		/// <summary>
		/// Performs content-sensetive transformation on the specified bitmap.
		/// </summary>
		/// <param name="bmp">Bitmap, that must me modified.</param>
		/// <param name="mX">Current X-coordinate.</param>
		/// <param name="mY">Current Y-coordinate.</param>
		protected void Transform(Bitmap bmp, int mX, int mY)
		{
			if(bmp == null) return;
			// Kernel
			int[][] acbKernel = new int[][]{ 
				new int[]{ 0, 1, 0 }, 
				new int[]{ 1, 5, 1 },
				new int[]{ 0, 1, 0 }, 
			};
			// Initialize with default values												
			int radius = (this.Size + 10) / 2; // Controls brush size				
			// With Size 10 the radius is (10 + 10) / 2 = 10, so the copied patch is 2 * (10 + 1) =
			// 22 pixels square.
			int destX = 0, destY = 0;
			// The kernel weights add up to 9 (four 1s and one 5), so dividing by 9 keeps flat
			// areas at roughly their own brightness. Sums above 255 are clamped.
			int normalize = 9; // Kernel sum 
			int widthBound = 0; // Width of valid bitmap data region
			int heightBound = 0; // Height of valid bitmap data region
			Color srcClr = Color.Empty; // Source pixel color
			// Check if point is out of the texture
			if (mX - radius < 0 || mY - radius < 0 || mX - radius >= bmp.Width || mY - radius >= bmp.Height) 
			{
				// The brush is skipped entirely, not clipped, when any part of its patch would
				// fall outside the bitmap.
				return;	
			}
			// The +2 margin lets the 2 * (radius + 1) clone rectangle fit. For example, mX 100
			// with radius 10 needs a width of at least 112.
			if ((mX + radius + 2) > bmp.Width || (mY + radius + 2) > bmp.Height) 
			{
				return; 
			}
			// Source pixels points mask 
			Point[] destPoints = CreateShinesPoints(); 
			// Copy pixels data				  
			Bitmap bmpCopy = bmp.Clone(new Rectangle(mX - radius, mY - radius, 2 * (radius + 1), 2 * (radius + 1)), bmp.PixelFormat);
			// Apply transformation
			for (int i = 0; i < destPoints.Length; i++) 
			{		  
				// Check brush technical limitations
				widthBound = (radius + destPoints[i].X);
				heightBound = (radius + destPoints[i].Y); 
				// ... If point is inside region then set it
				if (widthBound >= 0 && heightBound >= 0 && widthBound < bmpCopy.Width && heightBound < bmpCopy.Height) 
				{
					// Each mask point is first painted in SelectedColor, and the 3x3 smoothing
					// that follows reads that painted pixel back.
					bmpCopy.SetPixel(widthBound, heightBound, this.SelectedColor);				 
					// Apply filter along the vertical axis
					for (int j = 0; j < 3; j++) 
					{
						// Apply filter along the horizontal axis
						for (int k = 0; k < 3; k++) 
						{
							// Check brush technical limitations
							if (widthBound + k - 1 >= 0 && heightBound + j - 1 >= 0 && widthBound + k - 1 <= bmpCopy.Width && heightBound + j - 1 <= bmpCopy.Height) 
							{
								// Acumulate result into variables
								int accumR = 0, accumG = 0, accumB = 0;
								for (int jy = 0; jy < 3; jy++) 
								{
									for (int kx = 0; kx < 3; kx++) 
									{
										if (widthBound + kx + k - 1 >= 0 && heightBound + jy + j - 1 >= 0  && widthBound + kx + k - 1 < bmpCopy.Width && heightBound + jy + j - 1 < bmpCopy.Height) 
										{
											// Reads come from the copy and writes go to the
											// original, so pixels already written in this pass do
											// not feed later sums.
											srcClr = bmpCopy.GetPixel(widthBound + kx + k - 1, heightBound + jy + j - 1);
											accumR += acbKernel[jy][kx] * srcClr.R;
											accumG += acbKernel[jy][kx] * srcClr.G;
											accumB += acbKernel[jy][kx] * srcClr.B;
										}
									}
								}
								// Normalize accumulated values
								accumR = (int)Math.Min(255, Math.Round((double)accumR / (double)normalize));
								accumG = (int)Math.Min(255, Math.Round((double)accumG / (double)normalize));
								accumB = (int)Math.Min(255, Math.Round((double)accumB / (double)normalize));
								// Save normalized color
								srcClr = Color.FromArgb(srcClr.A, accumR, accumG, accumB);
								// Write processed pixel
								destX = mX - radius + widthBound + k - 1;
								// Turns patch coordinates back into bitmap coordinates. The patch
								// origin is (mX - radius, mY - radius).
								destY = mY - radius + heightBound + j - 1;				 
								// check limitations
								if (destX >= 0 && destX < bmp.Width && destY >= 0 && destY < bmp.Height) 
								{
									// Fully transparent pixels are never written, so the stroke
									// stays inside the layer's existing shape.
									if (bmp.GetPixel(destX, destY).A != 0) 
									{
										bmp.SetPixel(destX, destY, srcClr);
									}
								}
							}
						}
					}
				}
			}
			// Release allocated resources
			bmpCopy.Dispose();
			bmpCopy = null;
		} 

		#endregion // Helper Methods

		#region Event Handling

		/// <summary>
		/// Initializes tool's effect.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected override void ToolMouseDown(object sender, MouseEventArgs e)
		{
			base.ToolMouseDown(sender, e);
			
			if(WorkArea.Instance != null && WorkArea.Instance.HasActiveLayer) 
			{
				// With prevPoint equal to the center, the first Update paints a single spot and
				// not a line from an old position.
				this.m_prevPoint = this.m_toolCenter;
				WorkArea.Instance.ActiveLayer.SetDefaultOptions();
				this.Update();
			}
		}

		/// <summary>
		/// Check if tool must invoke transform operation.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected override void ToolMouseMove(object sender, MouseEventArgs e)
		{
			base.ToolMouseMove(sender, e);

			if (WorkArea.Instance.HasActiveLayer && this.ToolStarted)
			{
				this.Update();
				// Moves prevPoint only after painting, so the next move's segment starts where
				// this one ended.
				this.m_prevPoint = this.m_toolCenter;
			}
		}

		/// <summary>
		/// Finalize tool's action.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected override void ToolMouseUp(object sender, MouseEventArgs e)
		{
			base.ToolMouseUp(sender, e);

			if (WorkArea.Instance.HasActiveLayer) 
			{
				// Commits the stroke. Dispose later copies this image into BaseImage.
				WorkArea.Instance.ActiveLayer.OriginalImage = WorkArea.Instance.ActiveLayer.PaintImage;
			}
		}

		#endregion // Event Handling

		#region Private Members

		private int m_nSize;
		private int m_nIntension;
		private Color m_selColor;

		#endregion // Private Members
	}
}
