// Stand-in for the Windows API (user32, gdi32, comctl32), which does not exist under Mono.
// Regions are built from a GraphicsPath (the IntPtr form through Region.GetHrgn, which
// Region.FromHrgn accepts), window calls go through Control.FromHandle, and the rest does nothing
// where there is nothing to do.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Bradanor.SA.Core
{
	public class NativeMethods
	{
		public const int SW_RESTORE = 9;
		private const int SWP_NOSIZE = 0x0001;
		private const int SWP_NOMOVE = 0x0002;

		/// <summary>
		/// Rounded rectangle from (left, top) to (right, bottom); the ellipse of the corners is
		/// width x height, as in gdi32.
		/// </summary>
		public static Region CreateRoundRectRgn(Rectangle rect, int width, int height)
		{
			GraphicsPath path = new GraphicsPath();
			int w = Math.Min(Math.Max(width, 1), Math.Max(rect.Width, 1));
			int h = Math.Min(Math.Max(height, 1), Math.Max(rect.Height, 1));
			path.AddArc(rect.Left, rect.Top, w, h, 180, 90);
			path.AddArc(rect.Right - w, rect.Top, w, h, 270, 90);
			path.AddArc(rect.Right - w, rect.Bottom - h, w, h, 0, 90);
			path.AddArc(rect.Left, rect.Bottom - h, w, h, 90, 90);
			path.CloseFigure();
			Region region = new Region(path);
			path.Dispose();
			return region;
		}

		public static IntPtr CreateRoundRectRgn(int left, int top, int right, int bottom, int width, int height)
		{
			using(Region region = CreateRoundRectRgn(Rectangle.FromLTRB(left, top, right, bottom), width, height))
			using(Bitmap bmp = new Bitmap(1, 1))
			using(Graphics g = Graphics.FromImage(bmp))
			{
				return region.GetHrgn(g);
			}
		}

		/// <summary>
		/// The handles given out here are regions from Region.GetHrgn, which Region.ReleaseHrgn frees.
		/// </summary>
		public static bool DeleteObject(IntPtr hObject)
		{
			using(Region region = new Region())
				region.ReleaseHrgn(hObject);
			return true;
		}

		public static int SendMessage(IntPtr hWnd, int msg, int wParam, int lParam)
		{
			return 0;
		}

		public static int SendMessage(IntPtr hWnd, int msg, int wParam, ref TOOLINFO lParam)
		{
			return 0;
		}

		public static bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int x, int y, int cx, int cy, int flags)
		{
			Control ctrl = Control.FromHandle(hWnd);
			if(ctrl == null)
				return false;

			if((flags & SWP_NOMOVE) == 0)
				ctrl.Location = new Point(x, y);
			if((flags & SWP_NOSIZE) == 0)
				ctrl.Size = new Size(cx, cy);
			return true;
		}

		public static bool ClientToScreen(IntPtr hWnd, ref POINT point)
		{
			Control ctrl = Control.FromHandle(hWnd);
			if(ctrl == null)
				return false;

			Point screen = ctrl.PointToScreen(new Point(point.x, point.y));
			point.x = screen.X;
			point.y = screen.Y;
			return true;
		}

		public static bool GetClientRect(IntPtr hWnd, ref RECT rect)
		{
			Control ctrl = Control.FromHandle(hWnd);
			if(ctrl == null)
				return false;

			rect.left = 0;
			rect.top = 0;
			rect.right = ctrl.ClientSize.Width;
			rect.bottom = ctrl.ClientSize.Height;
			return true;
		}

		/// <summary>
		/// There is no native image list behind the handle, so no icon.
		/// </summary>
		public static IntPtr ImageList_GetIcon(IntPtr himl, int index, int flags)
		{
			return IntPtr.Zero;
		}

		public static bool ShowScrollBar(IntPtr hWnd, int bar, int show)
		{
			return Control.FromHandle(hWnd) != null;
		}

		public static bool ShowWindow(IntPtr hWnd, int cmdShow)
		{
			Control ctrl = Control.FromHandle(hWnd);
			if(ctrl == null)
				return false;

			Form form = ctrl as Form;
			if(cmdShow == SW_RESTORE && form != null && form.WindowState == FormWindowState.Minimized)
				form.WindowState = FormWindowState.Normal;
			ctrl.Visible = true;
			return true;
		}

		public static bool BringWindowToTop(IntPtr hWnd)
		{
			Control ctrl = Control.FromHandle(hWnd);
			if(ctrl == null)
				return false;

			ctrl.BringToFront();
			return true;
		}
	}
}
