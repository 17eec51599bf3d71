using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;

using Bradanor.SA.Core;
using Bradanor.SA.IO;

namespace Bradanor.SA.Tools
{
	/// <summary>
	/// Performs deformation of each bitmap pixel.
	/// </summary>
	public class FreeFormer : MouseTool, IToolApplicator, IDisposable
	{
		#region Constructors and Destructors
		
		/// <summary>
		/// Initializes an instance of this class with the default values.
		/// </summary>
		public FreeFormer()
		{
			this.m_circleRegion = new Region();
			this.Radius = 32;
			this.Intension = 0.5f;
			WorkArea.Instance.Cursor = new Cursor(this.GetType(), "FreeFormer.cur");
			WorkArea.Instance.LockLayers = true;
		}

		#endregion // Constructors and Destructors
				
		#region Helper Methods

		/// <summary>
		/// Retrieves a convolution mask and quadrant of the displaying region.
		/// </summary>
		/// <param name="Fdx">Abscceissa.</param>
		/// <param name="Fdy">Ordinate.</param>
		/// <param name="quadrant">Specifies the quadrant context.</param>
		/// <returns></returns>
		protected int[] GetKernel(double Fdx, double Fdy, ref int quadrant)
		{		
			// Transformation masks
			int[] t1 = new int[] { 0, 90, 0, 0, 10, 0, 0, 0, 0 };
			// Each mask weights the centre at 10 and one neighbour at 90 (out of 100), so pixels
			// are pulled from that neighbour. The four masks differ only in which neighbour is
			// used.
			int[] t2 = new int[] { 0, 0, 0, 0, 10, 0, 0, 90, 0 };
			int[] t3 = new int[] { 0, 0, 0, 0, 10, 90, 0, 0, 0 };
			int[] t4 = new int[] { 0, 0, 0, 90, 10, 0, 0, 0, 0 };
			// Initialize with default value
			quadrant = 0;
			// Check xy quad
			if (Fdx > 0) 
			{		
				// Check Y quad
				if (Fdy > 0) 
				{ 
					quadrant = 4;
					// Returns the mask for the main axis of the drag: horizontal when |dx| >=
					// |dy|, vertical otherwise. The quadrant decides which way the scan loops run.
					if (Math.Abs(Fdx) >= Math.Abs(Fdy))  return t4;
					return t1;
				}      
				// Check y quad
				quadrant = 1;
				if (Math.Abs(Fdx) >= Math.Abs(Fdy)) return t4;
				return t2;
			}
			// Check Xy quad
			if (Fdy > 0) 
			{
				quadrant = 3;
				if (Math.Abs(Fdx) >= Math.Abs(Fdy)) return t3;
				return t1; 
			}
			// Check XY quad
			quadrant = 2; 
			if (Math.Abs(Fdx) >= Math.Abs(Fdy)) return t3;
			return t2; 
		}
		
		/// <summary>
		/// Performs image distortion filter for the specified image.
		/// </summary>
		/// <param name="bmp">Image to be applied to filter.</param>
		/// <returns></returns>
		protected Bitmap Transform(Bitmap bmp)
		{			
			// Compute the drag direction
			double Fdx = m_toolCenter.X - m_prevPoint.X;
			double Fdy = m_toolCenter.Y - m_prevPoint.Y;
			// Normalize direction
			double Fi = Math.Sqrt(Fdx * Fdx + Fdy * Fdy);
			// A drag of zero length has no direction, so nothing is done and null is returned.
			if(Fi == 0) return null;
			Fdx /= Fi;
			Fdy /= Fi;
			// Lock the bed for work
			BitmapData data = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), ImageLockMode.ReadWrite, bmp.PixelFormat);
			// Retrieve convolution mask (kernel)
			int quadrant = 0;
			int[] pfCoeff = GetKernel(Fdx, Fdy, ref quadrant);
			// Calculate displaying region (depend on cursor direction)
			int iOrgX = 0;
			int iOrgY = 0;
			int nI = 0, nK = 0;
			int nM = 0;
			// Perform image distortion with respect to quadrand values
			int tmpKernelW = 100;

