using System;
using System.Drawing;
using System.Windows.Forms;

namespace Bradanor.SA.Gui
{
	/// <summary>
	/// Shows an image at 1:1 from ImageLeftCorner on; dragging with the left button pans it.
	/// </summary>
	public class PreviewBox : Control
	{
		private Image m_image;
		private Point m_leftCorner = Point.Empty;
		private Point m_dragStart;
		private Point m_dragCorner;
		private bool m_bDragging;

		public PreviewBox()
		{
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint |
				ControlStyles.DoubleBuffer | ControlStyles.ResizeRedraw, true);
		}

		public Image Image
		{
			get { return m_image; }
			set
			{
				m_image = value;
				ImageLeftCorner = m_leftCorner;
			}
		}

		/// <summary>
		/// Image point shown at the top-left of the box, kept within the image.
		/// </summary>
		public Point ImageLeftCorner
		{
			get { return m_leftCorner; }
			set
			{
				if (m_image != null)
				{
					value.X = Math.Max(0, Math.Min(value.X, m_image.Width - ClientSize.Width));
					value.Y = Math.Max(0, Math.Min(value.Y, m_image.Height - ClientSize.Height));
				}
				m_leftCorner = value;
				Invalidate();
			}
		}

		/// <summary>
		/// Puts the centre of the image in the middle of the box.
		/// </summary>
		public void CenterPreviewImage()
		{
			if (m_image != null)
				ImageLeftCorner = new Point((m_image.Width - ClientSize.Width) / 2,
					(m_image.Height - ClientSize.Height) / 2);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (m_image == null)
				return;
			// An image smaller than the box is centred in it.
			int x = Math.Max(0, (ClientSize.Width - m_image.Width) / 2);
			int y = Math.Max(0, (ClientSize.Height - m_image.Height) / 2);
			Rectangle src = new Rectangle(m_leftCorner.X, m_leftCorner.Y,
				Math.Min(m_image.Width, ClientSize.Width), Math.Min(m_image.Height, ClientSize.Height));
			e.Graphics.DrawImage(m_image, new Rectangle(x, y, src.Width, src.Height), src, GraphicsUnit.Pixel);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left && m_image != null)
			{
				m_bDragging = true;
				m_dragStart = new Point(e.X, e.Y);
				m_dragCorner = m_leftCorner;
				Cursor = Cursors.SizeAll;
			}
			base.OnMouseDown(e);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			if (m_bDragging)
				ImageLeftCorner = new Point(m_dragCorner.X - (e.X - m_dragStart.X),
					m_dragCorner.Y - (e.Y - m_dragStart.Y));
			base.OnMouseMove(e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			if (m_bDragging)
			{
				m_bDragging = false;
				Cursor = Cursors.Default;
			}
			base.OnMouseUp(e);
		}
	}
}
