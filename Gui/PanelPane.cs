/*
 * Stacks a pane's bars top to bottom as an accordion, giving each collapsed bar one header height
 * and the expanded bar all the height that is left. Bars join through Items, which keeps their
 * order in the list and also makes them child controls, so OnLayout can place them by index.
 * ActivePanel holds the index of the expanded bar. Toggle and the setter change it, lay the bars
 * out again, and notify the old bar first and then the new one. SkinGroup holds the header images
 * for each state; PaintFromSkins and a new skin group only repaint.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace Bradanor.SA.Gui
{
	/// <summary>
	/// Accordion of PanelBars stacked top to bottom: at most one bar is expanded and fills the
	/// height the collapsed bars' headers leave.
	/// </summary>
	public class PanelPane : Panel
	{
		/// <summary>Header images of the bars, expanded and collapsed, per mouse state.</summary>
		public class PanelPaneSkinGroups
		{
			private Image m_expandedNormal, m_expandedActive, m_expandedPressed;
			private Image m_collapsedNormal, m_collapsedActive, m_collapsedPressed;

			/// <summary>
			/// Leaves all six images null.
			/// </summary>
			public PanelPaneSkinGroups()
			{
			}

			public PanelPaneSkinGroups(Image expandedNormal, Image expandedActive, Image expandedPressed,
				Image collapsedNormal, Image collapsedActive, Image collapsedPressed)
			{
				m_expandedNormal = expandedNormal;
				m_expandedActive = expandedActive;
				m_expandedPressed = expandedPressed;
				m_collapsedNormal = collapsedNormal;
				m_collapsedActive = collapsedActive;
				m_collapsedPressed = collapsedPressed;
			}

			public Image ExpandedNormalHeader
			{
				get { return m_expandedNormal; }
				set { m_expandedNormal = value; }
			}

			public Image ExpandedActiveHeader
			{
				get { return m_expandedActive; }
				set { m_expandedActive = value; }
			}

			public Image ExpandedPressedHeader
			{
				get { return m_expandedPressed; }
				set { m_expandedPressed = value; }
			}

			public Image CollapsedNormalHeader
			{
				get { return m_collapsedNormal; }
				set { m_collapsedNormal = value; }
			}

			public Image CollapsedActiveHeader
			{
				get { return m_collapsedActive; }
				set { m_collapsedActive = value; }
			}

			public Image CollapsedPressedHeader
			{
				get { return m_collapsedPressed; }
				set { m_collapsedPressed = value; }
			}
		}

		/// <summary>The bars of the pane, in order from top to bottom.</summary>
		public class PanelBarCollection : CollectionBase
		{
			private PanelPane m_owner;

			public PanelBarCollection(PanelPane owner)
			{
				m_owner = owner;
			}

			/// <summary>
			/// The position in List sets the vertical order; adding to Controls is what lets
			/// OnLayout's SetBounds place the bar.
			/// </summary>
			public void Add(Control value)
			{
				List.Add(value);
				m_owner.Controls.Add(value);
			}

			public void AddRange(Control[] controls)
			{
				foreach (Control c in controls)
					Add(c);
			}

			public Control this[int index]
			{
				get { return List[index] as Control; }
			}
		}

		private PanelBarCollection m_items;
		/// <summary>
		/// -1 means no bar is expanded; OnLayout treats any index outside the bars in the same way.
		/// </summary>
		private int m_nActivePanel = -1;
		/// <summary>
		/// Height in pixels of one header, which is also the full height of a collapsed bar.
		/// </summary>
		private int m_nPanelHeaderHeight = 36;
		private bool m_bPaintFromSkins = false;
		private PanelPaneSkinGroups m_skinGroup = new PanelPaneSkinGroups();

		public PanelPane()
		{
			m_items = new PanelBarCollection(this);
		}

		public PanelBarCollection Items
		{
			get { return m_items; }
		}

		/// <summary>Index of the expanded bar, -1 when all are collapsed.</summary>
		public int ActivePanel
		{
			get { return m_nActivePanel; }
			set
			{
				// Setting the same index returns early, so there is no extra layout and no
				// repeated state notification.
				if (value == m_nActivePanel)
					return;
				int old = m_nActivePanel;
				// The field is set before the bars are notified, so a bar that reads ActivePanel
				// during OnStateChanged sees the new index.
				m_nActivePanel = value;
				PerformLayout();
				Invalidate(true);
				// The collapsed bar reports first, so the expanded one acts last.
				if (old >= 0 && old < m_items.Count)
					((PanelBar)m_items[old]).OnStateChanged(EventArgs.Empty);
				// An index outside the collection is stored, but no bar is notified.
				if (value >= 0 && value < m_items.Count)
					((PanelBar)m_items[value]).OnStateChanged(EventArgs.Empty);
			}
		}

		public int PanelHeaderHeight
		{
			get { return m_nPanelHeaderHeight; }
			set
			{
				m_nPanelHeaderHeight = value;
				PerformLayout();
			}
		}

		public bool PaintFromSkins
		{
			get { return m_bPaintFromSkins; }
			set
			{
				m_bPaintFromSkins = value;
				Invalidate(true);
			}
		}

		public PanelPaneSkinGroups SkinGroup
		{
			get { return m_skinGroup; }
			set
			{
				// Null is replaced by an empty group, so SkinGroup never returns null.
				m_skinGroup = value == null ? new PanelPaneSkinGroups() : value;
				Invalidate(true);
			}
		}

		/// <summary>Expands bar, or collapses it when it is the expanded one.</summary>
		internal void Toggle(PanelBar bar)
		{
			// A bar that is not in the collection gives -1, which collapses every bar.
			int index = ((IList)m_items).IndexOf(bar);
			ActivePanel = (index == m_nActivePanel) ? -1 : index;
		}

		protected override void OnLayout(LayoutEventArgs levent)
		{
			int collapsed = m_items.Count - ((m_nActivePanel >= 0 && m_nActivePanel < m_items.Count) ? 1 : 0);
			// Example: 5 bars, bar 2 expanded, client height 300, header 36: collapsed = 4,
			// expanded = max(36, 300 - 144) = 156. With height 100 it stays 36, and the lower bars
			// run past the bottom.
			int expandedHeight = Math.Max(m_nPanelHeaderHeight, ClientSize.Height - collapsed * m_nPanelHeaderHeight);
			int y = 0;
			for (int i = 0; i < m_items.Count; i++)
			{
				int h = (i == m_nActivePanel) ? expandedHeight : m_nPanelHeaderHeight;
				m_items[i].SetBounds(0, y, ClientSize.Width, h);
				y += h;
			}
			base.OnLayout(levent);
		}
	}
}