			switch (quadrant)
			{
				case 1: 
					// The scan box is Radius wide, placed half a radius away from the center. The
					// loop order of each case scans away from the drag direction, so in-place
					// filtering does not re-smear pixels that were just moved.
					iOrgX = this.m_toolCenter.X + (Radius / 2);
					iOrgY = this.m_toolCenter.Y - (Radius / 2);
					for (nI = 0; nI < Radius; ++nI)
						for (nK = Radius; nK > 0; --nK) 
						{
							if (iOrgX - Radius + nK >= 0 && iOrgY + nI >= 0 && iOrgX - Radius + nK < bmp.Width &&
								iOrgY + nI < bmp.Height)
							{
								// The circular mask is used only for radius 10 and up; smaller
								// brushes act on the full square.
								if (Radius < 10 || m_circleRegion.IsVisible(nK, nI)) ToolHelper.FilterA(data, iOrgX - Radius + nK,
									iOrgY + nI, pfCoeff, 3, tmpKernelW, nM);
							}
						}
					break;
				case 2:
					iOrgX = this.m_toolCenter.X - (Radius / 2);
					iOrgY = this.m_toolCenter.Y - (Radius / 2); 
					for (nI = 0; nI < Radius; ++nI)
						for (nK = 0; nK < Radius; ++nK) 
						{
							if (iOrgX + nK >= 0 && iOrgY + nI >= 0 && iOrgX + nK < bmp.Width &&
								iOrgY + nI < bmp.Height)
							{
								if (Radius < 10 || m_circleRegion.IsVisible(nK, nI)) ToolHelper.FilterA(data, iOrgX + nK,
									iOrgY + nI, pfCoeff, 3, tmpKernelW, nM);
							}
						}
					break;
				case 3:
					iOrgX = this.m_toolCenter.X - (Radius / 2);
					iOrgY = this.m_toolCenter.Y + (Radius / 2);
					for (nK = Radius; nK > 0; --nK)
						for (nI = 0; nI < Radius; ++nI) 
						{
							if (iOrgX + nI >= 0 && iOrgY - Radius + nK >= 0 && iOrgX + nI < bmp.Width &&
								iOrgY - Radius + nK < bmp.Height)
							{
								if (Radius < 10 || m_circleRegion.IsVisible(nI, nK)) ToolHelper.FilterA(data, iOrgX + nI,
									iOrgY - Radius + nK, pfCoeff, 3, tmpKernelW, nM);
							}
						}
					break;
				case 4:
					iOrgX = this.m_toolCenter.X + (Radius / 2);
					iOrgY = this.m_toolCenter.Y + (Radius / 2);
					for (nK = Radius; nK > 0; --nK)
						for (nI = Radius; nI > 0; --nI)
						{
							if (iOrgX - Radius + nI >= 0 && iOrgY - Radius + nK >= 0 && iOrgX - Radius + nI < bmp.Width &&
						        iOrgY - Radius + nK < bmp.Height)
							{
								if (Radius < 10 || m_circleRegion.IsVisible(nI, nK)) ToolHelper.FilterA(data, iOrgX - Radius + nI,
									iOrgY - Radius + nK, pfCoeff, 3, tmpKernelW, nM);
							}
						}
					break;
			}  
			bmp.UnlockBits(data);
			return bmp;
		}
		
		#endregion // Helper Methods

		#region Event Handling
		
		/// <summary>
		/// Initializes tool's internal values to their defaults.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected override void ToolMouseDown(object sender, MouseEventArgs e)
		{
			base.ToolMouseDown(sender, e);

			if (WorkArea.Instance.HasActiveLayer) 
			{
				Update();
				WorkArea.Instance.ActiveLayer.SetDefaultOptions();
			}
		}

		/// <summary>
		/// Checks for tool to work.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected override void ToolMouseMove(object sender, MouseEventArgs e)
		{
			base.ToolMouseMove(sender, e);

			WorkArea WA = WorkArea.Instance;
			if (WA.HasActiveLayer && this.ToolStarted)
			{
				double Fdx = this.m_toolCenter.X - this.m_prevPoint.X;
				double Fdy = this.m_toolCenter.Y - this.m_prevPoint.Y;
				double Fi = Math.Sqrt(Fdx * Fdx + Fdy * Fdy);
				// Updates only after the pointer has moved far enough. For example, with Radius 32
				// and Intension 0.5 the step is (1 - 0.5) * 32 / 2 = 8 pixels; at Intension 1
				// every move counts.
				if(Fi >= (1.0f - this.Intension) * this.Radius / 2)
				{
					Update();
					this.m_prevPoint = this.m_toolCenter;
				}
			}
		}
		
		/// <summary>
		/// Finalize current tool's action.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected override void ToolMouseUp(object sender, MouseEventArgs e)
		{
			base.ToolMouseUp(sender, e);

			if (WorkArea.Instance.HasActiveLayer) 
			{ 
				WorkArea.Instance.ActiveLayer.OriginalImage = WorkArea.Instance.ActiveLayer.PaintImage;
			}
		}

		#endregion // Event Handling
		
		#region Properties

		/// <summary>
		/// Gets/Sets a value indicating the tools intension.
		/// </summary>
		public float Intension
		{
			get { return this.m_fIntesion; }
			set 
			{
				// Values outside 0.01 to 1 are ignored and the previous value is kept.
				if (value >= 0.01f && value <= 1.0f) 
				{
					this.m_fIntesion = value;
				}
			}
		}
		
		/// <summary>
		/// Gets/Sets the radius value of the brush.
		/// </summary>
		public int Radius
		{
			get { return this.m_nRadius; }
			set 
			{
				if(this.m_nRadius != value) 
				{
					this.m_nRadius = value;
					GraphicsPath gp = new GraphicsPath();
                    gp.AddEllipse(0, 0, value, value);
					// The ellipse is Radius x Radius from (0,0), matching the loop indices in
					// Transform. The region it replaces is not disposed here.
					this.m_circleRegion = new Region(gp);
				}
			}
		}

		#endregion // Properties
		 
		#region IToolApplicator Members
		
		/// <summary>
		/// Gets the updated bitmap with tool effect.
		/// </summary>
		public void Update()
		{
			WorkArea WA = WorkArea.Instance;
			if (WA.HasActiveLayer)
			{
				// Smudging is refused on layers that are not hair or beard, and the form is asked
				// to show a hint.
				if (!WA.ActiveLayer.PartInfo.IsHair() && !WA.ActiveLayer.PartInfo.IsBeard()) 
				{
					Form parent = WA.FindForm();
					if(parent != null && parent is IActionNotify) 
					{
						((IActionNotify)parent).ShowHint(WA.Localizer.GetHint(XmlNodes.sa2_ff_template_warning));
					}
					return;
				}
				this.Transform((Bitmap)WA.ActiveLayer.PaintImage);
				WA.Invalidate(Rectangle.Round(WA.ActiveLayer.DisplayRectangle), false);
			}
		}
		
		public new void Dispose()
		{
			base.Dispose();
			// The region is disposed and nulled, so this tool must not be used after Dispose.
			this.m_circleRegion.Dispose();
			this.m_circleRegion = null;
			
			WorkArea WA = WorkArea.Instance;
			if(WA != null) 
			{
				if(WA.HasActiveLayer) 
				{
					WA.ActiveLayer.BaseImage = WA.ActiveLayer.OriginalImage;
				}
				WA.ResetCapturedLayers();
			}
		}

		#endregion // IToolApplicator Members

		#region Private Members
		
		private int m_nRadius;
		private Region m_circleRegion;
		private float m_fIntesion;

		#endregion // Private Members
	}
}
