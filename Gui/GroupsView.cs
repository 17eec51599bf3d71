/*
 * A panel of GroupsItem tiles built on HMListView. Items added through Items, AddItem or Controls
 * reach the base class's m_items list through OnControlAdded, and the base RearrangeItems lays
 * them out in rows under a header where Text is drawn. Image lists, colours, alignment and
 * transparency settings are stored here, and changing them repaints this control or its children.
 * Whether items are enabled depends on EnableItems or on WorkArea.Instance having layers; this is
 * rechecked when visibility changes and on each LayerAdded event after OnLoad subscribes.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Design;
using System.ComponentModel.Design;
using Bradanor.SA.Core;

namespace Bradanor.SA.Gui
{ 
	/// <summary>
	/// The GroupView control shows a number of GroupItem controls.
	/// When the GroupItem is clicked an ItemClickEvent event is raised.
	/// </summary>
	public class GroupsView : HMListView
	{
		/// <summary>
		/// Image lists for the normal, hover and down states. Their setters invalidate the children
		/// as well, so the items repaint with the new list.
		/// </summary>
		ImageList m_normalImageList = null;
		ImageList m_hoverImageList = null;
		ImageList m_downImageList = null;
		/// <summary>
		/// Gradient end colours. The setters store them and repaint this control, but this class
		/// does not paint anything with them.
		/// </summary>
		Color m_startColor;
		Color m_endColor;

		/// <summary>Contains all the GroupItem control of a GroupView.</summary>
		public class GroupsViewCollection:CollectionBase
		{
			GroupsView owner;
			public GroupsViewCollection(GroupsView owner)
			{
				if (owner == null)
					throw new ArgumentNullException("owner");
				this.owner = owner;
			}

			public void Add(Control value)
			{
				if (value == null)
					throw new ArgumentNullException("value");
				
				List.Add(value);
				// Adding to Controls is what registers the control in the base m_items list. No
				// layout pass runs here, so positions change only on the next RearrangeItems call.
				owner.Controls.Add(value);
				// Raises the new control to the top of the z-order, above earlier siblings such as
				// the scroll buttons.
				value.BringToFront();
			}

			public void AddRange(Control[] controls)
			{
				if (controls == null)
					throw new ArgumentNullException("controls");
				for (int i = 0; i < controls.Length; i++)
					Add(controls[i]);
			}

			public void Clear()
			{
				// Index 0 is removed repeatedly because each RemoveAt reduces Count; an ascending
				// index loop would skip every other item.
				while (Count > 0)
					RemoveAt(0);
			}

			public bool Contains(Control control)
			{
				if (control == null)
					throw new ArgumentNullException("control");
				return IndexOf(control) != -1;
			}
			public int IndexOf(Control control)
			{
				if (control == null)
					throw new ArgumentNullException("control");
				for (int i = 0; i < Count; i++)
					if (this[i] == control)
						return i;
				return -1;
			}

			public void Remove(Control value)
			{
				if (value == null)
					throw new ArgumentNullException("value");
				List.Remove(value);
				// Also triggers the base OnControlRemoved, which drops the item from m_items. The
				// control itself is not disposed.
				owner.Controls.Remove(value);
			}

			public void RemoveAt(int index)
			{
				Remove(this[index]);
			}

			/// <summary>
			/// Reorders only this collection's list. The m_items order that drives layout, and the
			/// z-order, stay unchanged. A control that is not in the list is ignored.
			/// </summary>
			public void Move(Control value, int index)
			{
				if (value == null)
					throw new ArgumentNullException("value");
				// Clamps the index to 0..Count. For example, with 3 items -2 becomes 0 and 9
				// becomes 3.
				if (index < 0)
					index = 0;
				else if (index > Count)
					index = Count;
				if (Contains(value) && IndexOf(value) != index)
				{
					List.Remove(value);
					// The removal has lowered Count by one, so an index equal to the old Count is
					// now past the end and the control is appended. With 3 items and index 3,
					// removal leaves 2, 3 > 2, so Add is used.
					if (index > Count)
						List.Add(value);
					else
						List.Insert(index, value);
				}	
			}

			public void MoveToTop(Control value)
			{
				Move(value, 0);
			}

			public void MoveToBottom(Control value)
			{
				Move(value, Count);
			}

			public virtual Control this[int index]
			{
				get { return List[index] as Control; }
			}
		};

		/// <summary>Defines a UI for editing the GroupsItem controls of a GroupView.</summary>
		internal class GroupsViewCollectionEditor : CollectionEditor
		{
			public GroupsViewCollectionEditor(Type type) : base(type)
			{
			}

			/// <summary>
			/// Each item the designer creates starts with the Name "groupsItem".
			/// </summary>
			protected override object CreateInstance(System.Type itemType)
			{
				object o = base.CreateInstance (itemType);
				((GroupsItem)o).Name = "groupsItem";
				return o;
			}

			protected override Type CreateCollectionItemType()
			{
				return typeof(GroupsItem);
			}
			/// <summary>
			/// The designer editor adds only one GroupsItem at a time.
			/// </summary>
			protected override bool CanSelectMultipleInstances()
			{
				return false;
			}
		}		

		/// <summary>
		/// Created at the end of the constructor, after the base layout properties are set.
		/// </summary>
		GroupsViewCollection m_itemList = null;
		
		/// <summary>Gets the controls inside a GroupView.</summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[System.ComponentModel.Description("The Controls contained in the PanelPane")] 
		[Category("Behavior")] 
		[Editor(typeof(GroupsViewCollectionEditor), typeof(System.Drawing.Design.UITypeEditor))] 
		[DefaultValue(null)]
		public GroupsViewCollection Items
		{
			get {return m_itemList;}
		}
		/// <summary>
		/// Hidden from designer serialization, so child controls are written out only through
		/// Items.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new Control.ControlCollection Controls
		{
			get {return base.Controls;}
		}

		private bool m_bEnableItems = false;
		///<summary> Gets or sets a value indicating whether the GroupItem controls are enabled.</summary>
		[DefaultValue(false)]
		public bool EnableItems
		{
			get { return m_bEnableItems;}
			set
			{
				m_bEnableItems = value;
				// In design mode only the flag is stored. OnVisibleChanged and Instance_LayerAdded
				// read it later.
				if (!DesignMode)
				{
					foreach(Control ctrl in Controls)
					{
						if (ctrl is GroupsItem)(ctrl as GroupsItem).Enabled = value;
					}
				}
			}
		}

		/// <summary>Indicates the group's cpationgetter or setter.</summary>
		public override string Text
		{
			get
			{  return base.Text;
			}
			set
			{
				// Invalidating repaints the header, because OnPaintBackground draws Text inside
				// m_headerRect.
				if (base.Text != value)
				{
					base.Text = value;
					Invalidate();
				}
			}
		}

		/// <summary>Indicates the iameList combined with a GroupView.Its normal state.</summary>
		[Description("...")]  
		[Category("Appearance")] 
		public ImageList NormalImageList
		{
			get{return m_normalImageList;}
			set
			{
				if (value != m_normalImageList)
				{
					m_normalImageList = value;
					Invalidate(true);
				}
			}
		}

		public Color StartColor
		{
			get { return m_startColor;}
			set 
			{
				if (value != m_startColor)
				{
					m_startColor = value;
					Invalidate();
				}
			}
		}

		public Color EndColor
		{
			get { return m_endColor;}
			set 
			{
				if (value != m_endColor)
				{
					m_endColor = value;
					Invalidate();
				}
			}
		}

		/// <summary>Indicates the imageList combined with a GroupView. Its down state.</summary>
		[Description("...")]  
		[Category("Appearance")] 
		public ImageList DownImageList
		{
			get{return m_downImageList;}
			set
			{
				if (value != m_downImageList)
				{
					m_downImageList = value;
					Invalidate(true);
				}
			}
		}

		/// <summary>Indicates the imageList combined with a GroupView. Its hover state.</summary>
		[Description("...")]  
		[Category("Appearance")] 
		public ImageList HoverImageList
		{
			get {return m_hoverImageList;}
			set 
			{
				if (value != m_hoverImageList)
				{
					m_hoverImageList = value;
					Invalidate(true);
				}
			}
		}
		
		/// <summary>Where an item's text sits relative to its icon.</summary>
		public enum IconTextAlignment
		{
			IconTextAlignBottom,
			IconTextAlignTop
		}

		IconTextAlignment m_textAlign = IconTextAlignment.IconTextAlignBottom;
		public IconTextAlignment TextAlign
		{
			get { return m_textAlign; }
			// Stores the value and invalidates the children every time, even when the value has
			// not changed.
			set { m_textAlign = value; Invalidate(true); }
		}

		bool m_bUseTransparency = false;
		/// <summary>Draws the item icons with the opacity TransparentAlpha (0-255).</summary>
		public bool UseTransparency
		{
			get { return m_bUseTransparency; }
			set { m_bUseTransparency = value; Invalidate(true); }
		}

		int m_nTransparentAlpha = 255;
		public int TransparentAlpha
		{
			get { return m_nTransparentAlpha; }
			// The value is not range-checked here; the 0-255 range is given only in the
			// UseTransparency summary.
			set { m_nTransparentAlpha = value; Invalidate(true); }
		}

		/// <summary>Position of item among the list items, in the order they were added.</summary>
		internal int ItemIndex(Control item)
		{
			// Position in m_items, which is the order in which null-Tag controls were added to
			// Controls. Returns -1 if the item is absent. Items.Move does not change it.
			return m_items.IndexOf(item);
		}

		public GroupsView() 
		{
			SetStyle(ControlStyles.UserPaint |
				ControlStyles.AllPaintingInWmPaint | 
				ControlStyles.DoubleBuffer|
				ControlStyles.SupportsTransparentBackColor,true);
			UpdateStyles();
			ResizeRedraw = true;
			// ItemSize is still empty at this point, so the RearrangeItems call triggered by
			// BorderIndent returns early. The change to ItemSpacing after it runs the first real
			// layout.
			BorderIndent = 5;
			ItemSize = new System.Drawing.Size(30,40);
			ItemSpacing=5;
			NormalImageList =null;
			HoverImageList = null;
			DownImageList = null;
			m_itemList = new GroupsViewCollection(this);
			// The base constructor already set the width to 200, so the buttons move to x = 165,
			// replacing the base placement at x = 155.
			m_upBtn.Location = new System.Drawing.Point(this.Width - 35, -3);
			m_downBtn.Location = new Point(this.Width - 35,m_upBtn.Bottom);
		}

		/// <summary>This method iterates between all the GroupItem controls and set their states to normal.</summary>
		public void ResetItems()
		{
			foreach(Control ctrl in Controls)
			{
				if (ctrl is GroupsItem)
				{
					(ctrl as GroupsItem).GroupsItemState=GroupsItem.ItemState.Normal;
				}
			}
		}

		/// <summary>This method add a GroupItem to a GroupView.</summary>
		public void AddItem(GroupsItem grItem)
		{
			// Null is ignored. Unlike Items.Add, this lays the item out immediately, but it does
			// not add the item to the Items collection.
			if (grItem == null) return;
			Controls.Add(grItem);
			RearrangeItems();
		}

		public void AddItem(int imageIndex,string text,Size sz)
		{
			GroupsItem grItem = new GroupsItem();
			grItem.ImageIndex = imageIndex;
			// sz sets only this item's own size. Layout still places it on the shared ItemSize
			// grid.
			grItem.Size=sz;
			grItem.Text = text;
			Controls.Add(grItem);
			RearrangeItems();
		}

		protected void DrawArrows(PaintEventArgs pe)
		{
		}

	#region ItemClick Event
		public class ItemClickEventArgs: EventArgs
		{
			public readonly int ItemIndex;
			public ItemClickEventArgs(int Index)
			{
				ItemIndex=Index;
			}
		}
		public delegate void ItemClickEventHandler(object sender,ItemClickEventArgs args);
		public event ItemClickEventHandler ItemClick;

		public virtual void OnItemClickEvent(ItemClickEventArgs args)
		{
			// Raises ItemClick with this view as the sender; nothing happens when there are no
			// subscribers.
			if (ItemClick != null)
				ItemClick(this,args);
		}
	#endregion

		protected void PaintTransparentBackground(Graphics g, Rectangle clipRect)
		{
			if (Parent != null) 
			{
				// Moves the clip into the parent's coordinates and shifts the origin by -Location.
				// The parent's own background and paint code then draw the region behind this
				// control. For example, at Location (10, 20) a clip at (0, 0) becomes (10, 20) and
				// is drawn back at (0, 0).
				clipRect.Offset(Location);
				PaintEventArgs e = new PaintEventArgs(g, clipRect);
				GraphicsState state = g.Save();
				try 
				{
					g.TranslateTransform(-Location.X, -Location.Y);
					this.InvokePaintBackground(Parent, e);
					this.InvokePaint(Parent, e);
				}
				finally 
				{
					// Restores the transform even if the parent's paint code throws.
					g.Restore(state);
					clipRect.Offset(-Location.X, -Location.Y);
				}
			}
			else 
			{
				// Without a parent there is nothing to show through, so the system control colour
				// is used instead.
				g.FillRectangle(SystemBrushes.Control, clipRect);
			}
		}	
		protected override void OnPaintBackground(PaintEventArgs pe) 
		{
			if(this.BackColor == Color.Transparent)
			{
				PaintTransparentBackground(pe.Graphics, pe.ClipRectangle);
			}
			else 
			{
				base.OnPaintBackground(pe);
			}
			// The header caption is drawn after the background, centred horizontally and
			// vertically in m_headerRect.
			StringFormat fmt = new StringFormat();
			fmt.Alignment=StringAlignment.Center;
			fmt.LineAlignment=StringAlignment.Center;
			pe.Graphics.DrawString(Text,Font,new SolidBrush(ForeColor),m_headerRect,fmt);
		}

		protected override void OnVisibleChanged(EventArgs e)
		{
			if (!DesignMode)
			{
				foreach(Control ctrl in Controls)
				{
					if (ctrl is GroupsItem)
					{
						(ctrl as GroupsItem).Enabled = WorkArea.Instance.HasLayers || EnableItems;
					}
				}
			}
			base.OnVisibleChanged (e);
		}

		protected override void OnLoad(EventArgs e)
		{
			// Subscribes only if the work area already exists; otherwise LayerAdded never updates
			// these items.
			if (WorkArea.Instance != null)
				WorkArea.Instance.LayerAdded+=new EventHandler(Instance_LayerAdded);
			base.OnLoad (e);
		}

		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(GroupsView));
			this.m_upBtn.BackColor = System.Drawing.Color.Transparent;
			this.m_upBtn.Name = "m_upBtn";
			this.m_upBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("m_upBtn.NormalSkin")));
			this.m_upBtn.Size = new System.Drawing.Size(32, 20);
			this.m_downBtn.BackColor = System.Drawing.Color.Transparent;
			this.m_downBtn.Name = "m_downBtn";
			this.m_downBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("m_downBtn.NormalSkin")));
			this.m_downBtn.Size = new System.Drawing.Size(32, 20);
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Name = "GroupsView";
		}

		private void Instance_LayerAdded(object sender, EventArgs e)
		{
			if(DesignMode)
				return;
			// Runs only while the view is visible; a hidden view catches up in OnVisibleChanged.
			if (Visible)
				foreach(Control ctrl in Controls)
				{
					if (ctrl is GroupsItem)
					{
						(ctrl as GroupsItem).Enabled = WorkArea.Instance.HasLayers || EnableItems;
					}
				}
		}
	}
}
