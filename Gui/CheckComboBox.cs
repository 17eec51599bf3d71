/*
 * Turns the skinned combo box into a multi-select list whose items are CheckBox objects. Clicking
 * a row in the open list toggles that item's Checked state instead of selecting it, and the texts
 * of the checked items are joined into the caption. An application message filter, registered for
 * the lifetime of the handle, intercepts mouse messages while the list is open. It finds the
 * clicked item through the row that OnDrawItem last drew highlighted. OnDropDown snapshots every
 * item's checked state and IsChanged compares against that snapshot; OnDropUp raises DropUp and
 * then clears the snapshot, so IsChanged only reports differences inside DropUp handlers.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using Bradanor.SA.Core;
using Bradanor.SA.IO;

namespace Bradanor.SA.Gui
{
    /// <summary>
    /// A combobox to select multiple objects by checking items
    /// </summary>
    public class CheckComboBox : SkinCombo, IMessageFilter, ISupportInitialize
    {
        private const int WM_RBUTTONUP = 0x0205;
        private const int WM_LBUTTONDOWN = 0x0201;
        private const int WM_LBUTTONUP = 0x0202;
        private const int WM_MOUSEMOVE = 0x0200;
        private const int WM_LBUTTONDBLCLK = 0x0203;

        /// <summary>
        /// -1 means no list item has been drawn highlighted yet.
        /// </summary>
        private int m_selIndex = -1;
        private string m_strCaption = "";
        /// <summary>
        /// Checked states captured in OnDropDown, one bool per item in the same order as Items; it
        /// is empty before the first drop-down and after DropUp has been raised.
        /// </summary>
        private ArrayList m_startList = new ArrayList();

        public CheckComboBox()
            : base()
        {
            // Fixed-height owner drawing makes the list call OnDrawItem for every row, which is
            // where the check boxes are painted and m_selIndex is tracked.
            this.DrawMode = DrawMode.OwnerDrawFixed;
        }

        /// <summary>
        /// Gets or sets the caption.
        /// </summary>
        /// <value>The caption.</value>
        [DefaultValue("")]
        public string Caption
        {
            get { return m_strCaption; }
            set { m_strCaption = value; }
        }

        /// <summary>
        /// Gets the drop selected index.
        /// </summary>
        /// <value>The index of the drop selected.</value>
        public int DropSelectedIndex
        {
            // This is the row last drawn highlighted in the open list, not ComboBox.SelectedIndex,
            // and it keeps its value after the list closes.
            get { return m_selIndex; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is changed.
        /// </summary>
        /// <value><c>true</c> if this instance is changed; otherwise, <c>false</c>.</value>
        public bool IsChanged
        {
            get
            {
                // An empty snapshot reports no change; this is the state before the first
                // drop-down and after the DropUp handlers return.
                if (m_startList.Count == 0)
                    return false;

                for (int i = 0; i < m_startList.Count; i++)
                {
                    // Index i in the snapshot is compared with index i in Items, so items must
                    // keep their number and order while the list is open, and every item must be a
                    // CheckBox for the cast.
                    if ((bool)m_startList[i] != ((CheckBox)Items[i]).Checked)
                        return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Gets the client mousepoint
        /// </summary>
        /// <param name="m">The message structure pointer</param>
        private Point GetCurrentPoint(Message m)
        {
            // A zero lParam yields Point.Empty, which is (0,0) in control coordinates.
            if (m.LParam == IntPtr.Zero)
                return Point.Empty;

            POINT MousePoint = new POINT();
            // lParam holds the cursor position relative to the window that received the message
            // (m.HWnd, which can be the drop-down list): the low 16 bits are x and the high bits
            // are y. ClientToScreen and then PointToClient convert it into this control's client
            // coordinates, so it can be tested against PopupBtnRect.
            MousePoint.x = Convert.ToInt32(0xFFFF & m.LParam.ToInt32());
            MousePoint.y = m.LParam.ToInt32() >> 16;
            NativeMethods.ClientToScreen(m.HWnd, ref MousePoint);

            return PointToClient(DrawHelper.POINTToPoint(MousePoint));
        }
        
        /// <summary>
        /// Whether the specified message is in the drop down list
        /// </summary>
        /// <param name="m">The m.</param>
        /// <returns>
        /// 	<c>true</c> if the specified m is in drop down list; otherwise, <c>false</c>.
        /// </returns>
        private bool IsInDropDownList(Message m)
        {
            if (m.LParam == IntPtr.Zero)
                return false;

            // The raw coordinates, relative to the receiving window, are tested against a
            // rectangle as wide as the wider of DropDownWidth and Width and as tall as all rows
            // together; 5 items of ItemHeight 16 with widths 120 and 150 give a 150 by 80
            // rectangle.
            Rectangle rect = new Rectangle(0, 0, Math.Max(this.DropDownWidth, this.Width), this.ItemHeight * this.Items.Count);
            return rect.Contains(DrawHelper.POINTToPoint(
                new POINT() 
                { 
                    x = Convert.ToInt32(0xFFFF & m.LParam.ToInt32()), 
                    y = m.LParam.ToInt32() >> 16
                }));
        }

        /// <summary>
        /// Sees mouse messages for every window of the application's message loop, including the
        /// drop-down list; returning true swallows a message so no window processes it. It acts
        /// only while the list is dropped down.
        /// </summary>
        public bool PreFilterMessage(ref Message m)
        {
            Point PositionInControl;

            if (base.DroppedDown && m.Msg == WM_MOUSEMOVE)
            {
                PositionInControl = GetCurrentPoint(m);
                if (PopupBtnRect.Contains(PositionInControl))
                {
                    // Over the popup button the hand cursor is shown and the move is swallowed;
                    // elsewhere the default cursor is restored for the current move.
                    this.Cursor = Cursors.Hand;
                    return true;
                }
                Cursor.Current = Cursors.Default;
            }

            if (m.Msg == WM_LBUTTONDOWN || m.Msg == WM_LBUTTONDBLCLK)
            {
                if (base.DroppedDown)
                {
                    PositionInControl = GetCurrentPoint(m);
                    // A click on the popup button or outside the rows closes the list and is
                    // swallowed, so it neither reopens the list nor selects anything.
                    if (PopupBtnRect.Contains(PositionInControl) || !IsInDropDownList(m))
                    {
                        base.DroppedDown = false;
                        return true;
                    }

                    // DropSelectedIndex is the index of the list item drawn highlighted last, which
                    // serves as the item under the click.
                    if (DropSelectedIndex == -1)
                        return false;

                    // No BeginUpdate/EndUpdate: under Mono, EndUpdate on the open list shifts a
                    // scrolling list by one item, and the button-up then selects the next item.
                    if (DropSelectedIndex < Items.Count)
                        ((CheckBox)Items[DropSelectedIndex]).Checked = !((CheckBox)Items[DropSelectedIndex]).Checked;

                    // Handlers receive the toggled CheckBox as the event's Control.
                    if (null != this.ItemCheckChanged)
                    {
                        ItemCheckChanged(this, new ControlEventArgs((CheckBox)Items[DropSelectedIndex]));
                    }

                    // Every row is redrawn so that the check marks show the new state while the
                    // list stays open.
                    for (int i = 0; i < Items.Count; i++)
                    {
                        RefreshItem(i);
                    }

                    // Builds the caption from the checked items in list order, separated by " & ".
                    string txt = "";
                    for (int i = 0; i < this.Items.Count; i++)
                    {
                        if (((CheckBox)Items[i]).Checked)
                            txt = txt + ((Control)Items[i]).Text + " & ";
                    }
                    // Cutting two characters drops the final "& ", so checked items A and B give
                    // "A & B " with one trailing space; with nothing checked the caption is empty.
                    if (txt.IndexOf("&") > -1)
                        txt = txt.Substring(0, txt.Length - 2);
                    Caption = txt;
                    this.Text = txt;

                    // Swallowing the click keeps the native list from handling it, so the list
                    // stays open and SelectedIndex is unchanged, which lets several items be
                    // toggled in one drop-down.
                    return true;
                }
            }

            return false;
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            // The filter is added when the native window exists and removed with it, so a
            // destroyed control stops intercepting messages; recreating the handle adds it again.
            Application.AddMessageFilter(this);
            base.OnHandleCreated(e);
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            Application.RemoveMessageFilter(this);
            base.OnHandleDestroyed(e);
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            base.OnDrawItem(e);

            if (DesignMode)
                return;

            // Mono also redraws the item the mouse left, after the new one when it comes later.
            if ((e.State & (DrawItemState.Selected | DrawItemState.ComboBoxEdit)) == DrawItemState.Selected)
                m_selIndex = e.Index;

            // The check box square sits at the right end of the row and is one row-height wide.
            // For a row with right edge 200 and height 16 it starts as (184, top, 16, 16), shrinks
            // to 10 by 10 at (187, top+3), and is shifted 3 px right to x 190.
            Rectangle rt = new Rectangle(e.Bounds.Right - e.Bounds.Height, e.Bounds.Top, e.Bounds.Height, e.Bounds.Height);
            // Index -1 is drawn for the edit part when nothing is selected; no item is used then.
            CheckBox checkBox = e.Index < 0 ? null : ((CheckBox)Items[e.Index]);
            if (!this.Enabled)
            {
                e.Graphics.FillRectangle(new SolidBrush(Color.FromKnownColor(KnownColor.Control)), e.Bounds);
            }

            // Only list rows get text and a check box; the edit portion is left to OnPaint, which
            // writes the joined caption.
            if (checkBox != null && (e.State & DrawItemState.ComboBoxEdit) != DrawItemState.ComboBoxEdit)
            {
                e.DrawBackground();
                using (StringFormat sf = new StringFormat())
                {
                    sf.LineAlignment = StringAlignment.Center;
                    e.Graphics.DrawString(checkBox.Text, e.Font, new SolidBrush(e.ForeColor), e.Bounds, sf);
                }

                rt.Inflate(-3, -3);
                rt.Offset(3, 0);
                if (checkBox.Checked)
                {
                    ControlPaint.DrawCheckBox(e.Graphics, rt, ButtonState.Checked | ButtonState.Flat);
                }
                else
                {
                    ControlPaint.DrawCheckBox(e.Graphics, rt, ButtonState.Flat);
                }
                e.DrawFocusRectangle();
            }
        }

        /// <summary>
        /// Draws the CheckBox
        /// </summary>
        /// <param name="g"></param>
        /// <param name="rc"></param>
        /// <param name="state"></param>
        private void DrawCheckBox(Graphics g, Rectangle rc, ButtonState state)
        {
            if (rc.IsEmpty)
                return;

            rc.Inflate(-2, -2);
            g.DrawRectangle(new Pen(ControlPaint.Light(this.ForeColor)), rc);

            if ((ButtonState.Checked & state) == ButtonState.Checked)
            {
                rc.Inflate(-5, -5);
                Pen pen = new Pen(ControlPaint.Dark(this.ForeColor, 0.2f), 2.5f);
                PointF[] ptF ={ new PointF(rc.Left + 2, rc.Top + 5), 
                                new PointF(rc.Left + rc.Width / 2, rc.Bottom),
                                new PointF(rc.Left + rc.Width / 2, rc.Bottom),
                                new PointF(rc.Right ,rc.Top)
                            };

                g.DrawLines(pen, ptF);
            }
        }
 
        /// <summary>
        /// Gets combobox BitwiseValue with 64bit
        /// </summary>
        /// <value>The BitwiseValue64.</value>
        public Int64 BitwiseValue64
        {
            get
            {
                Int64 t = 0;
                // Bit i is set when item i is checked, so with items 0 and 2 checked the value is
                // 1 | 4 = 5. Items that are not CheckBox objects leave their bit clear but still
                // occupy their position.
                for (int i = 0; i < Items.Count; i++)
                {
                    CheckBox CheckListItem = (Items[i] as CheckBox);
                    if (CheckListItem != null)
                    {
                        if (CheckListItem.Checked)
                            t |= Convert.ToInt64(System.Math.Pow(2, i));
                    }
                }
                return t;
            }
        }

        public event ControlEventHandler ItemCheckChanged;

        public event EventHandler DropUp;

        protected override void OnDropDown(EventArgs e)
        {
            // The snapshot is taken again on every open, before the base call raises the DropDown
            // event.
            m_startList.Clear();

            for (int i = 0; i < this.Items.Count; i++)
            {
                m_startList.Add(((CheckBox)Items[i]).Checked);
            }

            base.OnDropDown(e);
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            // Rebuilds the caption with " | " separators whenever Enabled changes; cutting two
            // characters leaves "A | B " for checked items A and B.
            string txt = "";
            for (int i = 0; i < this.Items.Count; i++)
            {
                if (((CheckBox)Items[i]).Checked)
                    txt = txt + ((Control)Items[i]).Text + " | ";
            }
            if (txt.IndexOf("|") > -1)
                txt = txt.Substring(0, txt.Length - 2);
            Caption = txt;
            this.Text = txt;

            base.OnEnabledChanged(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // SkinCombo.OnPaint only writes string items, so for CheckBox items the joined text of
            // the checked ones is drawn here; this runs only when some item is selected.
            if (SelectedItem is Control)
            {
                // Set the text
                string strText = string.Empty;
                for (int i = 0; i < this.Items.Count; i++)
                {
                    if (((CheckBox)Items[i]).Checked)
                        strText = strText + ((Control)Items[i]).Text + " | ";
                }
                if (strText.IndexOf("|") > -1)
                    strText = strText.Substring(0, strText.Length - 2);


                // The text stops where the normal expand button image begins, leaving that strip
                // for the button that the base call draws.
                Rectangle rtTemp = Rectangle.FromLTRB(DisplayRectangle.Left + 4,
                    DisplayRectangle.Top,
                    DisplayRectangle.Right - ExpandButtonNormal.Width,
                    DisplayRectangle.Bottom);
                StringFormat sf = new StringFormat();
                sf.LineAlignment = StringAlignment.Center;
                sf.FormatFlags = StringFormatFlags.LineLimit;
                sf.Trimming = StringTrimming.EllipsisWord;
                e.Graphics.DrawString(strText, Font, new SolidBrush(ForeColor), rtTemp, sf);
            }

            base.OnPaint(e);
        }

        protected override void WndProc(ref Message m)
        {
            // Reflected WM_COMMAND
            if (m.Msg == 0x2111)
            {
                // 0x2111 is WM_COMMAND reflected back to the control; if it arrives while the list
                // is still open, DropUp is raised before the base handling.
                if (this.DroppedDown)
                    OnDropUp();
            }

              base.WndProc(ref m);
        }

        /// <summary>
        /// Mono reflects no WM_COMMAND and marks the list closed before this runs, so DropUp is
        /// raised here, as in WndProc.
        /// </summary>
        protected override void OnDropDownClosed(EventArgs e)
        {
            OnDropUp();
            base.OnDropDownClosed(e);
        }

        private void OnDropUp()
        {
            // DropUp is raised only when a handler is attached and Tag is null. Tag is set to 1
            // during the call so that a nested OnDropUp from a handler is ignored, which also
            // means any value a caller keeps in Tag suppresses DropUp.
            if (null != this.DropUp && null == this.Tag)
            {
                // Prevent re-enter
                this.Tag = 1;
                
                DropUp(this, EventArgs.Empty);

                this.Tag = null;

                // Clearing the snapshot after the handlers run makes IsChanged false until the
                // next OnDropDown.
                m_startList.Clear();
            }
        }

        #region ISupportInitialize Members

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            // Applies the localized combo box colour and font when a Localizer instance exists;
            // otherwise the current colour and font stay.
            Localizer loc = Localizer.Instance;
            if (loc != null)
            {
                this.ForeColor = loc.GetColor(XmlNodes.ComboBox, XmlAttributes.Color);
                this.Font = loc.GetFont(XmlNodes.ComboBox);
            }
        }

        #endregion
    }
}
