/*
 * Shows snapshot items as a vertical strip between an up button and a down button, and shows only
 * as many items as fit, starting at m_nFirst. AddSnapshot, deletion and the scroll buttons change
 * the item list or m_nFirst and then call ArrangeItems. ArrangeItems clamps m_nFirst, positions
 * the buttons and the visible items, and enables each button only when scrolling that way is
 * possible. One shared context menu serves every item, and its SourceControl tells which item to
 * delete. Big-image hover events from the items are passed on through the strip's own events.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Bradanor.SA.IO;

namespace Bradanor.SA.Gui
{
	/// <summary>
	/// Vertical strip of SnapShotItems, oldest at the top, scrolled with upBtn and downBtn. A
	/// click on an item reports its work area; an item's context menu deletes it.
	/// </summary>
	public class SnapShot : Panel
	{
		/// <summary>
		/// Overwritten by each new strip, so Instance refers to the strip that was created last.
		/// </summary>
		private static SnapShot m_instance;
		public SkinButton upBtn = new SkinButton();
		public SkinButton downBtn = new SkinButton();
		private ArrayList m_items = new ArrayList();
		/// <summary>
		/// Index of the topmost visible item.
		/// </summary>
		private int m_nFirst = 0;
		private Image m_separatorSkin;
		private ContextMenu m_menu = new ContextMenu();
		private MenuItem m_deleteMenu = new MenuItem();
		private const int ButtonHeight = 16;
		private const int Gap = 6;

		public delegate void SnapShotClickHandler(object sender, SnapShotEventArgs args);
		public event SnapShotClickHandler SnapShotClick;
		public event SnapShotItem.ShowBigImageHandler ShowBigImage;
		public event SnapShotItem.HideBigImageHandler HideBigImage;
		public delegate void SnapShotDeletedHandler(object sender, SnapShotItemEventArgs args);
		public event SnapShotDeletedHandler SnapShotDeleted;

		public SnapShot()
		{
			m_instance = this;
			upBtn.Cursor = downBtn.Cursor = Cursors.Hand;
			upBtn.Click += new EventHandler(upBtn_Click);
			downBtn.Click += new EventHandler(downBtn_Click);
			Controls.Add(upBtn);
			Controls.Add(downBtn);
			m_menu.MenuItems.Add(m_deleteMenu);
			m_menu.Popup += new EventHandler(menu_Popup);
			m_deleteMenu.Click += new EventHandler(deleteMenu_Click);
			SetStyle(ControlStyles.DoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
		}

		/// <summary>The strip last created.</summary>
		public static SnapShot Instance
		{
			get { return m_instance; }
		}

		/// <summary>The SnapShotItems, in the order they were added.</summary>
		public ArrayList Items
		{
			get { return m_items; }
		}

		/// <summary>Drawn in the gap between two items.</summary>
		public Image SeparatorSkin
		{
			get { return m_separatorSkin; }
			set { m_separatorSkin = value; Invalidate(); }
		}

		/// <summary>Adds a snapshot of wai; scrollToItem scrolls the strip to show it.</summary>
		public void AddSnapshot(WorkAreaInfo wai, bool scrollToItem)
		{
			SnapShotItem item = new SnapShotItem(wai);
			// The menu is shared by all items; deleteMenu_Click finds the target through
			// SourceControl.
			item.ContextMenu = m_menu;
			item.ShowBigImage += new SnapShotItem.ShowBigImageHandler(item_ShowBigImage);
			item.HideBigImage += new SnapShotItem.HideBigImageHandler(item_HideBigImage);
			m_items.Add(item);
			Controls.Add(item);
			if (scrollToItem)
				m_nFirst = Math.Max(0, m_items.Count - VisibleCount);
			ArrangeItems();
		}

		public void ClearSnapshots()
		{
			foreach (SnapShotItem item in m_items)
			{
				Controls.Remove(item);
				// The item leaves Controls before it is disposed.
				item.Dispose();
			}
			m_items.Clear();
			m_nFirst = 0;
			ArrangeItems();
		}

		/// <summary>
		/// The WorkAreaInfo of every item, read back from its file, with the item's image as its
		/// preview (the file is written without it).
		/// </summary>
		public ArrayList GetSnapshots()
		{
			ArrayList list = new ArrayList();
			foreach (SnapShotItem item in m_items)
			{
				WorkAreaInfo wai = item.WorkAreaInfo;
				if (wai != null)
				{
					// An item whose WorkAreaInfo is null is skipped, so the list can be shorter
					// than Items.
					wai.m_previewImage = item.Image;
					list.Add(wai);
				}
			}
			return list;
		}

		public virtual void OnSnapShotClickEvent(SnapShotEventArgs args)
		{
			if (SnapShotClick != null)
				SnapShotClick(this, args);
		}

		private void item_ShowBigImage(object sender, ShowBigImageEventArgs sbiea)
		{
			if (ShowBigImage != null)
				ShowBigImage(sender, sbiea);
		}

		private void item_HideBigImage(object sender, EventArgs e)
		{
			if (HideBigImage != null)
				HideBigImage(sender, e);
		}

		private void menu_Popup(object sender, EventArgs e)
		{
			// The text is read each time the menu opens, so it follows the current localized
			// string.
			m_deleteMenu.Text = Localizer.Instance.GetString(XmlNodes.DeleteSnapshotMenu);
		}

		private void deleteMenu_Click(object sender, EventArgs e)
		{
			SnapShotItem item = m_menu.SourceControl as SnapShotItem;
			// Guards against a menu opened on some other control and against an item that was
			// already removed.
			if (item == null || !m_items.Contains(item))
				return;
			// Hides the hover preview first, so no big image stays on screen after its item is
			// gone.
			item_HideBigImage(item, EventArgs.Empty);
			m_items.Remove(item);
			Controls.Remove(item);
			ArrangeItems();
			if (SnapShotDeleted != null)
				SnapShotDeleted(this, new SnapShotItemEventArgs(item));
			item.Dispose();
		}

		private void upBtn_Click(object sender, EventArgs e)
		{
			if (m_nFirst > 0)
			{
				m_nFirst--;
				ArrangeItems();
			}
		}

		private void downBtn_Click(object sender, EventArgs e)
		{
			if (m_nFirst + VisibleCount < m_items.Count)
			{
				m_nFirst++;
				ArrangeItems();
			}
		}

		private Size ItemSize
		{
			get
			{
				int w = Math.Max(1, ClientSize.Width - 8);
				// Leaves a 4-pixel margin on each side and uses a 4:3 ratio; client width 108
				// gives items of 100 by 75.
				return new Size(w, Math.Max(1, w * 3 / 4));
			}
		}

		private int VisibleCount
		{
			// Example: height 300 and items 75 high give (300 - 32) / 81 = 3; the result is at
			// least 1 even when nothing fits.
			get { return Math.Max(1, (ClientSize.Height - 2 * ButtonHeight) / (ItemSize.Height + Gap)); }
		}

		private void ArrangeItems()
		{
			Size size = ItemSize;
			// With fewer items than VisibleCount, Count - VisibleCount is negative and first is
			// clamped to 0.
			m_nFirst = Math.Max(0, Math.Min(m_nFirst, m_items.Count - VisibleCount));
			upBtn.SetBounds(0, 0, ClientSize.Width, ButtonHeight);
			downBtn.SetBounds(0, ClientSize.Height - ButtonHeight, ClientSize.Width, ButtonHeight);
			int y = ButtonHeight + Gap / 2;
			for (int i = 0; i < m_items.Count; i++)
			{
				SnapShotItem item = (SnapShotItem)m_items[i];
				// Hidden items keep their old bounds; only the visible ones are moved.
				item.Visible = i >= m_nFirst && i < m_nFirst + VisibleCount;
				if (item.Visible)
				{
					item.SetBounds(4, y, size.Width, size.Height);
					y += size.Height + Gap;
				}
			}
			upBtn.Enabled = m_nFirst > 0;
			downBtn.Enabled = m_nFirst + VisibleCount < m_items.Count;
			Invalidate();
		}

		protected override void OnLayout(LayoutEventArgs levent)
		{
			base.OnLayout(levent);
			ArrangeItems();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (m_separatorSkin == null)
				return;
			int visible = Math.Min(VisibleCount, m_items.Count - m_nFirst);
			// Starts at the bottom of the first visible item (16 + 3 + 75 = 94 in the example
			// above). Each separator is centred in the gap that follows an item, so n visible
			// items get n - 1 separators.
			int y = ButtonHeight + Gap / 2 + ItemSize.Height;
			for (int i = 1; i < visible; i++)
			{
				e.Graphics.DrawImage(m_separatorSkin, 4, y + (Gap - m_separatorSkin.Height) / 2, ItemSize.Width, m_separatorSkin.Height);
				y += ItemSize.Height + Gap;
			}
		}
	}
}
