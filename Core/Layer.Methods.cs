using System;
using System.Drawing;
using System.Windows.Forms;

namespace Bradanor.SA.Core
{
	public partial class Layer
	{
		/// <summary>
		/// Recomputes the paint rectangle and the eight grips after the rectangle or the border
		/// changed. Grip order: top-left, top, top-right, right, bottom-right, bottom, bottom-left,
		/// left (as OnMouseMove reads them).
		/// </summary>
		protected void LayerChanged()
		{
			m_paintRect = DisplayRectangle;

			Rectangle r = Rectangle.Round(m_paintRect);
			int s = BorderThickness * 2;
			int cx = r.Left + (r.Width - s) / 2;
			int cy = r.Top + (r.Height - s) / 2;

			m_smallRects = new Rectangle[]
			{
				new Rectangle(r.Left, r.Top, s, s),
				new Rectangle(cx, r.Top, s, s),
				new Rectangle(r.Right - s, r.Top, s, s),
				new Rectangle(r.Right - s, cy, s, s),
				new Rectangle(r.Right - s, r.Bottom - s, s, s),
				new Rectangle(cx, r.Bottom - s, s, s),
				new Rectangle(r.Left, r.Bottom - s, s, s),
				new Rectangle(r.Left, cy, s, s)
			};
		}

		/// <summary>
		/// While the mouse is captured, moves the layer (RB_MOVE) or resizes it by the grip being
		/// dragged, from the last click position to the mouse. Corner grips keep the aspect ratio.
		/// </summary>
		protected void MoveResizeIfPossible(MouseEventArgs e)
		{
			if(m_prevClick.IsEmpty || m_currBorder == RESIZE_BORDER.RB_NONE)
				return;

			float dx = e.X - m_prevClick.X;
			float dy = e.Y - m_prevClick.Y;
			if(dx == 0 && dy == 0)
				return;

			if(m_currBorder == RESIZE_BORDER.RB_MOVE)
			{
				Location = new PointF(Location.X + dx, Location.Y + dy);
				m_prevClick = new PointF(e.X, e.Y);
				InvalidateEx();
				return;
			}

			if(!NormalizeResize(ref dx, ref dy))
				return;

			RectangleF r = DisplayRectangle;
			float left = r.Left, top = r.Top, right = r.Right, bottom = r.Bottom;
			switch(m_currBorder)
			{
				case RESIZE_BORDER.RB_TOPLEFT:		left += dx; top += dy; break;
				case RESIZE_BORDER.RB_TOP:			top += dy; break;
				case RESIZE_BORDER.RB_TOPRIGHT:		right += dx; top += dy; break;
				case RESIZE_BORDER.RB_RIGHT:		right += dx; break;
				case RESIZE_BORDER.RB_BOTTOMRIGHT:	right += dx; bottom += dy; break;
				case RESIZE_BORDER.RB_BOTTOM:		bottom += dy; break;
				case RESIZE_BORDER.RB_BOTTOMLEFT:	left += dx; bottom += dy; break;
				case RESIZE_BORDER.RB_LEFT:			left += dx; break;
			}

			// A layer is never made smaller than its grips.
			float min = BorderThickness * 2 + 1;
			if(right - left < min || bottom - top < min)
				return;

			DisplayRectangle = RectangleF.FromLTRB(left, top, right, bottom);
			m_prevClick = new PointF(e.X, e.Y);
			InvalidateEx();
		}
	}
}
