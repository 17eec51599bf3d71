using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;

using Bradanor.SA.Core;

namespace Bradanor.SA.Tools
{
	/// <summary>
	/// Provides rotate operation for selected or all layers.
	/// </summary>
	public class Rotator : IToolApplicator, IDisposable
	{
		#region Constructors and Destructors
		
		/// <summary>
		/// Initializes object with default values.
		/// </summary>
		public Rotator()
		{
			// The rectangles are snapshots taken when the tool was created. Every rotation starts
			// from them, so angles do not build up across Updates.
			this.m_layRects = new SortedList();
			this.m_bound = RectangleF.Empty;
			foreach(Layer lay in WorkArea.Instance.Layers) 
			{
				// Layers are keyed by GetHashCode, so two layers with the same hash code throw on
				// Add.
				this.m_layRects.Add(lay.GetHashCode(), lay.DisplayRectangle);
			}
			this.AllLayers = false;
			this.Angle = 0.0f;
			WorkArea.Instance.LockLayers = true;
		}

		#endregion // Constructors and Destructors

		#region IToolApplicator Members

		/// <summary>
		/// Starts rotate operation.
		/// </summary>
		public void Update()
		{
			WorkArea WA = WorkArea.Instance;
			// Compute the transformation bound
			this.m_bound = RectangleF.Empty;
			RectangleF r;
			foreach(Layer lay in WA.Layers) 
			{
				if((this.AllLayers || lay.Selected || lay.Focused) && this.m_layRects.ContainsKey(lay.GetHashCode())) 
				{
					r = (RectangleF)this.m_layRects[lay.GetHashCode()];
					if(this.m_bound.IsEmpty) 
							this.m_bound = r;
					else this.m_bound = RectangleF.Union(this.m_bound, r);
				}
			}
			// Make transformation
			RectangleF r0;
			if(this.AllLayers) 
			{
				foreach(Layer lay in WA.Layers) 
				{
					if(this.m_layRects.ContainsKey(lay.GetHashCode())) 
					{
						r0 = (RectangleF)this.m_layRects[lay.GetHashCode()];
						this.RotateLayer(lay, this.Angle, r0);
					}
				}
			}
			else 
			{ 
				foreach(Layer lay in WA.Layers) 
				{
					if(lay.Selected || lay.Focused) 
					{
						if(this.m_layRects.ContainsKey(lay.GetHashCode()))
						{
							r0 = (RectangleF)this.m_layRects[lay.GetHashCode()];
							this.RotateLayer(lay, this.Angle, r0);
						}
					}
				}
			}
			// Update events and view
			WA.OnAddUndoEvent(EventArgs.Empty);
			WA.Invalidate();
		}

		/// <summary>
		/// Releases allocated resources.
		/// </summary>
		public void Dispose()
		{
			WorkArea WA = WorkArea.Instance;
			RectangleF rd0;
			foreach(Layer lay in WA.Layers) 
			{
				if(this.m_layRects.ContainsKey(lay.GetHashCode()))
				{
					rd0 = (RectangleF)this.m_layRects[lay.GetHashCode()];
					// Layers whose rectangle changed get OriginalImage as their new base; unmoved
					// layers are left alone.
					if(!lay.DisplayRectangle.Equals(rd0)) lay.BaseImage = lay.OriginalImage;
				}
			}
			this.m_layRects.Clear();
			WA.LockLayers = false;
		}

		#endregion // IToolApplicator Members

		#region Event Handling

		/// <summary>
		/// Updates the bound of the selected layers.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void workArea_SelectedBoundChangedEvent(object sender, EventArgs e)
		{
		}

		#endregion // Event Handling
	
		#region Helper methods

		private RectangleF GetRotRectBound(float angle, RectangleF rect)
		{
			Matrix tMat = new Matrix();
			// Returns the axis-aligned box around rect after rotating it about its own centre. For
			// example, a 10x20 rectangle turned 90 degrees gives a 20x10 box.
			tMat.RotateAt(angle, new PointF(rect.Left + rect.Width / 2, rect.Top + rect.Height / 2));
			GraphicsPath gp = new GraphicsPath();
			gp.AddRectangle(rect);
			gp.Transform(tMat);
			tMat.Dispose();
			// Retrieve resuit
			rect = gp.GetBounds();
			gp.Dispose();
			return rect;
		}

