using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Bradanor.SA.Core;
using Bradanor.SA.IO;

namespace Bradanor.SA.Gui
{
	/// <summary>
	/// Gallery of ThumbItems. Each item sits in a cell panel, the list item of the HMListView
	/// layout, so an item's grandparent is the view. Item indexes follow the order of adding and
	/// count the items hidden by a filter.
	/// </summary>
	public class ThumbView : HMListView, ISupportInitialize
	{
		public delegate void ThumbClickHandler(object sender, ThumbClickEventArgs args);
		public event ThumbClickHandler ThumbClick;

		private ArrayList m_thumbs = new ArrayList();
		private ArrayList m_queue = new ArrayList();
		private bool m_bInitializing = false;
		private SPartInfo m_filter = new SPartInfo(0);
		private ToolTip m_toolTip = new ToolTip();
		private Image m_thumbBackImage;
		private ContentAlignment m_imageAlign = ContentAlignment.MiddleCenter;
		private ContentAlignment m_thumbTextAlign = ContentAlignment.BottomCenter;
		private Color m_startColor = Color.Transparent;
		private Color m_endColor = Color.Transparent;
		private bool m_bLoadFromDirectory = true;
		private bool m_bCheckboxes = false;
		private bool m_bScrollable = true;

		public ThumbView()
		{
			SetStyle(ControlStyles.DoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
			BackgroundImageLayout = ImageLayout.Zoom;
			m_upBtn.EnabledChanged += new EventHandler(ScrollButton_EnabledChanged);
			m_downBtn.EnabledChanged += new EventHandler(ScrollButton_EnabledChanged);
			BorderIndent = 5;
			ItemSize = new Size(64, 64);
			ItemSpacing = 5;
		}

		// The scroll buttons sit over the items' top right corner, so they show only when usable.
		private void ScrollButton_EnabledChanged(object sender, EventArgs e)
		{
			Control button = (Control)sender;
			button.Visible = button.Enabled && m_bScrollable;
		}

		#region Properties
		/// <summary>
		/// Background of every item, which also sets ItemSize. An image too small to hold a picture
		/// inside the item's 6-pixel border (a placeholder) is not used: items keep their plain
		/// background and the default size.
		/// </summary>
		public Image ThumbBackImage
		{
			get { return m_thumbBackImage; }
			set
			{
				m_thumbBackImage = value;
				if (ItemBackImage != null)
					SetItemSize(value.Size);
				foreach (ThumbItem item in m_thumbs)
					item.BackgroundImage = ItemBackImage;
			}
		}

		private Image ItemBackImage
		{
			get { return (m_thumbBackImage != null && m_thumbBackImage.Width > 24 && m_thumbBackImage.Height > 24) ? m_thumbBackImage : null; }
		}

		public ContentAlignment ImageAlign
		{
			get { return m_imageAlign; }
			set { m_imageAlign = value; }
		}

		public ContentAlignment ThumbTextAlign
		{
			get { return m_thumbTextAlign; }
			set { m_thumbTextAlign = value; }
		}

		public Color StartColor
		{
			get { return m_startColor; }
			set { m_startColor = value; Invalidate(); }
		}

		public Color EndColor
		{
			get { return m_endColor; }
			set { m_endColor = value; Invalidate(); }
		}

		public bool ShowHeader
		{
			get { return HeaderHeight > 0; }
			set { HeaderHeight = value ? 20 : 0; }
		}

		/// <summary>True: a click reports the item's file path; false: the item's text.</summary>
		public bool LoadFromDirectory
		{
			get { return m_bLoadFromDirectory; }
			set { m_bLoadFromDirectory = value; }
		}

		public bool Checkboxes
		{
			get { return m_bCheckboxes; }
			set { m_bCheckboxes = value; Invalidate(true); }
		}

		public bool Scrollable
		{
			get { return m_bScrollable; }
			set
			{
				m_bScrollable = value;
				m_upBtn.Visible = value && m_upBtn.Enabled;
				m_downBtn.Visible = value && m_downBtn.Enabled;
			}
		}

		public int ThumbsCount
		{
			get { return m_thumbs.Count; }
		}

		/// <summary>The filter last applied; a type of 0 and no subtypes lets every item pass.</summary>
		public SPartInfo Filter
		{
			get { return m_filter; }
		}
		#endregion

		#region Items
		public int GetItemIndex(ThumbItem item)
		{
			return m_thumbs.IndexOf(item);
		}

		public string GetItemText(int index)
		{
			return ((ThumbItem)m_thumbs[index]).Text;
		}

		public bool IsChecked(int index)
		{
			return ((ThumbItem)m_thumbs[index]).Checked;
		}

		public void CheckItem(int index, bool check)
		{
			((ThumbItem)m_thumbs[index]).Checked = check;
		}

		public ThumbItem.ThumbState GetItemState(int index)
		{
			return ((ThumbItem)m_thumbs[index]).State;
		}

		public void SetItemState(int index, ThumbItem.ThumbState state)
		{
			((ThumbItem)m_thumbs[index]).State = state;
		}

		public void AddItem(Image img, string text, Size size)
		{
			AddItem(img, text, size, null);
		}

		/// <summary>
		/// Adds a copy of img fitted into size (Size.Empty: into the item), so the caller may
		/// dispose img.
		/// </summary>
		public void AddItem(Image img, string text, Size size, string tooltip)
		{
			AddThumb(CopyThumb(img, size, text), text, tooltip, null, null);
			RearrangeItems();
		}

		/// <summary>
		/// Adds the image file at path (a file that does not load is skipped); between BeginInit
		/// and EndInit the files are loaded at EndInit. The item takes the part info of the .hmp
		/// files in parts (of path itself when it is an .hmp), for the filter.
		/// </summary>
		public void AddImageInQueue(string path, string text, string tooltip, params string[] parts)
		{
			m_queue.Add(new object[] { path, text, tooltip, HMFilePart.IsHMPFile(path) ? new string[] { path } : parts });
			if (!m_bInitializing)
				LoadQueue();
		}

		/// <summary>Starts a new batch of items: the old items are removed.</summary>
		public void BeginInit()
		{
			m_bInitializing = true;
			m_queue.Clear();
			ClearItems();
		}

		public void EndInit()
		{
			m_bInitializing = false;
			LoadQueue();
		}

		private void LoadQueue()
		{
			foreach (object[] entry in m_queue)
			{
				Image img = HMImageLoader.ImageFromFile((string)entry[0]);
				if (img == null)
					continue;
				ArrayList infos = new ArrayList();
				foreach (string path in (string[])entry[3])
				{
					HMFilePart part = new HMFilePart();
					if (part.Open(path, true))
					{
						infos.Add(part.PartInfo);
						part.Close();
					}
				}
				AddThumb(CopyThumb(img, Size.Empty, (string)entry[1]), (string)entry[1], (string)entry[2], (string)entry[0], infos.Count > 0 ? infos : null);
				img.Dispose();
			}
			m_queue.Clear();
			RearrangeItems();
		}

		private Image CopyThumb(Image img, Size size, string text)
		{
			if (size.IsEmpty)
			{
				size = new Size(ItemSize.Width - 12, ItemSize.Height - 12);
				// A caption under the image gets a line of its own.
				if (text != null && text.Length > 0 && m_thumbTextAlign == ContentAlignment.BottomCenter)
					size.Height -= Font.Height + 2;
			}
			return DrawHelper.GetResampleThumb(img, size);
		}

		private void AddThumb(Image img, string text, string tooltip, string path, ArrayList infos)
		{
			ThumbItem item = new ThumbItem(img);
			item.Text = text;
			item.Path = path;
			item.Tag = infos;
			item.ImageAlign = m_imageAlign;
			item.TextAlign = m_thumbTextAlign;
			item.BackgroundImage = ItemBackImage;
			item.Dock = DockStyle.Fill;
			Panel cell = new Panel();
			cell.BackColor = Color.Transparent;
			cell.Size = ItemSize;
			cell.Controls.Add(item);
			if (tooltip != null && tooltip.Length > 0)
				m_toolTip.SetToolTip(item, tooltip);
			m_thumbs.Add(item);
			Controls.Add(cell);
			if (!Matches(infos, m_filter))
			{
				m_items.Remove(cell);
				cell.Visible = false;
			}
		}

		public override void ClearItems()
		{
			foreach (ThumbItem item in m_thumbs)
			{
				if (!m_items.Contains(item.Parent))
					m_items.Add(item.Parent);
				if (item.Image != null)
					item.Image.Dispose();
			}
			m_thumbs.Clear();
			base.ClearItems();
		}

		private void SetItemSize(Size size)
		{
			ItemSize = size;
			foreach (ThumbItem item in m_thumbs)
				item.Parent.Size = size;
			RearrangeItems();
		}
		#endregion

		#region Filter
		/// <summary>
		/// Shows only the items with a part that matches filter, which holds bit masks as
		/// PartInfoDlg builds them as a filter: bit k stands for list item k+1, and a mask of 0
		/// lets every value pass, as does a subtype the part leaves undefined. Items without part
		/// info always show.
		/// </summary>
		public void ApplyFilter(SPartInfo filter)
		{
			m_filter = filter == null ? new SPartInfo(0) : filter;
			m_items.Clear();
			foreach (ThumbItem item in m_thumbs)
			{
				bool show = Matches(item.Tag as ArrayList, m_filter);
				item.Parent.Visible = show;
				if (show)
					m_items.Add(item.Parent);
			}
			m_firstVisibleRow = 0;
			RearrangeItems();
			Invalidate(true);
		}

		public void ResetFilter()
		{
			ApplyFilter(null);
		}

		private static bool Matches(ArrayList infos, SPartInfo filter)
		{
			if (infos == null)
				return true;
			foreach (SPartInfo info in infos)
			{
				if (Matches(info, filter))
					return true;
			}
			return false;
		}

		/// <summary>
		/// A part holds list indexes: its type is the index in the type list (from type 9 on,
		/// the index plus one, as there is no type 8) and each subtype the index in its list;
		/// only the styles of a hair (subtype 1) are bits already.
		/// </summary>
		private static bool Matches(SPartInfo info, SPartInfo filter)
		{
			if (filter.type != 0 && (filter.type & IndexToBit(info.type > 8 ? info.type - 1 : info.type)) == 0)
				return false;
			for (int i = 0; i < filter.subtype.Length && i < info.subtype.Length; i++)
			{
				int bits = info.IsHair() && i == 1 ? info.subtype[i] : IndexToBit(info.subtype[i]);
				if (filter.subtype[i] > 0 && bits != 0 && (filter.subtype[i] & bits) == 0)
					return false;
			}
			return true;
		}

		private static int IndexToBit(int index)
		{
			return index > 0 ? 1 << (index - 1) : 0;
		}
		#endregion

		public virtual void OnThumbClickEvent(ThumbClickEventArgs args)
		{
			if (ThumbClick != null)
				ThumbClick(this, args);
		}

		public void Localize(Localizer localizer)
		{
			if (localizer.GetAttribute(XmlNodes.ThumbsHeader, XmlAttributes.Font) != null)
				Font = localizer.GetFont(XmlNodes.ThumbsHeader);
			Color color = localizer.GetColor(XmlNodes.ThumbsHeader, XmlAttributes.FontColor);
			if (!color.IsEmpty)
				ForeColor = color;
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			RearrangeItems();
		}

		protected override void OnPaintBackground(PaintEventArgs pe)
		{
			base.OnPaintBackground(pe);
			if ((m_startColor.A > 0 || m_endColor.A > 0) && BackgroundImage == null && Width > 0 && Height > 0)
			{
				using (LinearGradientBrush lgb = new LinearGradientBrush(ClientRectangle, m_startColor, m_endColor, LinearGradientMode.Vertical))
					pe.Graphics.FillRectangle(lgb, ClientRectangle);
			}
			if (HeaderHeight > 0 && Text.Length > 0)
			{
				StringFormat fmt = new StringFormat();
				fmt.Alignment = StringAlignment.Center;
				fmt.LineAlignment = StringAlignment.Center;
				using (SolidBrush brush = new SolidBrush(ForeColor))
					pe.Graphics.DrawString(Text, Font, brush, new Rectangle(0, 0, Width, HeaderHeight), fmt);
				fmt.Dispose();
			}
		}
	}
}
