/*
 * A user control that lays out child controls in a grid of fixed-size cells below a header,
 * scrolled one row at a time by two skinned buttons. OnControlAdded records each child with a null
 * Tag in m_items, in the order added. The two buttons carry a Tag, which keeps them out of the
 * grid. RearrangeItems derives the column and row counts from Width, ItemSize, ItemSpacing and
 * BorderIndent, places the rows from FirstVisibleRow onward and moves the rest out of view. The
 * buttons change FirstVisibleRow through OnScrollEvent, which then raises Scroll.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Reflection;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;

namespace Bradanor.SA.Gui
{
	/// <summary>
	/// The HMListView is a resizable and retrievable list of controls, wich can be skinned.	
	/// </summary>
	public class HMListView : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// It's used to convert between two types of objects.
		/// </summary>
		public class SkinGroupsConverter:ExpandableObjectConverter
		{
			public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
			{
				// Reporting InstanceDescriptor support lets designer code generation write a
				// SkinGroups as a call to its three-image constructor.
				if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
				{
					return true;
				}
				return base.CanConvertTo(context,destinationType);
			}

			public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
			{
				// Sets the order in which the three images are listed when the property is
				// expanded in the grid.
				return TypeDescriptor.GetProperties(typeof(SkinGroups), attributes).Sort(new string[]{"NormalImage","ActiveImage","PressedImage"});
			}

			public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
			{
				if (destinationType == typeof(string) && value is SkinGroups)
				{
					// Summary text shown for the collapsed property.
					return "Expand for values";
				}
				if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
				{
					ConstructorInfo c;
					c = typeof(SkinGroups).GetConstructor(new Type[]{typeof(System.Drawing.Image),typeof(System.Drawing.Image),typeof(System.Drawing.Image)});
					SkinGroups g = (SkinGroups)value;
					// If the three-image constructor is not found, falls through to the base
					// converter.
					if (c!=null)
					{
						return new InstanceDescriptor(c,new object[]{g.NormalImage,g.ActiveImage,g.PressedImage});
					}
				}
				return base.ConvertTo(context, culture, value, destinationType);
			}
		};

		/// <summary>
		///  It's used to initialize the buttons used to scroll the list items. 
		/// </summary>
		[Serializable()]
		[TypeConverter(typeof(SkinGroupsConverter))]
		public class SkinGroups
		{
			Image m_normalImage;
			Image m_activeImage;
			Image m_pressedImage;
			public SkinGroups()
			{
			}
			
			public SkinGroups(Image normalImage,Image activeImage,Image pressedImage)
			{
				m_normalImage = normalImage;
				m_activeImage = activeImage;
				m_pressedImage = pressedImage;
			}

			[DefaultValue(null)]
			public Image NormalImage
			{
				get { return m_normalImage;}
				set {m_normalImage = value;}
			}

			[DefaultValue(null)]
			public Image ActiveImage
			{
				get { return m_activeImage;}
				set {m_activeImage = value;}
			}

			[DefaultValue(null)]
			public Image PressedImage
			{
				get { return m_pressedImage;}
				set {m_pressedImage = value;}
			}
		}

		protected int	m_nBorderIndent; //The border of the list
		protected int	m_nItemsSpacing; //The space between the list items
		protected int	m_nCornerRadius; //The adjust of he list corners
		protected Size	m_szItemSize; //The size of an item
		protected int	m_nRows; //The rows number
		protected int	m_nCols; //The columns number
		protected Rectangle m_headerRect; //The header rectangle
		protected int	m_firstVisibleRow; //The first visible row
		protected SkinButton m_upBtn; //The up button
		protected SkinButton m_downBtn; //The down button	
		protected SkinGroups m_upSkinGroup;
		protected SkinGroups m_downSkinGroup;

		[BrowsableAttribute(true)]
		[DefaultValueAttribute(null)]
		public SkinGroups DownButtonSkinGroup
		{
			get{return m_downSkinGroup;}
			set
			{
				// Copies the three image references onto the button once. Changing the images on
				// the same SkinGroups later does not reach the button until a group is assigned
				// again. Assigning null clears all three skins.
				m_downSkinGroup = value;
				m_downBtn.NormalSkin=(value == null) ? null : value.NormalImage;
				m_downBtn.ActiveSkin=(value == null) ? null : value.ActiveImage;
				m_downBtn.PressedSkin=(value == null) ? null : value.PressedImage;
			}
		}

		[DefaultValueAttribute(null)]
		[BrowsableAttribute(true)]
		public SkinGroups UpButtonSkinGroup
		{
			get{return m_upSkinGroup;}
			set 
			{
				m_upSkinGroup = value;
				m_upBtn.NormalSkin=(value == null) ? null : value.NormalImage;
				m_upBtn.ActiveSkin=(value == null) ? null : value.ActiveImage;
				m_upBtn.PressedSkin=(value == null) ? null : value.PressedImage;
			}
		}

		public int BorderIndent
		{
			get{return m_nBorderIndent;}
			set
			{
				if(m_nBorderIndent != value)
				{
					// Sets the left margin of the first column and also reduces the width
					// available when counting columns.
					m_nBorderIndent=value;
					RearrangeItems();
					Invalidate();
				}
			}
		}

		public int ItemSpacing
		{
			get {return m_nItemsSpacing;}
			set
			{
				if(m_nItemsSpacing != value)
				{
				    m_nItemsSpacing=value;
					RearrangeItems();
					Invalidate(true);
				}
			}
		}
		public int CornerRadius
		{
			get{return m_nCornerRadius;}
			set
			{
				if(m_nCornerRadius != value)
				{
					// Zero or a negative value clears any clipping Region and stores 0. A positive
					// value is only stored; nothing in this class builds a Region from it.
					if((value == 0)||(value < 0))
					{
						Region=null;
						m_nCornerRadius=0;
						return;
					}
					m_nCornerRadius=value;
				}	
			}
		}

		public int HeaderHeight
		{
			get {return m_headerRect.Height;}
			set
			{
				if (m_headerRect.Height != value)
				{
					// Only the header's height is kept. Items start at this y position, and both
					// visible-row counts subtract it.
					m_headerRect.Height=value;
					RearrangeItems();
					Invalidate(true);
				}
			}
		}
		public int FirstVisibleRow
		{
			get{return m_firstVisibleRow;}
			set
			{
				if(m_firstVisibleRow != value)
				{
					// Out-of-range values are ignored silently. Example: 12 items in 5 columns
					// give 3 rows; at Height 129 with no header and 40 + 5 per row, 2 whole rows
					// fit, so 0 and 1 are accepted and 2 is ignored.
					if((value >= 0)&&(value <= m_nRows)&&((value + WholeVisibleRows)<= m_nRows))
					{
						m_firstVisibleRow=value;
						RearrangeItems();
					}
				}
			}
		}

		protected int WholeVisibleRows
		{
			get
			{
				if(ItemSize.IsEmpty)
					return 0;
				int res;
				// Counts only rows that fit completely. For example, 129 / 45 = 2.87 gives 2.
				res=(int) Math.Floor((float)(Height - m_headerRect.Height) / (float)(ItemSpacing + ItemSize.Height));
				return res;
			}
		}
		public int VisibleRows
		{
			get
			{
				// Rounds up, so a partly visible row is counted; the same numbers give 3.
				return (int) Math.Ceiling((float)(Height - m_headerRect.Height) / (float)(ItemSpacing + ItemSize.Height));
			}
		}
		protected int Columns
		{
			get{return m_nCols;}
		}

		public Size ItemSize
		{
			get { return m_szItemSize; }
			set
			{
				if(value != m_szItemSize)
				{
						// Repaints but does not re-lay out; item positions change only on the next
						// RearrangeItems call.
						m_szItemSize = value;
						Invalidate();
				}
			}
		}

		protected ArrayList m_items;
		public HMListView()
		{
			// The buttons must exist before the skin-group setters run, because those setters
			// write to the buttons.
			m_downBtn = new SkinButton();
			m_upBtn = new SkinButton();
			m_upBtn.Cursor = Cursors.Hand;
			m_downBtn.Cursor = Cursors.Hand;
			DownButtonSkinGroup = new SkinGroups();
			UpButtonSkinGroup = new SkinGroups();
			InitializeComponent();
			// Must exist before any Controls.Add, because OnControlAdded writes to it.
			m_items = new ArrayList();
			
			Size = new Size(200,129);
			CornerRadius = 0;

			// The Tag is set before the buttons are added so that OnControlAdded leaves them out
			// of m_items.
			m_upBtn.Tag = "SkinButton";
			m_downBtn.Tag = "SkinButton";

			//Add the buttons
			this.Controls.Add(m_downBtn);
			this.Controls.Add(m_upBtn);
			m_upBtn.Size = new Size(20,20);
			m_downBtn.Size = new Size(20,15);
			m_upBtn.Location = new Point(this.Width - 45,6);
			m_downBtn.Location = new Point(this.Width - 45,m_upBtn.Bottom);
			// Anchored top-right so the buttons follow changes in width.
			m_downBtn.Anchor = m_upBtn.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			m_upBtn.TransparentColor = Color.Black;
			m_downBtn.TransparentColor = Color.Black;
			//Register buttons event handlers
			m_upBtn.Click += new EventHandler(OnUpClick);
			m_downBtn.Click += new EventHandler(OnDownClick);
		}

		private System.ComponentModel.Container components = null;

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}

		// This method clears all the items
		public virtual void ClearItems()
		{
			// Goes through the bounds-checked setter, so the row is reset only when that rule
			// allows it.
			FirstVisibleRow = 0;
			while(m_items.Count > 0)
			{
				Control todelete = m_items[0] as Control;
				// Removing from Controls already drops a null-Tag item through OnControlRemoved.
				// The explicit Remove also drops an item whose Tag was set after it was added, so
				// the loop always advances.
				this.Controls.Remove(todelete);
				m_items.Remove(todelete);
				// Cleared controls are disposed and cannot be added again.
				todelete.Dispose();
				todelete = null;
			}
			FirstVisibleRow=0;
			Invalidate();
		}
		// This method rearranges all the items
		protected void RearrangeItems()
		{
			if(ItemSize.IsEmpty)
				return;
			// Only columns that fit completely count. With width 200, indent 5, item width 30 and
			// spacing 5, 195 / 35 = 5.57 gives 5 columns.
			m_nCols = (int)((double)(Width - m_nBorderIndent) / (double)(ItemSize.Width + ItemSpacing));
			if(m_nCols > 0)
			{
				// Partial rows count as rows: 12 items in 5 columns gives 2.4, rounded up to 3.
				m_nRows = (int)Math.Ceiling((float)m_items.Count / (float)m_nCols);
			}
			else
				return;
			Point p = new Point(BorderIndent,m_headerRect.Height);
			// Runs to m_nRows inclusive so the loop always reaches an index equal to Count, where
			// it sets the button states and returns. For example, 10 items in 5 columns stop at
			// row 2, column 0.
			for(int j =0; j <= m_nRows; j++)
			{
				for(int k = 0; k < m_nCols; k++)
				{
					if ((j*m_nCols + k) >= m_items.Count)
					{
						if(m_items.Count > 0)
						{
							Control c;
							c = m_items[m_items.Count - 1] as Control;
							// The down button is enabled when the last item's bottom lies below
							// the control, meaning it was moved below or cut off.
							m_downBtn.Enabled =( (c != null) && (c.Bottom > Height));
						}
						else
							m_downBtn.Enabled=false;
						// The up button is enabled only when rows are hidden above.
						m_upBtn.Enabled=(FirstVisibleRow > 0)&&(m_items.Count > 0);
						return;
					}
					Control co = m_items[j*m_nCols + k] as Control;

					if(j < FirstVisibleRow)
					{
						// Rows before FirstVisibleRow are placed fully above the top edge, keeping
						// their X.
						co.Location = new Point(co.Location.X, -co.Height -10);
					}
					else if(j >= (FirstVisibleRow + WholeVisibleRows))
					{
						// A row that would fit only partly is also moved below the control's
						// bottom edge, given in parent coordinates.
						co.Location = new Point(co.Location.X, Bottom + 1);
					}
					else
					{
						co.Location = new Point(p.X,p.Y);
						p.Offset(ItemSpacing  + ItemSize.Width,0);
					}
				}
				// The y position advances only for rows that were placed, so the first visible row
				// sits directly under the header.
				if(j >= FirstVisibleRow)
				{
					p.Offset(0,ItemSize.Height + ItemSpacing);
					p.X=BorderIndent;
				}
			}
		}

		protected void DrawCaption(PaintEventArgs pe,Point origin,int offset)
		{
			System.Drawing.Drawing2D.GraphicsPath p = new System.Drawing.Drawing2D.GraphicsPath();
			System.Drawing.StringFormat fmt = StringFormat.GenericDefault;
			for(int j=0 ; j<Text.Length; j++)
			{
				// Each character is added on its own and the origin shifts by a fixed offset, so
				// spacing ignores glyph widths. With offset 10, characters start at x, x + 10, x +
				// 20.
				p.AddString(Text[j].ToString(),Font.FontFamily,(int)Font.Style,Font.Size,origin,fmt);
				origin.Offset(offset,0);
			}
			pe.Graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
			pe.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
			pe.Graphics.FillPath(new SolidBrush(ForeColor),p);
		}

		protected  virtual void OnScrollEvent(ScrollsEventArgs args)//Is raised when the list is scrolled
		{
			switch(args.Scroller)
			{
				case Scroller.Up:
					// Goes through the bounds-checked setter, so stepping above row 0 or past the
					// last allowed row leaves the row unchanged. An accepted change runs
					// RearrangeItems, which updates both buttons.
					FirstVisibleRow--;
					break;
				case Scroller.Down:
					FirstVisibleRow++;
					break;
			}

			// Scroll is raised and the control repaints even when the row did not change. Both
			// button handlers pass Position 0.
			if(Scroll != null)
				Scroll(this,args);
			Invalidate(true);
		}
		public enum Scroller
		{
			None,
			Vertical,
			Horizontal,
			Up,
			Down
		}

		public delegate void ScrollEventHandler(object sender, ScrollsEventArgs args);
		public event ScrollEventHandler Scroll;
		public class ScrollsEventArgs : EventArgs
		{
			public readonly Scroller Scroller;
			public readonly int Position;
			public ScrollsEventArgs(HMListView.Scroller scroller,int position)
			{
				Scroller=scroller;
				Position=position;
			}
		}
		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove (e);
		}

		protected void OnDownClick(object sender,EventArgs e)
		{
			ScrollsEventArgs args = new ScrollsEventArgs(HMListView.Scroller.Down ,0);
			OnScrollEvent(args);
		}
		protected void OnUpClick(object sender,EventArgs e)
		{
			ScrollsEventArgs args = new ScrollsEventArgs(HMListView.Scroller.Up ,0);
			OnScrollEvent(args);
		}

		//Add a control
		protected override void OnControlAdded(ControlEventArgs e)
		{
			// Only controls with a null Tag become grid items, kept in the order they were added.
			// Tagged controls, such as the scroll buttons, stay out of the layout.
			if(e.Control.Tag == null)
			{
				m_items.Add(e.Control);
				e.Control.CausesValidation = true;
			}
			base.OnControlAdded (e);
		}

		//Remove a control
		protected override void OnControlRemoved(ControlEventArgs e)
		{
			// Uses the same Tag test, so a control whose Tag changed while it was listed stays in
			// m_items.
			if(e.Control.Tag == null)
				m_items.Remove(e.Control);
			base.OnControlRemoved (e);
		}
	}
}
