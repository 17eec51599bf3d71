/*
 * Paints a ComboBox entirely by itself: a rounded window region with a gradient border, the text
 * of the selected string item, and a popup button drawn from up to three images. The button image
 * follows m_eButtonState. Mouse moves over the button make it Active, opening the list from the
 * button makes it Pressed, and leaving the control or changing the selection returns it to Normal.
 * WndProc turns WM_MOUSEMOVE and WM_MOUSELEAVE into OnMouseEnter and OnMouseLeave calls.
 * LockDropDown disables the control and closes any list that opens.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Security;
using System.Security.Permissions;
using System.Windows.Forms;

using Bradanor.SA.Core;
using Bradanor.SA.IO;

#endregion

namespace Bradanor.SA.Gui
{
	/// <summary>
	/// A Combobox with skinnable arrows
	/// </summary>
	public class SkinCombo : ComboBox, ISupportInitialize
	{
		#region Internal data types

		/// <summary>
		/// Popup Button State
		/// </summary>
        public enum PopupButtonState { Normal = 0, Active = 1, Pressed = 2 }

		#endregion

        #region Private data members

        private const int WM_MOUSELEAVE = 0x02A3;
        private const int WM_MOUSEMOVE = 0x0200;

        /// <summary>
        /// The lock drop
        /// </summary>
        private bool m_bLockDrop;

        /// <summary>
        /// The expand button normal
        /// </summary>
        private Image m_expandBtnNormal;

        /// <summary>
        /// The expand button active
        /// </summary>
        private Image m_expandBtnActive;

        /// <summary>
        /// The expand button pressed
        /// </summary>
        private Image m_expandBtnPressed;

        /// <summary>
        /// The button state
        /// </summary>
        private PopupButtonState m_eButtonState;

        /// <summary>
        /// The mouse enter
        /// </summary>
        private bool m_bMouseEnter;

        #endregion

		#region Constructor

        public SkinCombo()
            : base()
        {
            // Enable double buffering
            ResizeRedraw = true;
            // UserPaint hands all drawing to OnPaintBackground and OnPaint, and DoubleBuffer with
            // AllPaintingInWmPaint paints both into one buffer against flicker. ResizeRedraw
            // repaints after every size change, and UpdateStyles applies the styles to an existing
            // window.
            SetStyle(ControlStyles.DoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);
            UpdateStyles();

            m_eButtonState = PopupButtonState.Normal;
            m_bMouseEnter = false;
            // Default text colour; EndInit replaces it when a Localizer instance exists.
            ForeColor = Color.FromArgb(16, 134, 162);
            m_bLockDrop = false;
        }

		#endregion

        #region Adjust Region

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            // Create round region
            IntPtr hRgn = NativeMethods.CreateRoundRectRgn(0, 0, this.Width, this.Height, 5, 5);
            // The region is rebuilt on each resize to the control's size with 5-pixel rounded
            // corners, and the GDI handle is deleted once the Region has been made from it.
            Region = Region.FromHrgn(hRgn);
            NativeMethods.DeleteObject(hRgn);
        }

        protected override void OnPaintBackground(PaintEventArgs pe)
        {
            SolidBrush sb;

            // LockDropDown also sets Enabled to false, so a locked control keeps BackColor while a
            // control that is only disabled takes the system Control colour.
            if (LockDropDown)
            {
                sb = new SolidBrush(this.BackColor);
            }
            else
            {
                sb = new SolidBrush(Enabled ? this.BackColor : Color.FromKnownColor(KnownColor.Control));
            }

            // Adjust and draw region border
            LinearGradientBrush brs = new LinearGradientBrush(this.ClientRectangle, ControlPaint.Light(this.ForeColor), Color.White, LinearGradientMode.ForwardDiagonal);
          
            // With a region set, the whole shape is filled with the gradient and the interior
            // inset by 4 px is then overdrawn solid, leaving a 4-px gradient border; a 120x24
            // control gets an interior of (4, 4, 112, 16).
            if (Region != null)
            {
                pe.Graphics.FillRegion(brs, Region);
                pe.Graphics.FillRectangle(sb, 4, 4, this.Width - 8, this.Height - 8);
            }
            else
            {
                pe.Graphics.FillRectangle(sb, this.ClientRectangle);
            }

            sb.Dispose();
            brs.Dispose();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Only string items are written here, with 16 px kept free on the right; other item
            // types are left to subclasses.
            if (SelectedIndex != -1 && SelectedItem is string)
            {
                Rectangle rtTemp = Rectangle.FromLTRB(DisplayRectangle.Left + 4,
                    DisplayRectangle.Top,
                    DisplayRectangle.Right - 16,
                    DisplayRectangle.Bottom);
                StringFormat sf = new StringFormat();
                sf.LineAlignment = StringAlignment.Center;
                sf.FormatFlags = StringFormatFlags.LineLimit;
                sf.Trimming = StringTrimming.EllipsisWord;
                e.Graphics.DrawString(SelectedItem.ToString(), Font, new SolidBrush(ForeColor), rtTemp, sf);
            }

            // Without an ExpandButtonNormal image no button is drawn. The image is right-aligned
            // at the top, and the Active or Pressed image is used when set, otherwise the Normal
            // one.
            if (ExpandButtonNormal != null)
            {
                int x = this.Width - ExpandButtonNormal.Width;
                Image img = ExpandButtonNormal;

                switch (m_eButtonState)
                {
                    case PopupButtonState.Active:
                        if (ExpandButtonActive != null)
                        {
                            img = ExpandButtonActive;
                        }
                        break;
                    case PopupButtonState.Pressed:
                        if (ExpandButtonPressed != null)
                        {
                            img = ExpandButtonPressed;
                        }
                        break;
                }

                e.Graphics.DrawImage(img, x, 0);
            }
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            base.OnDrawItem(e);

            // Only rows of the open list are drawn; Control items show their Text and others their
            // ToString result.
            if (DroppedDown && e.Index != -1)
            {
                e.DrawBackground();
                SolidBrush sb = new SolidBrush(e.ForeColor);
                StringFormat sf = new StringFormat();
                sf.LineAlignment = StringAlignment.Center;
                sf.FormatFlags = StringFormatFlags.LineLimit;
                if (Items[e.Index] is Control)
                {
                    e.Graphics.DrawString(((Control)Items[e.Index]).Text, e.Font, sb, e.Bounds, sf);
                }
                else
                {
                    e.Graphics.DrawString(Items[e.Index].ToString(), e.Font, sb, e.Bounds, sf);
                }
                e.DrawFocusRectangle();
            }
       }

        #endregion

        #region Events

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            if (LockDropDown)
                return;

            // While the button is Pressed the hover logic is skipped, so the pressed image stays
            // until a mouse up, a selection or leaving the control resets it. The state change and
            // Invalidate happen only on a transition, not on every move.
            if (m_eButtonState != PopupButtonState.Pressed)
            {
                if (PopupBtnRect.Contains(e.X, e.Y))
                {
                    if (m_eButtonState != PopupButtonState.Active)
                    {
                        this.Cursor = Cursors.Hand;
                        m_eButtonState = PopupButtonState.Active;
                        Invalidate();
                    }
                }
                else
                {
                    if (m_eButtonState != PopupButtonState.Normal)
                    {
                        this.Cursor = Cursors.Default;
                        m_eButtonState = PopupButtonState.Normal;
                        Invalidate();
                    }
                }
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            // Leaving the control returns the button to Normal and restores the default cursor.
            m_eButtonState = PopupButtonState.Normal;
            this.Cursor = Cursors.Default;
            Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);

            // Releasing the mouse over the button turns a Pressed button back to Active.
            if (PopupBtnRect.Contains(e.X, e.Y))
            {
                if (m_eButtonState != PopupButtonState.Active)
                {
                    m_eButtonState = PopupButtonState.Active;
                    Invalidate();
                }
            }
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            // Any selection change resets the button image and the cursor.
            this.m_eButtonState = PopupButtonState.Normal;
            this.Cursor = Cursors.Default;
            Invalidate();
        }

        protected override void OnSelectionChangeCommitted(EventArgs e)
        {
            base.OnSelectionChangeCommitted(e);
            this.m_eButtonState = PopupButtonState.Normal;
            this.Cursor = Cursors.Default;
            Invalidate();
        }

        protected override void OnDropDown(EventArgs e)
        {
            // A locked control closes its list at once; base.OnDropDown still runs, so the
            // DropDown event is raised either way.
            if (LockDropDown)
            {
                DroppedDown = false;
            }
            else
            {
               // Pressed is set only when the cursor is over the button at the moment the list
               // opens, so opening by keyboard or from the text area leaves the state unchanged.
               Point ptPosition = this.PointToClient(Cursor.Position);
                if (PopupBtnRect.Contains(ptPosition) && m_eButtonState != PopupButtonState.Pressed)
                {
                    m_eButtonState = PopupButtonState.Pressed;
                    Invalidate();
                }  
            }
             base.OnDropDown(e);
        }

        protected override void WndProc(ref Message m)
        {
            // m_bMouseEnter makes OnMouseEnter fire on the first WM_MOUSEMOVE after entering and
            // not on later moves; WM_MOUSELEAVE clears it and calls OnMouseLeave.
            if (m.Msg == WM_MOUSELEAVE)
            {
                m_bMouseEnter = false;
                OnMouseLeave(EventArgs.Empty);
            }

            if (m.Msg == WM_MOUSEMOVE && !m_bMouseEnter)
            {
                m_bMouseEnter = true;
                this.OnMouseEnter(EventArgs.Empty);
            }

            base.WndProc (ref m);
        }

        #endregion

		#region Properties

        /// <summary>
        /// Gets or sets the expand button normal.
        /// </summary>
        /// <value>The expand button normal.</value>
        [DefaultValue(null)]
        public Image ExpandButtonNormal
        {
            get { return m_expandBtnNormal; }
            set { m_expandBtnNormal = value; Invalidate(); }
        }

        /// <summary>
        /// Gets or sets the expand button active.
        /// </summary>
        /// <value>The expand button active.</value>
        [DefaultValue(null)]
        public Image ExpandButtonActive
        {
            get { return m_expandBtnActive; }
            set { m_expandBtnActive = value; Invalidate(); }
        }

        /// <summary>
        /// Gets or sets the expand button pressed.
        /// </summary>
        /// <value>The expand button pressed.</value>
        [DefaultValue(null)]
        public Image ExpandButtonPressed
        {
            get { return m_expandBtnPressed; }
            set { m_expandBtnPressed = value; Invalidate(); }
        }

		/// <summary>
		/// Gets the popup button rect.
		/// </summary>
		/// <value>The popup button rect.</value>
        [Browsable(false)]
        protected Rectangle PopupBtnRect
        {
            get
            {
                if (ExpandButtonNormal != null)
                {
                    // The button strip is as wide as the normal image, full height, at the right
                    // edge: Width 120 with an 18-px image gives (102, 0, 18, Height). Without an
                    // image the rectangle is empty and contains no point.
                    return new Rectangle(Width - ExpandButtonNormal.Width, 0, ExpandButtonNormal.Width, Height);
                }

                return Rectangle.Empty;
            }
        }
     
		[DefaultValue(false)]
		public bool LockDropDown
		{
			get{ return m_bLockDrop; }
			// Locking disables the control and unlocking enables it, overriding any Enabled value
			// set earlier.
			set{ m_bLockDrop = value; this.Enabled = !value; }
		}
		
		#endregion

		#region Methods

		public void BeginInit()
		{
		}
		
		
		public void EndInit()
		{
			// Applies the localized combo box colour and font when a Localizer instance exists;
			// BeginInit does nothing.
			Localizer loc = Localizer.Instance;
			if(loc != null)
			{
				this.ForeColor = loc.GetColor(XmlNodes.ComboBox, XmlAttributes.Color);
				this.Font = loc.GetFont(XmlNodes.ComboBox);
			}
		}

    	#endregion
	}
}
