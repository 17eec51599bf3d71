using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace Bradanor.SA.Gui
{
	/// <summary>
	/// Item tile of a GroupsView: the icon ImageIndex from the view's image list for its state,
	/// with its text placed as the view's TextAlign says. A click reports the item's index.
	/// </summary>
	public class GroupsItem : Control
	{
		public enum ItemState
		{
			Normal,
			Hover,
			Pressed
		}

		private ItemState m_eState = ItemState.Normal;
		private int m_nImageIndex = -1;

		public GroupsItem()
		{
			SetStyle(ControlStyles.DoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor | ControlStyles.ResizeRedraw, true);
			BackColor = Color.Transparent;
			Cursor = Cursors.Hand;
		}

		public ItemState GroupsItemState
		{
			get { return m_eState; }
			set
			{
				if (m_eState != value)
				{
					m_eState = value;
					Invalidate();
				}
			}
		}

		public int ImageIndex
		{
			get { return m_nImageIndex; }
			set { m_nImageIndex = value; Invalidate(); }
		}

		private GroupsView View
		{
			get { return Parent as GroupsView; }
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			GroupsView view = View;
			ImageList list = null;
			if (view != null)
			{
				if (m_eState == ItemState.Pressed)
					list = view.DownImageList;
				else if (m_eState == ItemState.Hover)
					list = view.HoverImageList;
				if (list == null || m_nImageIndex >= list.Images.Count)
					list = view.NormalImageList;
			}
			int textHeight = Font.Height + 2;
			bool textTop = view != null && view.TextAlign == GroupsView.IconTextAlignment.IconTextAlignTop;
			Rectangle textRect = new Rectangle(0, textTop ? 0 : Height - textHeight, Width, textHeight);
			if (list != null && m_nImageIndex >= 0 && m_nImageIndex < list.Images.Count)
			{
				Image img = list.Images[m_nImageIndex];
				Rectangle imgRect = new Rectangle((Width - img.Width) / 2, textTop ? textHeight : 0, img.Width, img.Height);
				if (!Enabled)
					ControlPaint.DrawImageDisabled(e.Graphics, img, imgRect.X, imgRect.Y, BackColor);
				else if (view.UseTransparency)
				{
					ColorMatrix matrix = new ColorMatrix();
					matrix.Matrix33 = view.TransparentAlpha / 255f;
					using (ImageAttributes attr = new ImageAttributes())
					{
						attr.SetColorMatrix(matrix);
						e.Graphics.DrawImage(img, imgRect, 0, 0, img.Width, img.Height, GraphicsUnit.Pixel, attr);
					}
				}
				else
					e.Graphics.DrawImage(img, imgRect);
			}
			else if (m_eState != ItemState.Normal)
				ControlPaint.DrawBorder(e.Graphics, ClientRectangle, ForeColor, ButtonBorderStyle.Dotted);
			StringFormat fmt = new StringFormat();
			fmt.Alignment = StringAlignment.Center;
			fmt.LineAlignment = StringAlignment.Center;
			using (SolidBrush brush = new SolidBrush(Enabled ? ForeColor : SystemColors.GrayText))
				e.Graphics.DrawString(Text, Font, brush, textRect, fmt);
			fmt.Dispose();
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			Invalidate();
		}

		protected override void OnMouseEnter(EventArgs e)
		{
			if (m_eState == ItemState.Normal)
				GroupsItemState = ItemState.Hover;
			base.OnMouseEnter(e);
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			if (m_eState == ItemState.Hover)
				GroupsItemState = ItemState.Normal;
			base.OnMouseLeave(e);
		}

		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			GroupsView view = View;
			if (view != null)
			{
				view.ResetItems();
				GroupsItemState = ItemState.Pressed;
				view.OnItemClickEvent(new GroupsView.ItemClickEventArgs(view.ItemIndex(this)));
			}
		}
	}
}
