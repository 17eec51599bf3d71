using System.Drawing;
using System.Windows.Forms;

using Bradanor.SA.Core;

namespace Bradanor.SA.Tools
{
	public partial class MouseTool
	{
		/// <summary>
		/// Starts the tool: the centre (and previous point) become the cursor in the active
		/// layer's image pixels, the mouse is captured and an undo step is recorded.
		/// </summary>
		protected virtual void ToolMouseDown(object sender, MouseEventArgs e)
		{
			WorkArea WA = WorkArea.Instance;
			if (WA.HasActiveLayer)
			{
				this.m_toolCenter = this.ToLayerPixels(e.Location);
				this.m_prevPoint = this.m_toolCenter;
				WA.Capture = true;
				// The dropper only reads pixels.
				if (!(this is Dropper))
					WA.AddUndo();
			}
		}

		/// <summary>
		/// Follows the cursor while the tool works; the previous point is left to the tools.
		/// </summary>
		protected virtual void ToolMouseMove(object sender, MouseEventArgs e)
		{
			WorkArea WA = WorkArea.Instance;
			if (this.ToolStarted && WA.HasActiveLayer)
			{
				this.m_toolCenter = this.ToLayerPixels(e.Location);
			}
		}

		private Point ToLayerPixels(Point pt)
		{
			Point origin = Rectangle.Round(WorkArea.Instance.ActiveLayer.DisplayRectangle).Location;
			return new Point(pt.X - origin.X, pt.Y - origin.Y);
		}
	}
}
