/*
 * Zooms the work area on click: left button zooms in by 0.18 and right button zooms out by 0.18.
 * The starting zoom is read from the refreshed WorkAreaInfo. The Zoom setter clamps the value,
 * rescales every layer through Update, sets the work area's zoom, then scrolls using the cursor's
 * position converted through layer coordinates before and after the change.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Bradanor.SA.Tools
{
	/// <summary>
	/// Summary description for Zoomer.
	/// </summary>
	public class Zoomer : IToolApplicator
	{
		#region Variables
		/// <summary>
		/// 
		/// </summary>
		private double m_dZoom;
		/// <summary>
		/// 
		/// </summary>
		private Bradanor.SA.Core.WorkArea m_workArea = null;
		#endregion
		#region Constructors
		/// <summary>
		/// 
		/// </summary>
		public Zoomer()
		{
			m_workArea = Bradanor.SA.Core.WorkArea.Instance;

			// The info is refreshed before its zoom is read.
			Bradanor.SA.Core.WorkArea.Instance.UpdateWorkAreaInfo();
			Bradanor.SA.IO.WorkAreaInfo info = Bradanor.SA.Core.WorkArea.Instance.WorkAreaInfo;
			m_dZoom = info.m_dZoom;
			
			Bradanor.SA.Core.WorkArea.Instance.Cursor = new Cursor(this.GetType(), "zoom.cur");

			Bradanor.SA.Core.WorkArea.Instance.MouseUp += new MouseEventHandler(ZoomMouseUp);
			m_workArea.LockLayers = true;
		}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ZoomMouseUp(object sender, MouseEventArgs e)
		{
			switch (e.Button)
			{
				case MouseButtons.Left:
					// From 1.0, one left click gives 1.18; other buttons are ignored.
					Zoom += .18;
					break;
				case MouseButtons.Right:
					Zoom -= .18;
					break;
			}
		}
		#endregion
		#region Properties
		/// <summary>
		/// 
		/// </summary>
		public double Zoom
		{
			get
			{
				return m_dZoom;
			}
			set
			{
				// The comparison runs before clamping, so a click at 8.0 asks for 8.18, is clamped
				// back to 8.0, and layout and scrolling still rerun.
				if (value != m_dZoom)
				{
					if (value > 8.0)
						value = 8.0;
					else if (value < 1.0 / 6.0)
						value = 1.0 / 6.0;

					m_dZoom = value;
					Update();
					
					

					Point locMouse = Bradanor.SA.Core.WorkArea.Instance.PointToClient(Cursor.Position);
					// Converted to layer coordinates while the old zoom is still in effect, then
					// back after the new zoom is set, to scroll relative to the same layer point.
					locMouse = m_workArea.WorkAreaToLayer(locMouse);

					m_workArea.Zoom = m_dZoom;

					locMouse = m_workArea.LayerToWorkArea(locMouse);
		
					m_workArea.Scroll(false, m_workArea.XOffsetWCenter - locMouse.X);
					m_workArea.Scroll(true, m_workArea.YOffsetWCenter - locMouse.Y);
					m_workArea.OnAlignScrolls(new EventArgs());
				}
			}
		}
		#endregion
		#region Methods
		/// <summary>
		/// 
		/// </summary>
		public void Update()
		{
			// Each layer's size and location are converted with the old zoom, then converted back
			// with the new zoom set for the moment. The old zoom is restored after each layer, so
			// every layer converts the same way and the setter's cursor conversion still uses it.
			double oldZoom = m_workArea.WorkAreaInfo.m_dZoom;
			foreach (Bradanor.SA.Core.Layer l in m_workArea.Layers)
			{
				SizeF sF = m_workArea.WorkAreaToLayer(l.Size);
				
				PointF p = m_workArea.WorkAreaToLayer(l.Location);

				m_workArea.WorkAreaInfo.m_dZoom = m_dZoom;

				l.Location = m_workArea.LayerToWorkArea(p);


				l.Size = m_workArea.LayerToWorkArea(sF);
				
				m_workArea.WorkAreaInfo.m_dZoom = oldZoom;
				l.ResetCapture();
			}
		}
		/// <summary>
		/// 
		/// </summary>
		public void Dispose()
		{
			Bradanor.SA.Core.WorkArea.Instance.MouseUp -= new MouseEventHandler(ZoomMouseUp);
		}
		#endregion
	}
}