		/// <summary>
		/// Computes the position of the rotated rect.
		/// </summary>
		/// <param name="rc"></param>
		/// <param name="angle"></param>
		/// <param name="bound"></param>
		/// <returns></returns>
		private RectangleF RotateRectInBound(RectangleF rc, float angle, RectangleF bound)
		{
			Matrix tMat = new Matrix();
			// Set transform image
			tMat.Translate(-bound.Left, -bound.Top);
			tMat.RotateAt(angle, new PointF(bound.Width / 2, bound.Height / 2), MatrixOrder.Append);
			tMat.Translate(bound.Left, bound.Top, MatrixOrder.Append);
			// Perform transformation
			GraphicsPath hp = new GraphicsPath();
			hp.AddRectangle(rc);
			hp.Transform(tMat);
			tMat.Dispose();
			// Retrieve resuit
			rc = hp.GetBounds();
			hp.Dispose();
			return rc;
		}

		/// <summary>
		/// Starts a rotation of the image.
		/// </summary>
		/// <param name="angle"></param>
		/// <param name="img"></param>
		/// <returns></returns>
		private Image RotateImage(float angle, Image img)
		{
			Matrix tMat = new Matrix();
			Rectangle rc = new Rectangle(0, 0, img.Width, img.Height);
			RectangleF rd = this.GetRotRectBound(angle, rc);
			// Create resul mask
			int nWidth  = rd.Width < 1 ? 1 : (int)rd.Width;
			int nHeight = rd.Height < 1 ? 1 : (int)rd.Height;
			Image ret = new Bitmap(nWidth, nHeight);
			Graphics g = Graphics.FromImage(ret);
			// Set transform image
			tMat.Reset();
			tMat.RotateAt(angle, new Point(img.Width / 2, img.Height / 2));
			// Shifts the rotated image so the top-left of its bounding box lands at (0,0) in the
			// new bitmap.
			tMat.Translate(rc.X - rd.X, rc.Y - rd.Y, MatrixOrder.Append);
			g.Transform = tMat;
			// Perform transformation 
			g.DrawImage(img, 0, 0);
			tMat.Dispose();
			g.Dispose();
			// Return result
			return ret;
		}

		/// <summary>
		/// Helper function.
		/// </summary>
		/// <param name="layer"></param>
		/// <param name="angle"></param>
		/// <param name="rect"></param>
		private void RotateLayer(Layer layer, float angle, RectangleF rect)
		{
			// Nothing is done while the bound is empty, which happens when no layer is selected,
			// focused, or included by AllLayers.
			if(layer.OriginalImage != null && !this.m_bound.IsEmpty)
			{
				// Save operation for undo
				layer.AddUndo();
				// Force to invoke redraw
				RectangleF rcTemp = this.GetRotRectBound(angle, rect);
				RectangleF rdTemp = this.RotateRectInBound(rect, angle, this.m_bound);
				// The position comes from rotation around the group bound, while the size comes
				// from the layer's own rotated box.
				layer.DisplayRectangle = new RectangleF(rdTemp.Left, rdTemp.Top, rcTemp.Width, rcTemp.Height);
				// Rotate image
				layer.OriginalImage = this.RotateImage(angle, layer.BaseImage);
				layer.Angle = this.Angle;
			}
		}

		#endregion // Helper Methods
	
		#region Properties

		/// <summary>
		/// Determines what layers must be rotated.
		/// </summary>
		public bool AllLayers
		{
			get { return this.m_bAllLayers; }
			set { this.m_bAllLayers = value; }
		}

		/// <summary>
		/// Gets/Sets angle of rotation.
		/// </summary>
		public float Angle
		{
			get { return this.m_fAngle; }
			set	{ this.m_fAngle = value; }
		}

		#endregion // Properties

		#region Private Members		

		private SortedList m_layRects;
		private bool  m_bAllLayers;
		private float m_fAngle;
		private RectangleF m_bound;

		#endregion // Private Members
	}
}
