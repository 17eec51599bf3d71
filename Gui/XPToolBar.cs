/*
 * Draws a Windows Forms toolbar entirely by its own code, replacing the native button rendering.
 * It paints a gradient or tiled background, an optional logo at the left and each button's image
 * and text, shifted right by the logo width, ButtonsOffset and ButtonSpacing. Mouse handlers keep
 * the hovered and pressed button indexes in two shared fields; ButtonIndexFromPoint maps points to
 * buttons with the same shifted rectangles, and OnPaint reads those fields to pick a state. Four
 * ImagesCollection lists supply per-state images indexed by each button's ImageIndex. Tooltips are
 * shown through a hand-built native tracking tooltip window, and hints go to an owning form that
 * implements IActionNotify.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Drawing.Drawing2D;
using System.Drawing.Design;
using Bradanor.SA.Core;
//
namespace Bradanor.SA.Gui
{
	/// <summary> 
	/// Descendant of standard ToolBar. Provides XP look implementation
	/// </summary>
	public class XPToolBar : ToolBar
	{	

		/// <summary>
		/// Represents state of button
		/// </summary>
		public enum HMButtonState
		{
			/// <summary>
			/// Normal
			/// </summary>
			Normal = 0,
			/// <summary>
			/// Mouse over
			/// </summary>
			Active,
			/// <summary>
			/// Button pushed on
			/// </summary>
			Pushed,
			/// <summary>
			/// Mouse down
			/// </summary>
			Pressed
		}
		/// <summary>
		/// Index of the button under the mouse and of the button under a left mouse-down; -1 means
		/// none, and OnPaint compares both against each loop index.
		/// </summary>
		private int						m_nCurrentActiveBtn;
		private int						m_nCurrentPressedBtn;
		private System.Drawing.Image	m_logoImage;
		/// <summary>
		/// Extra horizontal shift applied to every button after the logo width, used alike when
		/// painting, hit-testing and wrapping.
		/// </summary>
		private int						m_nButtonsOffs;
		private int						m_nButtonRadius;
		private int						m_nButtonSpacing;
		private System.Drawing.Color		m_gradienStart;
		private System.Drawing.Color		m_gradientEnd;
		/// <summary>
		/// Holds the native tooltip window, which has no handle until ShowFloatToolTip creates one;
		/// that handle is destroyed on mouse leave or before the next tooltip is made.
		/// </summary>
		private NativeWindow toolTip;
		/// <summary>
		/// Width of the strip at the right edge in which OnResize hides buttons.
		/// </summary>
		private int						m_endWrapWidth;

		/// <summary>
		/// Win32 message, style and flag values passed to the tooltip window, SetWindowPos and
		/// ImageList_GetIcon below.
		/// </summary>
		private const int WM_NOTIFY = 0x004E;
		private const int WS_POPUP = unchecked((int)0x80000000);
		private const int TTS_ALWAYSTIP = 0x01;
		private const int TTS_NOPREFIX = 0x02;
		private const int TTF_TRACK = 0x0020;
		private const int TTM_TRACKACTIVATE = 0x0411;
		private const int TTM_TRACKPOSITION = 0x0412;
		private const int TTM_SETTIPBKCOLOR = 0x0413;
		private const int TTM_SETTIPTEXTCOLOR = 0x0414;
		private const int TTM_SETMAXTIPWIDTH = 0x0418;
		private const int TTM_ADDTOOLW = 0x0432;
		private const int HWND_TOPMOST = -1;
		private const int SWP_NOSIZE = 0x0001;
		private const int SWP_NOACTIVATE = 0x0010;
		private const int ILD_IMAGE = 0x0020;

		/// <summary>
		/// Gets or sets collection of images displayed when button selected
		/// </summary>		
		[EditorAttribute(typeof(ImagesCollectionEditor), typeof(UITypeEditor))]
		[DefaultValue(null)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ImagesCollection SelectedImages
		{
			get { return m_selImages; }
			set{ m_selImages = value;}
		}

		/// <summary>
		/// Gets or sets collection of normal buttons images
		/// </summary>
		[DefaultValue(null)]
		[EditorAttribute(typeof(ImagesCollectionEditor), typeof(UITypeEditor))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ImagesCollection NormalImages
		{
			get { return m_normalImages; }
			set{ m_normalImages = value; }
		}

		/// <summary>
		/// Gets or sets background image 
		/// </summary>
		[DefaultValue(null)]
		public Image BackGroundImage
		{
			get { return m_imgBackGround; }
			set{ m_imgBackGround = value; }
		}
		/// <summary>
		/// Made browsable and overridden so that changing the text color repaints the button
		/// captions, which OnPaint draws with ForeColor.
		/// </summary>
		[Browsable(true)]
		public override System.Drawing.Color ForeColor
		{
			get { return base.ForeColor; }
			set 
			{
				base.ForeColor = value;
				Invalidate();
			}
		}
		/// <summary>
		/// Per-state button images; OnPaint indexes each by the button's ImageIndex, so position in
		/// a list must match the ImageIndex of the button it serves.
		/// </summary>
		private ImagesCollection m_normalImages = null;
		private ImagesCollection m_activeImages = null;
		private ImagesCollection m_downImages = null;
		private ImagesCollection m_selImages = null;

		/// <summary>
		/// True until the first hover-delay hint after the mouse enters; while true,
		/// OnCurrentActiveButtonChanged shows no tooltip, so the first tip waits for MouseHover and
		/// later ones follow the mouse at once.
		/// </summary>
		private bool m_bfirstHint = true;
		private Image m_imgBackGround = null;

		/// <summary>
		/// Design-time editor for the image lists: each new item is an image loaded from a file the
		/// user picks.
		/// </summary>
		internal class ImagesCollectionEditor : CollectionEditor
		{
			public ImagesCollectionEditor(Type type) : base(type)
			{
			}

			/// <summary>
			/// Returns null when the dialog is cancelled or the file cannot be loaded as an image,
			/// since any exception is caught.
			/// </summary>
			protected override object CreateInstance(Type itemType)
			{
				try
				{
					OpenFileDialog openfileDialog = new OpenFileDialog();
					if(openfileDialog.ShowDialog() == DialogResult.OK )
					{
						return Image.FromFile(openfileDialog.FileName);
					}
					else
						return null;
				}
				catch
				{
					return null;
				}
			}

			/// <summary>
			/// Declares Bitmap as the item type the editor creates.
			/// </summary>
			protected override Type CreateCollectionItemType()
			{
				return typeof( Bitmap );
			}

			/// <summary>
			/// Limits the editor's add action to one new item at a time.
			/// </summary>
			protected override bool CanSelectMultipleInstances()
			{
				return false;
			}
		}


		/// <summary>
		/// Collection of Bitmaps
		/// </summary>
		public class ImagesCollection : CollectionBase
		{
			// Define a member variable to hold the owner.
			private XPToolBar owner;

			/// <summary>
			/// Every collection needs its toolbar so that changes can repaint it; a null owner is
			/// rejected here.
			/// </summary>
			public ImagesCollection(XPToolBar owner)
			{
				// Save the owner of the collection as supplied.
				if (owner == null)
				{
					throw new ArgumentNullException("owner");
				}
				this.owner = owner;
			}


			/// <summary>
			/// Adds an icon to the collection.
			/// </summary>
			/// <param name="value">Icon to add to the collection.</param>
			public void Add(System.Drawing.Image value)
			{
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}

				// Stored through CollectionBase.List, then the owner is invalidated so the new
				// image shows on the next paint.
				List.Add(value);

				if (owner != null)
					owner.Invalidate();
			}

			/// <summary>
			/// Gets the image at the given index.
			/// </summary>
			/// <param name="index">The zero-based index of the image.</param>
			public virtual System.Drawing.Image this[int index]
			{
				get
				{
					// Returns null when the stored element is not an Image, because of the 'as'
					// cast.
					return List[index] as System.Drawing.Image;
				}
			}

			/// <summary>
			/// Adds an array of icons to the collection.
			/// </summary>
			/// <param name="images">Array of Bitmap controls to add to the collection.</param>
			public void AddRange(System.Drawing.Image[] images)
			{
				if (images == null)
				{
					throw new ArgumentNullException("controls");
				}
        
				// Add each icon in the array to the collection.
				for (int i = 0; i < images.Length; i++)
				{
					// Each element goes through Add, so a null element throws after the ones
					// before it are already added.
					this.Add(images[i]);
				}
			}

			/// <summary>
			/// Clears the collection of Bitmaps.
			/// </summary>
			public new void Clear()
			{
				// Remove each icon from the collection.
				while (this.Count > 0)
				{
					// Removes from the front one item at a time through RemoveAt, so each removal
					// also repaints the owner.
					this.RemoveAt(0);
				}
			}

			/// <summary>
			/// Determines if the collection contains a specific icon.
			/// </summary>
			/// <param name="image">Icon to locate in the collection.</param>
			/// <returns>True if the icon is found in the collection. Otherwise, false.</returns>
			public bool Contains(System.Drawing.Image image)
			{
				if (image == null)
				{
					throw new ArgumentNullException("image");
				}

				// Use IndexOf to find the requested control.
				return (this.IndexOf(image) != -1);
			}

			/// <summary>
			/// Returns the index of a icon in the collection.
			/// </summary>
			/// <param name="image">Icon to find in the collection.</param>
			/// <returns>The index of the icon, if found in the collection. If not, -1.</returns>
			public int IndexOf(System.Drawing.Image image)
			{
				if (image == null)
				{
					throw new ArgumentNullException("image");
				}

				// Matches by reference identity, so an equal but separate Image instance is not
				// found.
				int index;

				// Search the collection.
				for (index = 0; index < this.Count; index++)
				{
					// Does this icon have the same value as the target?
					if (System.Object.ReferenceEquals(this[index], image))
					{
						// Yes, break out of the loop with the current index.
						break;
					}
				}

				// If we went through the entire collection without finding 
				// a matching value, then we didn't find the icon.
				if (index == this.Count)
				{
					// We didn't find the icon, set the index to -1.
					return -1;
				}
				else
				{
					// Return the index where we found the icon.
					return index;
				}
			}

			/// <summary>
			/// Removes an icon from the collection.
			/// </summary>
			/// <param name="value">The Bitmap control to remove from the collection.</param>
			public void Remove(System.Drawing.Image value)
			{
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}

				// Rejects null, removes the first matching element, then repaints the owner.
				this.List.Remove(value);

				owner.Invalidate();
			}

			/// <summary>
			/// Removes an icon from the collection by index.
			/// </summary>
			/// <param name="index">The zero-based index of the icon to remove from the collection.</param>
			public void RemoveAt(int index)
			{
				// Remove the icon from the collection by index.
				this.Remove(this[index]);
			}

			/// <summary>
			/// Clamps index into 0..Count, returns without change if the image is absent or already
			/// there, else removes and reinserts it. Example with [A,B,C]: Move(C,1) gives [A,B]
			/// then [A,C,B]; Move(A,3) leaves [B,C], and since 3 &gt; 2 A is appended, giving
			/// [B,C,A]. It works on List directly, so unlike Add and Remove it does not invalidate
			/// the owner.
			/// </summary>
			public void Move(System.Drawing.Image value, int index)
			{
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}

				// Make sure our index is locked in range.
				if (index < 0)
				{
					index = 0;
				}
				else if (index > this.Count)
				{
					index = this.Count;
				}

				// Confirm this is a valid move before doing it.
				if (!Contains(value) || (IndexOf(value) == index))
				{
					return;
				}

				// Do the move.
				List.Remove(value);
				// After the removal Count is one smaller, so an index equal to the old Count is
				// past the end and the image is appended instead of inserted.
				if (index > this.Count)
				{
					List.Add(value);
				}
				else
				{
					List.Insert(index, value);
				}
			}

			public void MoveToTop(System.Drawing.Image value)
			{
				Move(value, 0);
			}

			public void MoveToBottom(System.Drawing.Image value)
			{
				Move(value, this.Count);
			}
		}



		/// <summary>
		/// Top color of the vertical background gradient used when no BackGroundImage is set; this
		/// setter and the ones below repaint only when the value really changes.
		/// </summary>
		public System.Drawing.Color StartColor
		{
			get{return m_gradienStart;} 
			set
			{
				if (m_gradienStart != value) 
				{
					m_gradienStart = value;
					Invalidate();
				}
			}
		}


		public System.Drawing.Color EndColor
		{
			get{return m_gradientEnd;}
			set
			{
				if (m_gradientEnd != value) 
				{
					m_gradientEnd = value;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets or sets left logo image (if exists)
		/// </summary>
		public System.Drawing.Image LogoImage
		{
			get{return m_logoImage;}
			set
			{
				if (m_logoImage != value) 
				{
					m_logoImage = value;
					Invalidate();
				}
			}
		}


		/// <summary>
		/// Pixels added to every button's x position after the logo width; OnMouseUp also uses a
		/// positive value as a sign that buttons are drawn away from their native rectangles.
		/// </summary>
		public int ButtonsOffset
		{
			get{return m_nButtonsOffs;}			
			set
			{
				if (m_nButtonsOffs != value) 
				{
					m_nButtonsOffs = value;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Width of the right-edge strip; it takes effect on the next resize, when OnResize
		/// re-evaluates button visibility.
		/// </summary>
		public int WrapableWidth
		{
			get{return m_endWrapWidth;}
			set
			{
				if (m_endWrapWidth != value) 
				{
					m_endWrapWidth = value;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets or sets button corner rounding radius
		/// </summary>
		public int ButtonCornerRadius
		{
			get{return m_nButtonRadius;}
			set
			{
				if (m_nButtonRadius != value) 
				{
					m_nButtonRadius = value;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Extra pixels per button index, so button i is shifted by ButtonSpacing * i in addition
		/// to the logo width and ButtonsOffset.
		/// </summary>
		public int ButtonSpacing
		{
			get{return m_nButtonSpacing;}
			set
			{
				if (m_nButtonSpacing != value) 
				{
					m_nButtonSpacing = value;
					Invalidate();
				}
			}
		}

		[EditorAttribute(typeof(ImagesCollectionEditor), typeof(UITypeEditor))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[DefaultValue(null)]
		public ImagesCollection ActiveImages
		{
			get { return m_activeImages;}
			set{m_activeImages = value;}
		}
      		
		[DefaultValue(null)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[EditorAttribute(typeof(ImagesCollectionEditor), typeof(UITypeEditor))]
		public ImagesCollection DownImages
		{
			get { return m_downImages;}
			set{m_downImages = value;}
		}
      		
		/// <summary>
		/// The collections are created bound to this toolbar so their changes repaint it, and both
		/// indexes start at -1 for no button.
		/// </summary>
		public XPToolBar()
		{
			m_normalImages = new ImagesCollection(this);
			m_activeImages = new ImagesCollection(this);
			m_downImages = new ImagesCollection(this);
			m_selImages = new ImagesCollection(this);
		
			m_nCurrentActiveBtn = m_nCurrentPressedBtn= -1;
			ResizeRedraw = true;

			LogoImage = null;
			ButtonsOffset = 0;

			StartColor = Color.FromArgb(246,233,243);
			EndColor = Color.FromArgb(245,208, 233);
			
			// UserPaint with double buffering puts all painting in OnPaint and OnPaintBackground,
			// drawn off-screen first.
			SetStyle(ControlStyles.UserPaint | ControlStyles.DoubleBuffer | ControlStyles.AllPaintingInWmPaint,true);
			UpdateStyles();					

			// The NativeWindow gets a handle only when ShowFloatToolTip creates one.
			toolTip = new NativeWindow();

			// Turns off the base toolbar's own tooltips; hover handlers check this same property
			// before drawing their own, so custom tips appear only after a caller sets it true.
			ShowToolTips = false;
		}


		/// <summary>
		/// Returns at once for empty or whitespace text; otherwise destroys any previous tooltip
		/// window, creates a new native tooltip window as a child of the toolbar, places it topmost
		/// without activating it, registers one tracking tool carrying the text, sets
		/// black-on-light-yellow colors, sets the track position and activates tracking.
		/// </summary>
		private void ShowFloatToolTip(int x,int y ,string info )
		{
			if (info.Trim().Length == 0)
				return;

			CreateParams p = new CreateParams();
			p.ClassName = "tooltips_class32";
			p.Style = WS_POPUP | TTS_ALWAYSTIP | TTS_NOPREFIX;
			p.Parent = Handle;
			
			TOOLINFO ti = new TOOLINFO();

			// An existing tooltip is deactivated and its handle destroyed before a new one is
			// created, so at most one tooltip window exists at a time.
			if( toolTip.Handle != IntPtr.Zero )
			{
				NativeMethods.SendMessage( toolTip.Handle, TTM_SETMAXTIPWIDTH, 0, 300);
				NativeMethods.SendMessage( toolTip.Handle, TTM_TRACKACTIVATE, 0, ref ti);
				toolTip.DestroyHandle();
				toolTip.AssignHandle( IntPtr.Zero );
			}
			toolTip.CreateHandle( p );

			IntPtr hWndInsertAfter = new IntPtr(HWND_TOPMOST);

			// Places the window in the topmost z-order at x,y; SWP_NOSIZE makes the 25x25 size
			// ignored and SWP_NOACTIVATE keeps focus on the form.
			NativeMethods.SetWindowPos(toolTip.Handle, hWndInsertAfter,x,y,25,25, 
				SWP_NOSIZE | SWP_NOACTIVATE);
			

			ti.cbSize = Marshal.SizeOf(ti);
			ti.uFlags = TTF_TRACK;
			ti.hwnd = Handle;
			ti.lpszText = info;

			int fgColor = ColorTranslator.ToWin32( Color.Black );
			int bkColor = ColorTranslator.ToWin32( Color.LightYellow );

			NativeMethods.GetClientRect(Handle,ref ti.rect);
			ti.rect.right = ti.rect.top = ti.rect.left = ti.rect.bottom = 0;

			// Packs both coordinates into one int with x in the low word and y in the high word,
			// as TTM_TRACKPOSITION expects; for x=40, y=30 this is 40 + 30*65536 = 1966120.
			int lpttp = x | (y << 16);

			NativeMethods.SendMessage( toolTip.Handle, TTM_ADDTOOLW, 0, ref ti ); 
			NativeMethods.SendMessage( toolTip.Handle, TTM_SETTIPBKCOLOR, bkColor ,ref ti);
			NativeMethods.SendMessage( toolTip.Handle, TTM_SETTIPTEXTCOLOR, fgColor ,ref ti);
			NativeMethods.SendMessage( toolTip.Handle, TTM_TRACKPOSITION, 0 ,lpttp);
			NativeMethods.SendMessage( toolTip.Handle, TTM_SETMAXTIPWIDTH, 0, 300);
			// Activates tracking last, after the tool, colors, width and position are set, so the
			// tip appears fully set up.
			NativeMethods.SendMessage( toolTip.Handle, TTM_TRACKACTIVATE, 1 ,ref ti);				
		}


		/// <summary>
		/// Paints button background
		/// </summary>
		/// <param name="pe"></param>
		/// <param name="btnState"></param>
		public void PaintButtonBackgroundA(PaintEventArgs pe, HMButtonState btnState)
		{
			// Alternative background painter with a diagonal gradient; in Normal state it paints
			// nothing, and rounded corners come from a GDI region instead of a path.
			Color backC = Color.Empty;
			Color foreC = Color.Empty; 

			switch(btnState)
			{
				case HMButtonState.Active:
					backC = Color.White;
					foreC = Color.FromArgb(227,197,147);
					break;
				case HMButtonState.Pushed:
					foreC = Color.White;
					backC = Color.FromArgb(227,197,147);
					break;
				case HMButtonState.Pressed:					
					foreC = Color.White;
					backC = Color.FromArgb(227,197,147);		
					break;
				case HMButtonState.Normal:
					break;
			}

			LinearGradientBrush b = new LinearGradientBrush(
				pe.ClipRectangle,
				backC, 
				foreC,
				LinearGradientMode.ForwardDiagonal);
				
			if (btnState != HMButtonState.Normal)
			{
				Pen p = new Pen(Color.FromArgb(0,0,170));
				if (ButtonCornerRadius != 0) 
				{
					IntPtr hrgn = NativeMethods.CreateRoundRectRgn(pe.ClipRectangle.Left, 
						pe.ClipRectangle.Top, pe.ClipRectangle.Right, 
						pe.ClipRectangle.Bottom, ButtonCornerRadius, ButtonCornerRadius);

					// Region.FromHrgn builds its own GDI+ region, so the GDI region handle is
					// deleted right after the conversion.
					Region r = System.Drawing.Region.FromHrgn(hrgn);
					NativeMethods.DeleteObject(hrgn);
					if (r != null) 
					{
						pe.Graphics.FillRegion(b, r);
					}
				}
				else 
				{
					pe.Graphics.FillRectangle(b, pe.ClipRectangle);
					pe.Graphics.DrawRectangle(p,pe.ClipRectangle);
				}
			}
		}

		/// <summary>
		/// Paints button background
		/// </summary>
		/// <param name="pe"></param>
		/// <param name="btnState"></param>
		public void PaintButtonBackground(PaintEventArgs pe, HMButtonState btnState)
		{
			// Fills the clip rectangle with a vertical gradient from backC at the top to foreC at
			// the bottom and outlines it in dark blue; in Normal state nothing is drawn. A
			// non-zero ButtonCornerRadius switches to the rounded path from CreateRoundRect.
			Color backC = Color.Empty;
			Color foreC = Color.Empty; 

			switch(btnState)
			{
				case HMButtonState.Active:
					backC = Color.White;
					foreC = Color.FromArgb(255, 212, 151);
					break;
				case HMButtonState.Pushed:
					backC = Color.FromArgb(255, 209, 140);
					foreC = Color.FromArgb(254, 156, 79);
					break;
				case HMButtonState.Pressed:					
					backC = Color.FromArgb(254, 148, 81);
					foreC = Color.FromArgb(255, 210, 141);		
					break;
				case HMButtonState.Normal:
					break;
			}

			LinearGradientBrush b = new LinearGradientBrush(
				pe.ClipRectangle,
				backC, 
				foreC,
				LinearGradientMode.Vertical);
				
			if (btnState != HMButtonState.Normal)
			{
				Pen p = new Pen(Color.FromArgb(0,0,170));
				if (ButtonCornerRadius != 0) 
				{					
					// Flattening turns the arcs into line segments before the path becomes a fill
					// region; the same path is then used for the outline.
					GraphicsPath path = CreateRoundRect( pe.ClipRectangle, ButtonCornerRadius);
					path.Flatten();
					Region r = new Region(path);
					if (r != null) 
					{
						pe.Graphics.FillRegion(b, r);
						pe.Graphics.DrawPath(p, path);
					}
				}
				else 
				{
					pe.Graphics.FillRectangle(b, pe.ClipRectangle);
					pe.Graphics.DrawRectangle(p,pe.ClipRectangle);
				}
			}
		}

		/// <summary>
		/// Shifts each native button rectangle the same way OnPaint does and returns the first
		/// enabled button containing pt, or -1. Example: logo 32 px wide, ButtonsOffset 4,
		/// ButtonSpacing 2, button 3 with native X 50 is tested at X 50 + 6 + 36 = 92.
		/// </summary>
		protected int ButtonIndexFromPoint(Point pt)
		{
			int logoWidth = (LogoImage != null) ? LogoImage.Width : 0;
			int offset = logoWidth + ButtonsOffset;
			for(int i= 0 ;i < this.Buttons.Count ; i++)
			{
				ToolBarButton b = Buttons[i];
				Rectangle bRect = b.Rectangle;
				bRect.Offset((ButtonSpacing * i) + offset, 0);

				// A disabled button under the point yields -1, the same as empty space, so it gets
				// no hover, press or hand cursor.
				if (bRect.Contains(pt) && Buttons[i].Enabled )
				{
					return i;
				}
			}
			return -1;
		}

		/// <summary>
		/// Draws the logo at its natural size against the left edge, centered vertically; any
		/// drawing error is reported through MessageShower instead of being thrown.
		/// </summary>
		protected void DrawLogo(Graphics g)
		{
			try
			{
				ImageAttributes imgAttrib = new ImageAttributes();
				// Example: a 40 px high toolbar with a 32 px logo gives y = (40 - 32) / 2 = 4.
				Point pt = new Point(0, (Height -m_logoImage.Height) / 2);
				Rectangle rect = new Rectangle(pt, m_logoImage.Size);
				g.DrawImage(m_logoImage,rect, 
					0, 0,
					m_logoImage.Width,
					m_logoImage.Height,
					GraphicsUnit.Pixel,
					imgAttrib);
			}
			catch(Exception ex)
			{
				MessageShower.ShowError(ex.Message);
			}			
		}
		/// <summary>
		/// Sets Pushed to false on every button except the one at the current pressed index, so a
		/// button under an active left mouse-down keeps its state.
		/// </summary>
		public void ResetAllChecking()
		{			
			foreach(ToolBarButton btn in Buttons)
			{
				if (Buttons.IndexOf(btn) != m_nCurrentPressedBtn)
					btn.Pushed = false;
			}
		}


		/// <summary>
		/// Creates round rectgle path
		/// </summary>
		/// <param name="rect">bounds to crerate rounded rectangle in</param>
		/// <param name="radius">corner rounding radius</param>
		/// <returns>GraphicsPath object with rounded rectangle inside</returns>
		protected GraphicsPath CreateRoundRect(Rectangle rect, int radius)
		{			
			// Builds the outline from straight sides and quarter arcs with diameter radius * 2 at
			// each corner, at start angles 270 (top right), 0 (bottom right), 90 (bottom left) and
			// 180 (top left); GraphicsPath joins each new segment to the end of the previous one.
			GraphicsPath path = new GraphicsPath();
			// top side
			path.AddLine(rect.Left + radius,rect.Top,
				rect.Right - radius * 2,rect.Top);

			path.AddArc(rect.Right - radius * 2, rect.Top,
				radius * 2,radius*2, 270, 90);

			path.AddLine(rect.Right, rect.Top + radius,
				rect.Right,rect.Bottom - radius * 2);

			path.AddArc(rect.Right - radius * 2,rect.Bottom - radius * 2,
				radius * 2, radius * 2, 0, 90);

			path.AddLine(rect.Right - radius * 2,rect.Bottom,
				rect.Left + radius * 2,rect.Bottom);

			path.AddArc(rect.Left, rect.Bottom - radius * 2, radius * 2,
				radius * 2, 90, 90);
 
			path.AddArc(rect.Left, rect.Top, radius * 2, radius * 2, 180, 90);

			return path;
		}

		/// <summary>
		/// ToolBar mouse over event
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseHover(EventArgs e)
		{						
			// Runs after the hover delay: shows the button's tooltip 24 px below the cursor,
			// passes the text to an IActionNotify form and clears m_bfirstHint, all only when the
			// button has tooltip text.
			base.OnMouseHover (e);

			Point pt = PointToClient(Cursor.Position);
			int nBtnIndex = ButtonIndexFromPoint(pt);			
			if (nBtnIndex != -1) 
			{
				if( Buttons[nBtnIndex].ToolTipText.Length > 0)
				{
				if( ShowToolTips )
					ShowFloatToolTip( pt.X, pt.Y + 24, Buttons[nBtnIndex].ToolTipText); 

				Form frm = FindForm();
				if (frm != null && frm is IActionNotify) 
				{   
					ToolBarButton btn = Buttons[nBtnIndex];
					string notifyString = btn.ToolTipText;
					if (notifyString.Trim().Length != 0)
						((IActionNotify)frm).ShowHint( notifyString );
				}
				// From now until the mouse leaves, OnCurrentActiveButtonChanged shows tooltips
				// immediately as the mouse moves between buttons.
				m_bfirstHint  = false;
				}
			}
		}


		protected override void WndProc(ref Message m)
		{
			// Every WM_NOTIFY is dropped before base.WndProc, so the base ToolBar never handles
			// notification messages sent to this window.
			if( m.Msg == WM_NOTIFY )
                return;
			base.WndProc (ref m);
		}

		protected override void OnPaintBackground(PaintEventArgs pe)
		{		
			// Fills the whole control, not just the clip rectangle: a BackGroundImage is tiled
			// with mirroring on both axes, otherwise a vertical gradient runs from StartColor at
			// the top to EndColor at the bottom.
			Rectangle r = new Rectangle(new Point(0,0), this.Size);
			System.Drawing.Brush b;
			if (BackGroundImage != null) 
			{
				b = new TextureBrush(BackGroundImage, System.Drawing.Drawing2D.WrapMode.TileFlipXY);
			}
			else 
			{
				b = new LinearGradientBrush(r, StartColor, EndColor, LinearGradientMode.Vertical);
			}
			
			pe.Graphics.FillRectangle( b, r);			
		}

		private Icon GetIcon(ImageList imgLst,int index)
		{	
			// Asks the native image list for an icon handle at index and wraps it, returning null
			// when the call gives no handle.
			IntPtr hIcon = NativeMethods.ImageList_GetIcon(imgLst.Handle,
				index, ILD_IMAGE );
			if ( hIcon != IntPtr.Zero )
				return Icon.FromHandle( hIcon );
			return null;
		}

		private bool DrawIcon(Graphics g,XPToolBar.ImagesCollection imgLst, int index, int x , int y )
		{
			// Returns false without drawing when the collection is null or the element is not an
			// Image; otherwise draws it at its natural size with its top-left corner at x,y.
			if (imgLst == null)
				return false;

			System.Drawing.Image img = imgLst[index];
			if (img == null)
				return false;	

			g.DrawImage(img, new Rectangle(x, y, img.Width, img.Height));

			return true;
		}
		/// <summary>
		/// Raises the Paint event
		/// </summary>
		/// <param name="pe"></param>
		protected override void OnPaint(PaintEventArgs pe)
		{			
			// Any exception is written to the console, which also ends painting of the buttons not
			// yet drawn in this pass.
			try
			{

				if(LogoImage != null)
					DrawLogo(pe.Graphics);
				
				for (int i = 0 ; i < Buttons.Count;i++)
				{			
					ToolBarButton b = Buttons[i];
					if (!b.Visible)
						continue;

					Rectangle bRect = b.Rectangle;
					// Same shift as ButtonIndexFromPoint and OnResize, so the painted, hit-tested
					// and wrapped positions agree.
					bRect.Offset(ButtonsOffset +( ButtonSpacing * i ), 0);

					if (LogoImage != null)
						bRect.Offset(LogoImage.Width, 0);
                    
					// The checks below resolve to: Pushed if the button is pushed; otherwise
					// Pressed if it is under a left mouse-down; otherwise Active if hovered;
					// otherwise Normal. A pressed button that is also hovered therefore shows as
					// Pressed.
					HMButtonState state = HMButtonState.Normal;
					
					if (i == m_nCurrentActiveBtn)  state = HMButtonState.Active;	
					if (i == m_nCurrentPressedBtn)  state = HMButtonState.Pressed;							
					if ( b.Pushed ) 
						state = HMButtonState.Pushed;
					if ( !b.Pushed && i == m_nCurrentActiveBtn) 
						state = HMButtonState.Active;
					if ( !b.Pushed && i == m_nCurrentPressedBtn)
						state = HMButtonState.Pressed;							
				
					// Buttons without an ImageIndex, or with NormalImages set to null, get neither
					// image nor text.
					if( NormalImages != null && b.ImageIndex != -1)
					{
						int xPos = bRect.X;
						int yPos = bRect.Y;
						if (b.Enabled) 
						{
							switch (state) 
							{
								case HMButtonState.Active:
									if( (ActiveImages != null ) && ( b.ImageIndex < ActiveImages.Count)  )
										DrawIcon(pe.Graphics, ActiveImages, b.ImageIndex,xPos,yPos);
                                    else
										DrawIcon(pe.Graphics, NormalImages, b.ImageIndex,xPos,yPos);
									break;
								case HMButtonState.Pressed:
									if( (DownImages != null ) && ( b.ImageIndex < DownImages.Count)  )
										DrawIcon(pe.Graphics, DownImages, b.ImageIndex,xPos,yPos);					
									else
										DrawIcon(pe.Graphics, NormalImages, b.ImageIndex,xPos,yPos);
									break;
								default:
									// Normal and Pushed both land here; a pushed button uses
									// SelectedImages when that list reaches its ImageIndex,
									// otherwise the normal image.
									if ((b.Pushed) && ( SelectedImages != null ) && (b.ImageIndex < SelectedImages.Count))
		 								DrawIcon(pe.Graphics, SelectedImages, b.ImageIndex,xPos,yPos);					
									else 
										DrawIcon(pe.Graphics, NormalImages, b.ImageIndex,xPos,yPos);
									break;
							}
							StringFormat f = new StringFormat();
							f.LineAlignment = StringAlignment.Far;
							f.Alignment = StringAlignment.Center;
							// Caption sits bottom-centered in the button, moved 1 px right and 3
							// px up; a pressed button gets halo text in a lightened ForeColor
							// instead of plain text.
							bRect.Offset(1, -3);
							if (state == HMButtonState.Pressed)
								DrawHelper.DrawHaloText(pe.Graphics, b.Text, Font, ControlPaint.Light(ForeColor), bRect, f);
							else
								pe.Graphics.DrawString(b.Text,this.Font,new SolidBrush(this.ForeColor),bRect,f);
						}
						else 
						{
							StringFormat f = new StringFormat();
							f.LineAlignment = StringAlignment.Far;
							f.Alignment = StringAlignment.Center;
							bRect.Inflate(-2, -6);
							bRect.Offset(-3, -2);
							// Disabled buttons draw their image from the base toolbar's ImageList
							// in grayed form, not from NormalImages, inside a rectangle shrunk and
							// shifted for the grayed text.
							Image buttonImage = ImageList.Images[b.ImageIndex];
							ControlPaint.DrawImageDisabled(pe.Graphics, buttonImage, xPos, yPos,Color.Transparent);
							ControlPaint.DrawStringDisabled(pe.Graphics, b.Text, this.Font, this.ForeColor, bRect, f);
						}
					}
				}
			}
			catch(Exception ex)
			{
				System.Console.WriteLine(ex.Message);
			}
        
		}
		/// <summary>
		/// Called when the hovered index changes: shows a tooltip centered under the hovered button
		/// 24 px below the cursor, unless this is the first hint since the mouse entered, and
		/// passes the button's tooltip text to an IActionNotify form.
		/// </summary>
		protected void OnCurrentActiveButtonChanged()
		{
			// showing tooltip
			Point pt = PointToClient(Cursor.Position);
			int nBtnIndex = ButtonIndexFromPoint(pt);			
			if (nBtnIndex != -1) 
			{
				int logoWidth = (LogoImage != null) ? LogoImage.Width : 0;
				int offset = logoWidth + ButtonsOffset;            
				Rectangle r = Buttons[nBtnIndex].Rectangle;
				r.Offset((ButtonSpacing * nBtnIndex) + offset, 0);
				// The x position is the middle of the shifted button rectangle, not the cursor, so
				// the tip stays aligned with the button.
				if (ShowToolTips && !m_bfirstHint) 
					ShowFloatToolTip( r.X + r.Width/2, pt.Y + 24, Buttons[nBtnIndex].ToolTipText); 

				Form frm = FindForm();
				if (frm != null && frm is IActionNotify) 
				{   
					ToolBarButton btn = Buttons[nBtnIndex];
					string notifyString = btn.ToolTipText;
					if (notifyString.Trim().Length != 0)
						((IActionNotify)frm).ShowHint( notifyString );
				}
			}		
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			Point pt = new Point(e.X, e.Y);
			int nBtnIndex = ButtonIndexFromPoint(pt);
			// Repaints and notifies only when the hovered index changes, so moving within one
			// button does not redraw or re-show the tooltip.
			if (m_nCurrentActiveBtn != nBtnIndex) 
			{			
				Invalidate();
				m_nCurrentActiveBtn = nBtnIndex;

				OnCurrentActiveButtonChanged();
			}

			// Hand cursor only over an enabled, not pushed button; empty space and pushed buttons
			// keep the default cursor.
			if	( (nBtnIndex == -1) || (nBtnIndex != -1 && Buttons[nBtnIndex].Pushed))
                Cursor = Cursors.Default;
			else
				Cursor = Cursors.Hand;
				

			base.OnMouseMove (e);
		}

		/// <summary>
		/// Raises the MouseUp event
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseUp(MouseEventArgs e)
		{			
			// When a logo or positive ButtonsOffset shifts the buttons, the click is raised here
			// from the custom pressed index; OnButtonClick forwards it only if the pressed button
			// is still the hovered one.
			if (LogoImage != null || ButtonsOffset > 0) 
			{
				if (m_nCurrentPressedBtn != -1)
				{
					ToolBarButton b = Buttons[m_nCurrentPressedBtn];
					if (!b.Pushed) 
					{
						OnButtonClick(new ToolBarButtonClickEventArgs(b));
					}
				}
			}
			// Both indexes are cleared after the click check, which needs the hovered index still
			// set.
			m_nCurrentActiveBtn = m_nCurrentPressedBtn = -1;
			Invalidate();
			base.OnMouseUp (e);
		}

		/// <summary>
		/// Raises the MouseDown event
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseDown(MouseEventArgs e)
		{		
			if (e.Button == MouseButtons.Left) 
			{
				Point pt = new Point(e.X, e.Y);
				// Only the left button records a pressed index; -1 when the press is outside every
				// enabled button, and the hint is hidden only for a press on a button.
				m_nCurrentPressedBtn =  ButtonIndexFromPoint(pt);
				if (m_nCurrentPressedBtn != -1) 
				{
					Form frm = FindForm();
					if (frm != null && frm is IActionNotify) 
						((IActionNotify)frm).HideHint();
				}
				Invalidate();

			}
			base.OnMouseDown (e);
		}

		/// <summary>
		/// Raises the MouseLeave event
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseLeave(EventArgs e)
		{
			m_nCurrentActiveBtn = -1;
			Invalidate();

			// Destroys the native tooltip window so no tip stays on screen after the mouse leaves.
			if (toolTip != null && toolTip.Handle != IntPtr.Zero) 
			{
				toolTip.DestroyHandle();  
				toolTip.AssignHandle(IntPtr.Zero);      
    		} 

			// Re-arms the wait for a hover-delay hint before tooltips follow the mouse again.
			m_bfirstHint  = true;
			base.OnMouseLeave (e);
		}
		protected override void OnButtonClick(ToolBarButtonClickEventArgs e)
		{            
			// Forwards the click only when the button is the hovered one, then clears the hovered
			// index so a repeat call for that button is not forwarded until OnMouseMove sets it
			// again.
			int nBtnIndex = Buttons.IndexOf(e.Button); 
			if (nBtnIndex == m_nCurrentActiveBtn)
			{
				m_nCurrentActiveBtn = -1;
				base.OnButtonClick(e);
			}
		}
      		
		/// <summary>
		/// Raises the Resize event
		/// </summary>
		/// <param name="e"></param>
		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);
			if (Buttons == null)
				return;

			// Strip of WrapableWidth at the right edge. Example: Width 400 and WrapableWidth 60
			// give x 340 to 400; a button drawn at x 330 with width 24 spans to 354 and is hidden.
			Rectangle wrapRect = new Rectangle(Width - WrapableWidth, 0, WrapableWidth, Height);

			for(int i = 0; i < Buttons.Count;i++)
			{
				ToolBarButton b = Buttons[i];
				Rectangle bRect = b.Rectangle;
				bRect.Offset(ButtonsOffset +( ButtonSpacing * i ), 0);
				if (LogoImage != null)
					bRect.Offset(LogoImage.Width, 0);
				// Hidden buttons are skipped by OnPaint. With WrapableWidth 0 the strip has no
				// width, yet Rectangle.IntersectsWith still counts a button that reaches past the
				// right edge as intersecting.
				b.Visible = !wrapRect.IntersectsWith(bRect);
			}			
		}
	}
}
