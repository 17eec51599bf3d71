/*
 * Implements a Windows Forms scroll bar drawn entirely from supplied images: a start arrow, an end
 * arrow and a thumb, each with normal, hover and pressed images. Mouse handlers track a hover part
 * and a pressed part. Arrow presses move Position by Step and a timer repeats the step while the
 * button is held. Dragging the thumb moves it by a proportional amount, and a click on the track
 * jumps toward the pointer. Every change goes through the Position setter, which clamps to
 * 0..Maximum, raises PositionChanging and repaints; PositionChanged comes from that setter when
 * the cursor is over an arrow, or from OnMouseUp when Position differs from its value at mouse
 * down. The nested converter lets the designer show the skin set as an expandable property and
 * write it back as a nine-argument constructor call.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.Windows.Forms;
using Bradanor.SA.Core;

namespace Bradanor.SA.Gui
{
    /// <summary>
    /// Left and Right name the start and end of the bar in both orientations: in a vertical bar the
    /// Left parts are painted at the top and the Right parts at the bottom. m_skinGroup is set in
    /// the constructor and the SkinGroup setter replaces null with an empty group, so painting and
    /// hit testing read it without null checks.
    /// </summary>
    public class SkinScrollBar : Control
    {
        private Color m_backEndColor;
        private Color m_backStartColor;
        private ScrollBarOrientation m_eOrientation;
        /// <summary>
        /// Set by a left press inside ThumbRect and cleared by the next left release. While it is
        /// set, OnMouseMove keeps dragging even after the pointer leaves ThumbRect. A press can
        /// only land in ThumbRect when all three normal skins exist, so the drag math can read
        /// their sizes.
        /// </summary>
        private bool m_bThumbCaptured;
        private int m_nPosition;
        private int m_nMaximum;
        private int m_nStep;
        /// <summary>
        /// Part under the pointer, updated by OnMouseMove and OnMouseUp; it picks the hover overlay
        /// and the cursor.
        /// </summary>
        private ScrollButton m_eActiveButton;
        /// <summary>
        /// Part held down by the left button; it picks the pressed overlay, which is drawn over the
        /// hover overlay.
        /// </summary>
        private ScrollButton m_ePressedButton;
        /// <summary>
        /// Signed amount the timer adds per tick: -Step after a press on the start arrow, +Step
        /// after a press on the end arrow. The constructor's value of 3 is always replaced before
        /// the timer runs, because only OnMouseDown starts it.
        /// </summary>
        private int m_nTrackStep;
        private ScrollbarSkinGroups m_skinGroup;
        /// <summary>
        /// Position saved at the last left press and after each PositionChanged raised by
        /// OnMouseUp. OnMouseUp compares against it, so one press and release reports at most one
        /// change from there.
        /// </summary>
        private int m_nPrevPosition;
        private bool m_bShowShadow;
        private int m_nCornerRadius;
        /// <summary>
        /// A Windows Forms timer, so its ticks run on the UI thread and can set Position directly.
        /// </summary>
        private Timer trackTimer;
        /// <summary>
        /// Designer converter for ScrollbarSkinGroups. It expands the group into its nine image
        /// properties and serializes it as a constructor call.
        /// </summary>
        public class ScrollBarSkinGroupsConverter : ExpandableObjectConverter
        {
            /// <summary>
            /// Returns the nine skin properties sorted into a fixed order instead of the default:
            /// left, then right, then thumb, each as normal, active, pressed.
            /// </summary>
            public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, Object value, Attribute[] attributes)
            {
                PropertyDescriptorCollection props = TypeDescriptor.GetProperties(typeof(ScrollbarSkinGroups), attributes);

                return props.Sort(new String[]{"LeftNormalSkin",
															  "LeftActiveSkin",
															  "LeftPressedSkin",
															  "RightNormalSkin",
															  "RightActiveSkin",
															  "RightPressedSkin",
															  "ThumbNormalSkin",
															  "ThumbActiveSkin",
															  "ThumbPressedSkin"});
            }

            public override Object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, Object value, Type destinationType)
            {
                // Convert the skin group to a string
                if (destinationType == typeof(String) && value is ScrollbarSkinGroups)
                {
                    // A fixed caption is shown in place of a summary of nine images.
                    return "Expand for values";
                }
                // convert the properties in a skin group to a constructor call
                if (destinationType == typeof(InstanceDescriptor))
                {
                    Type type = typeof (ScrollbarSkinGroups);
                    // Looks up the constructor that takes nine Images. The argument array below
                    // must keep its parameter order: normal, active, pressed for left, then for
                    // right, then for the thumb. If no such constructor exists, conversion falls
                    // through to the base converter.
                    ConstructorInfo ctor = type.GetConstructor(new Type[]{typeof(Image), typeof(Image), typeof(Image), typeof(Image), typeof(Image), typeof(Image), typeof(Image), typeof(Image),typeof(Image)});
                    ScrollbarSkinGroups skinGroup = (ScrollbarSkinGroups)value;
                    if (ctor != null)
                        return new InstanceDescriptor(ctor, new Object[]{skinGroup.LeftNormalSkin,
															skinGroup.LeftActiveSkin,
															skinGroup.LeftPressedSkin,
															skinGroup.RightNormalSkin,
															skinGroup.RightActiveSkin,
															skinGroup.RightPressedSkin,
															skinGroup.ThumbNormalSkin,
															skinGroup.ThumbActiveSkin,
															skinGroup.ThumbPressedSkin});
                }

                return base.ConvertTo(context, culture, value, destinationType);
            }

            /// <summary>
            /// Advertises InstanceDescriptor support so the code serializer asks ConvertTo for a
            /// constructor call.
            /// </summary>
            public override Boolean CanConvertTo(ITypeDescriptorContext context, Type destinationType)
            {
                if (destinationType == typeof(InstanceDescriptor))
                    return true;
                return base.CanConvertTo(context, destinationType);
            }
        }
        /// <summary>
        /// Holds the nine images, and any of them may be null. Only the three normal images shape
        /// the geometry: ThumbRect and track clicks need all three. The active and pressed images
        /// are overlays drawn over the normal ones.
        /// </summary>
        [TypeConverter(typeof(ScrollBarSkinGroupsConverter))]
        [Serializable]
        public class ScrollbarSkinGroups
        {
            private Image m_normalLeft;
            private Image m_activeLeft;
            private Image m_pressedLeft;
            private Image m_normalRight;
            private Image m_activeRight;
            private Image m_pressedRight;
            private Image m_normalThumb;
            private Image m_activeThumb;
            private Image m_pressedThumb;

            /// <summary>
            /// Leaves every image null; the SkinGroup setter uses this to stand in for null.
            /// </summary>
            public ScrollbarSkinGroups()
            {
            }

            public ScrollbarSkinGroups(Image normalLeft,
                                       Image activeLeft,
                                       Image pressedLeft,
                                       Image normalRight,
                                       Image activeRight,
                                       Image pressedRight,
                                       Image normalThumb,
                                       Image activeThumb,
                                       Image pressedThumb)
            {
                m_normalLeft = normalLeft;
                m_activeLeft = activeLeft;
                m_pressedLeft = pressedLeft;
                m_normalRight = normalRight;
                m_activeRight = activeRight;
                m_pressedRight = pressedRight;
                m_normalThumb = normalThumb;
                m_activeThumb = activeThumb;
                m_pressedThumb = pressedThumb;
            }

            #region Serializing Functions

            /// <summary>
            /// Each ShouldSerialize method reports whether its image is set, so only non-null
            /// images are treated as differing from the null default. Each ResetTest method sets
            /// its image back to null.
            /// </summary>
            public virtual Boolean ShouldSerializeLeftActiveSkin()
            {
                return LeftActiveSkin != null;
            }

            public virtual void ResetTestLeftActiveSkin()
            {
                LeftActiveSkin = null;
            }

            public virtual Boolean ShouldSerializeRightActiveSkin()
            {
                return RightActiveSkin != null;
            }

            public virtual void ResetTestRightActiveSkin()
            {
                RightActiveSkin = null;
            }

            public virtual Boolean ShouldSerializeThumbActiveSkin()
            {
                return ThumbActiveSkin != null;
            }

            public virtual void ResetTestThumbActiveSkin()
            {
                ThumbActiveSkin = null;
            }

            public virtual Boolean ShouldSerializeLeftNormalSkin()
            {
                return LeftNormalSkin != null;
            }

            public virtual void ResetTestLeftNormalSkin()
            {
                LeftNormalSkin = null;
            }

            public virtual Boolean ShouldSerializeRightNormalSkin()
            {
                return RightNormalSkin != null;
            }

            public virtual void ResetTestRightNormalSkin()
            {
                RightNormalSkin = null;
            }

            public virtual Boolean ShouldSerializeThumbNormalSkin()
            {
                return ThumbNormalSkin != null;
            }

            public virtual void ResetTestThumbNormalSkin()
            {
                ThumbNormalSkin = null;
            }

            public virtual Boolean ShouldSerializeLeftPressedSkin()
            {
                return LeftPressedSkin != null;
            }

            public virtual void ResetTestLeftPressedSkin()
            {
                LeftPressedSkin = null;
            }

            public virtual Boolean ShouldSerializeRightPressedSkin()
            {
                return RightPressedSkin != null;
            }

            public virtual void ResetTestRightPressedSkin()
            {
                RightPressedSkin = null;
            }

            public virtual Boolean ShouldSerializeThumbPressedSkin()
            {
                return ThumbPressedSkin != null;
            }

            public virtual void ResetTestThumbPressedSkin()
            {
                ThumbPressedSkin = null;
            }

            #endregion

            #region Properties

            /// <summary>
            /// Plain accessors over the fields. The group holds no reference to the bar, so
            /// assigning an image here does not repaint it.
            /// </summary>
            [DefaultValue(null)]
            public Image LeftActiveSkin
            {
                get { return m_activeLeft; }
                set { m_activeLeft = value; }
            }

            [DefaultValue(null)]
            public Image LeftPressedSkin
            {
                get { return m_pressedLeft; }
                set { m_pressedLeft = value; }
            }

            [DefaultValue(null)]
            public Image LeftNormalSkin
            {
                get { return m_normalLeft; }
                set { m_normalLeft = value; }
            }

            [DefaultValue(null)]
            public Image RightNormalSkin
            {
                get { return m_normalRight; }
                set { m_normalRight = value; }
            }

            [DefaultValue(null)]
            public Image RightActiveSkin
            {
                get { return m_activeRight; }
                set { m_activeRight = value; }
            }

            [DefaultValue(null)]
            public Image RightPressedSkin
            {
                get { return m_pressedRight; }
                set { m_pressedRight = value; }
            }

            [DefaultValue(null)]
            public Image ThumbNormalSkin
            {
                get { return m_normalThumb; }
                set { m_normalThumb = value; }
            }

            [DefaultValue(null)]
            public Image ThumbActiveSkin
            {
                get { return m_activeThumb; }
                set { m_activeThumb = value; }
            }

            [DefaultValue(null)]
            public Image ThumbPressedSkin
            {
                get { return m_pressedThumb; }
                set { m_pressedThumb = value; }
            }

            #endregion
        }

        [DefaultValue(1)]
        public int CornerRadius
        {
            // When the value changes to a positive radius and the bar has a non-zero size, the
            // control's Region becomes a rounded rectangle over the client area, using the radius
            // for both corner dimensions. A zero or negative value leaves any existing Region as
            // it is. OnSizeChanged rebuilds the region after each resize.
            get { return m_nCornerRadius; }
            set
            {
                if (m_nCornerRadius != value)
                {
                    m_nCornerRadius = value;
                    if (value > 0 && value != 0 && Width != 0 && Height != 0)
                        Region = NativeMethods.CreateRoundRectRgn(ClientRectangle, value, value);
                }
            }
        }

        /// <summary>
        /// Hit area of the start arrow. For a horizontal bar with a 20x16 left image, the area is
        /// (0,0,14,16), 6 px narrower than the image. For a vertical bar it is the image's size
        /// shifted 3 px left. Without a left image it falls back to a strip 20 px wide and as tall
        /// as the bar.
        /// </summary>
        protected Rectangle LeftButtonRect
        {
            get
            {
                if (m_skinGroup.LeftNormalSkin != null)
                {
                    if (Orientation == ScrollBarOrientation.Horizontal)
                        return new Rectangle(0, 0, m_skinGroup.LeftNormalSkin.Width - 6,
                                             m_skinGroup.LeftNormalSkin.Height);
                    Rectangle r = new Rectangle(0, 0, m_skinGroup.LeftNormalSkin.Width,
                                                m_skinGroup.LeftNormalSkin.Height);
                    r.Offset(-3, 0);
                    return r;
                }
                return new Rectangle(0, 0, 20, Height);
            }
        }

        /// <summary>
        /// Hit area of the end arrow. For a horizontal bar 200 px wide with a 20 px right image, x
        /// = 200 - 20 + 7 = 187, so the area runs 7 px past the right edge. For a vertical bar, y
        /// is Height minus the image's width, the area is a square of the image's height, and it is
        /// shifted 3 px left. Without a right image it is the last 20 px.
        /// </summary>
        protected Rectangle RightButtonRect
        {
            get
            {
                if (m_skinGroup.RightNormalSkin != null)
                {
                    if (Orientation == ScrollBarOrientation.Horizontal)
                        return new Rectangle(Width - m_skinGroup.RightNormalSkin.Width + 7, 0,
                                             m_skinGroup.RightNormalSkin.Width, m_skinGroup.RightNormalSkin.Height);
                    Rectangle r = new Rectangle(0, Height - m_skinGroup.RightNormalSkin.Width,
                                                m_skinGroup.RightNormalSkin.Height, m_skinGroup.RightNormalSkin.Height);
                    r.Offset(-3, 0);
                    return r;
                }
                return new Rectangle(Width - 20, 0, 20, Height);
            }
        }

        /// <summary>
        /// Where the thumb is drawn and hit-tested. The offset along the bar is Position/Maximum of
        /// the usable length, added after the left image. Unless all three normal images are set,
        /// it returns Rectangle.Empty, so the thumb cannot be hit and drawing into it shows
        /// nothing.
        /// </summary>
        protected Rectangle ThumbRect
        {
            get
            {
                Rectangle thumbRect = Rectangle.Empty;
                if (m_skinGroup.LeftNormalSkin != null && m_skinGroup.RightNormalSkin != null &&
                    m_skinGroup.ThumbNormalSkin != null)
                {
                    if (Orientation == ScrollBarOrientation.Horizontal)
                    {
                        // Example: Width 200, left and right images 20 wide, thumb 16 wide,
                        // Position 50, Maximum 100. posWidth = 205 - 20 - 20 - 8 = 157. 157*50/100
                        // = 78.5, which Convert.ToInt32 rounds to even, giving 78. So x = 98 and
                        // the thumb's left edge is 91.
                        int posWidth = (Width + 5) - m_skinGroup.LeftNormalSkin.Width -
                                       m_skinGroup.RightNormalSkin.Width - m_skinGroup.ThumbNormalSkin.Width/2;
                        var x = m_skinGroup.LeftNormalSkin.Width +
                                Convert.ToInt32(((float) posWidth*Position/Maximum));
                        thumbRect = new Rectangle(0, 0, m_skinGroup.ThumbNormalSkin.Width,
                                                  m_skinGroup.ThumbNormalSkin.Height);
                        thumbRect.Offset(x - 7, 0);
                    }
                    else
                    {
                        // Same scheme along y, using the image heights and 10 px of slack. The
                        // thumb is shifted 4 px left and 10 px up.
                        int posHeight = (Height + 10) - m_skinGroup.LeftNormalSkin.Height -
                                        m_skinGroup.RightNormalSkin.Height - m_skinGroup.ThumbNormalSkin.Width/2;
                        var y = m_skinGroup.LeftNormalSkin.Height +
                                Convert.ToInt32(((float) posHeight*Position/Maximum));
                        thumbRect = new Rectangle(0, 0, m_skinGroup.ThumbNormalSkin.Width,
                                                  m_skinGroup.ThumbNormalSkin.Height);
                        thumbRect.Offset(-4, y - 10);
                    }
                }
                return thumbRect;
            }
        }

        [DefaultValue(1)]
        public int Step
        {
            get { return m_nStep; }
            // Zero is stored as 1 so the arrows always move. A negative value is kept and makes
            // each arrow move toward the other end.
            set
            {
                if (value != m_nStep)
                {
                    m_nStep = value == 0 ? 1 : value;
                }
            }
        }

        #region Properties

        /// <summary>
        /// Parts of the bar tracked for hover and press state; None means the pointer is over the
        /// track or outside the bar.
        /// </summary>
        public enum ScrollButton
        {
            None,
            LeftButton,
            RightButton,
            Thumb
        }

        public int Position
        {
            get { return m_nPosition; }
            // Changes are clamped to 0..Maximum before they are stored. After clamping, a request
            // that lands back on the current bound is dropped without events. For example, with
            // Maximum 100 and Position 100, setting 105 clamps to 100 and returns.
            set
            {
                if (m_nPosition != value)
                {
                    // When Maximum holds -1 (set as 0), every value clamps to -1 and then to 0, so
                    // Position stays 0.
                    if (value > Maximum)
                        value = Maximum;
                    if (value < 0)
                        value = 0;
                    if ((value == 0 && m_nPosition == 0) || (value == Maximum && m_nPosition == Maximum))
                        return;
                    m_nPosition = value;
                    // Raised for every stored change, whatever its source: arrows, timer, drag,
                    // track click or a lowered Maximum.
                    OnPositionChangingEvent(new PosChangedEventArgs(value));
                    // PositionChanged is raised here only when the cursor is over an arrow button.
                    // A thumb drag or track click reports its final position from OnMouseUp
                    // instead.
                    // A bar without a window has no cursor over it. PointToClient would make the
                    // window now, before the bar has a parent, and Mono then leaves it outside.
                    Point po = IsHandleCreated ? PointToClient(Cursor.Position) : Point.Empty;
                    if (IsHandleCreated && (LeftButtonRect.Contains(po) || RightButtonRect.Contains(po)))
                        OnPositionChangedEvent(new PosChangedEventArgs(value));
                    Invalidate();
                }
            }
        }

        [DefaultValue(100)]
        public int Maximum
        {
            get { return m_nMaximum; }
            // Zero is stored as -1, which keeps ThumbRect's division by Maximum away from zero;
            // the getter then reports -1.
            set
            {
                if (m_nMaximum != value)
                {
                    int requested = value;
                    if (value == 0)
                        value = -1;
                    m_nMaximum = value;
                    // Compares against the requested value, not the stored one. Example: with
                    // Position 80, setting Maximum to 50 stores 50 and moves Position to 50, which
                    // raises PositionChanging. Setting 0 moves any positive Position to 0 through
                    // the clamp.
                    if (Position > requested)
                        Position = value;
                    else
                        Invalidate();
                }
            }
        }

        [DefaultValue(false)]
        public Boolean ShowShadow
        {
            get { return m_bShowShadow; }
            set
            {
                // Repaints even when the value is unchanged.
                m_bShowShadow = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Orientation of the scrollBar 
        /// </summary>
        [DefaultValue(ScrollBarOrientation.Horizontal)]
        public ScrollBarOrientation Orientation
        {
            get { return m_eOrientation; }
            set
            {
                if (m_eOrientation != value)
                {
                    m_eOrientation = value;
                    // Swaps width and height so the bar keeps its length along the new axis; for
                    // example, 200x16 becomes 16x200.
                    Size = new Size(Height, Width);
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Get/Set the bitmaps of the Scrollbar elements
        /// </summary>
        [Browsable(true)]
        [DefaultValue(null)]
        [TypeConverter(typeof(ScrollBarSkinGroupsConverter))]
        public ScrollbarSkinGroups SkinGroup
        {
            get { return m_skinGroup; }
            // Null becomes an empty group, keeping m_skinGroup non-null.
            set { m_skinGroup = value ?? new ScrollbarSkinGroups(); }
        }

        /// <summary>
        /// Backcolor start value
        /// </summary>
        [DefaultValue(typeof (Color), "104; 198; 229")]
        public Color StartBackColor
        {
            get { return m_backStartColor; }
            set
            {
                if (m_backStartColor != value)
                {
                    m_backStartColor = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Backcolor end value
        /// </summary>
        [DefaultValue(typeof (Color), "255; 255; 255")]
        public Color EndBackColor
        {
            get { return m_backEndColor; }
            set
            {
                if (m_backEndColor != value)
                {
                    m_backEndColor = value;
                    Invalidate();
                }
            }
        }

        #endregion

        /// <summary>
        /// The setters run before UpdateStyles. Maximum is set while Position is still 0, so it
        /// only invalidates.
        /// </summary>
        public SkinScrollBar()
        {
            Step = 1;
            ResizeRedraw = true;
            m_bThumbCaptured = false;
            ShowShadow = false;
            Orientation = ScrollBarOrientation.Horizontal;
            m_eActiveButton = ScrollButton.None;
            m_skinGroup = new ScrollbarSkinGroups();
            trackTimer = new Timer();
            trackTimer.Tick += trackTimer_Tick;
            trackTimer.Interval = 500; // 0.5 seconds.
            m_nTrackStep = 3;
            m_nPrevPosition = 0;
            StartBackColor = Color.FromArgb(104, 198, 229);
            EndBackColor = Color.White;
            Maximum = 100;
            // Assigned to the field rather than through CornerRadius, so no Region is built here.
            // The rounded region first appears in OnSizeChanged once the bar has a size.
            m_nCornerRadius = 1;

            // With UserPaint and AllPaintingInWmPaint, OnPaintBackground and OnPaint do all the
            // drawing during WM_PAINT, and double buffering draws them off screen first.
            SetStyle(ControlStyles.AllPaintingInWmPaint | 
                ControlStyles.UserPaint | 
                ControlStyles.DoubleBuffer, true);

            UpdateStyles();
        }

        /// <summary>
        /// Called after the skin images, so the shadow lies on top of them. Vertical and horizontal
        /// bars pass different flags to DrawHelper.DrawShadow.
        /// </summary>
        protected void DrawShadows(PaintEventArgs pe)
        {
            Rectangle r = Rectangle.Empty;
            if (Orientation == ScrollBarOrientation.Vertical)
            {
                // The middle of the bar's top edge, in parent coordinates.
                Point testP = new Point(Left + (Width >> 1), Top);
                // May return null, in which case a vertical bar draws no shadow.
                Control ctrl = DrawHelper.ControlFromPoint(testP);
                if (ctrl != null)
                {
                    // A 4 px strip as wide as the found control, starting at its Bottom, is mapped
                    // with RectangleToClient. It is shaded only when it meets the area being
                    // repainted.
                    r = RectangleToClient(new Rectangle(ctrl.Left, ctrl.Bottom, ctrl.Width, 4));
                    if (r.IntersectsWith(pe.ClipRectangle))
                        DrawHelper.DrawShadow(pe.Graphics, r, true);
                }
            }
            else // Horizontal
            {
                // For a horizontal bar, a 4 px strip along the bar's left edge at full height.
                r = new Rectangle(0, 0, 4, Height);
                if (pe.ClipRectangle.IntersectsWith(r))
                    DrawHelper.DrawShadow(pe.Graphics, r, false);
            }
        }

        #region Events

        #region PositionChanged

        public delegate void PositionChangedHandler(object sender, PosChangedEventArgs args);

        public event PositionChangedHandler PositionChanged;

        /// <summary>
        /// Raised from the Position setter while the cursor is over an arrow, and from OnMouseUp
        /// when a press ended at a different Position.
        /// </summary>
        public virtual void OnPositionChangedEvent(PosChangedEventArgs args)
        {
            if (PositionChanged != null)
                PositionChanged(this, args);
        }

        #endregion
        
        #region PositionChanging

        public delegate void PositionChangingHandler(object sender, PosChangedEventArgs args);

        public event PositionChangingHandler PositionChanging;

        /// <summary>
        /// Raised after each stored change to Position, before the repaint.
        /// </summary>
        public virtual void OnPositionChangingEvent(PosChangedEventArgs args)
        {
            if (PositionChanging != null)
                PositionChanging(this, args);
        }

        #endregion

        /// <summary>
        /// Carries the Position value at the time the event was raised.
        /// </summary>
        public class PosChangedEventArgs : EventArgs
        {
            public readonly int Position;

            public PosChangedEventArgs(int pos)
            {
                Position = pos;
            }
        }

        #endregion

        #region Drawing

        protected override void OnPaintBackground(PaintEventArgs pe)
        {
            // When both colors are Color.Empty, the standard background is painted instead of a
            // gradient.
            if (StartBackColor == Color.Empty && EndBackColor == Color.Empty)
            {
                base.OnPaintBackground(pe);
                return;
            }
            Rectangle r = ClientRectangle;
            // The gradient runs across the bar's thickness: top to bottom on a horizontal bar,
            // left to right on a vertical one.
            LinearGradientMode lgm = (Orientation == ScrollBarOrientation.Horizontal)
                                         ? LinearGradientMode.Vertical
                                         : LinearGradientMode.Horizontal;
            var brush = new LinearGradientBrush(r, StartBackColor, EndBackColor, lgm);
            // With a rounded Region, only the region is filled, so the cut corners are not
            // painted.
            if (Region != null)
                pe.Graphics.FillRegion(brush, Region);
            else
                pe.Graphics.FillRectangle(brush, r);
        }

        /// <summary>
        /// Draws an image at its own size at the origin, moved along the bar's long axis by offset.
        /// For example, in a vertical bar an offset of 184 draws it at y = 184.
        /// </summary>
        protected void PaintImage(Graphics g, Image img, int offset)
        {
            var rImg = new Rectangle(0, 0, img.Width, img.Height);
            Rectangle rDest = rImg;
            if (offset != 0)
            {
                if (Orientation == ScrollBarOrientation.Horizontal)
                    rDest.Offset(offset, 0);
                else
                    rDest.Offset(0, offset);
            }
            g.DrawImage(img, rDest, rImg, GraphicsUnit.Pixel);
        }

        /// <summary>
        /// Layers, from bottom to top: the normal thumb, the two normal arrows (which cover the
        /// thumb where they overlap), the hover overlay, then the pressed overlay. The thumb
        /// overlays are scaled into ThumbRect, which always has the normal thumb's size.
        /// </summary>
        protected void DrawVertical(PaintEventArgs e)
        {
            if (m_skinGroup.ThumbNormalSkin != null)
            {
                Rectangle sourceRect = new Rectangle(Point.Empty, m_skinGroup.ThumbNormalSkin.Size);
                e.Graphics.DrawImage(m_skinGroup.ThumbNormalSkin, ThumbRect, sourceRect, GraphicsUnit.Pixel);
            }
            if (m_skinGroup.LeftNormalSkin != null)
                PaintImage(e.Graphics, m_skinGroup.LeftNormalSkin, 0);
            if (m_skinGroup.RightNormalSkin != null)
                PaintImage(e.Graphics, m_skinGroup.RightNormalSkin, Height - m_skinGroup.RightNormalSkin.Height - 1);

            switch (m_eActiveButton)
            {
                case ScrollButton.LeftButton:
                    if (m_skinGroup.LeftActiveSkin != null)
                        PaintImage(e.Graphics, m_skinGroup.LeftActiveSkin, 0);
                    break;
                case ScrollButton.RightButton:
                    if (m_skinGroup.RightActiveSkin != null)
                        PaintImage(e.Graphics, m_skinGroup.RightActiveSkin,
                                   Height - m_skinGroup.RightActiveSkin.Height - 1);
                    break;
                case ScrollButton.Thumb:
                    if (m_skinGroup.ThumbActiveSkin != null)
                    {
                        Rectangle r = new Rectangle(Point.Empty, m_skinGroup.ThumbActiveSkin.Size);
                        e.Graphics.DrawImage(m_skinGroup.ThumbActiveSkin, ThumbRect, r, GraphicsUnit.Pixel);
                    }
                    break;
            }
            switch (m_ePressedButton)
            {
                case ScrollButton.LeftButton:
                    if (m_skinGroup.LeftPressedSkin != null)
                        PaintImage(e.Graphics, m_skinGroup.LeftPressedSkin, 0);
                    break;
                case ScrollButton.RightButton:
                    if (m_skinGroup.RightPressedSkin != null)
                        PaintImage(e.Graphics, m_skinGroup.RightPressedSkin,
                                   Height - m_skinGroup.RightPressedSkin.Height - 1);
                    break;
                case ScrollButton.Thumb:
                    if (m_skinGroup.ThumbPressedSkin != null)
                    {
                        Rectangle r = new Rectangle(Point.Empty, m_skinGroup.ThumbPressedSkin.Size);
                        e.Graphics.DrawImage(m_skinGroup.ThumbPressedSkin, ThumbRect, r, GraphicsUnit.Pixel);
                    }
                    break;
            }
        }

        /// <summary>
        /// Unlike DrawVertical, this draws the arrows first and the thumb over them. The end arrow
        /// is flush with the right edge.
        /// </summary>
        protected void DrawHorizontal(PaintEventArgs e)
        {
            if (m_skinGroup.LeftNormalSkin != null)
                PaintImage(e.Graphics, m_skinGroup.LeftNormalSkin, 0);
            if (m_skinGroup.RightNormalSkin != null)
                PaintImage(e.Graphics, m_skinGroup.RightNormalSkin, Width - m_skinGroup.RightNormalSkin.Width);
            if (m_skinGroup.ThumbNormalSkin != null)
            {
                Rectangle sourceRect = new Rectangle(0, 0, m_skinGroup.ThumbNormalSkin.Width,
                                                     m_skinGroup.ThumbNormalSkin.Height);
                e.Graphics.DrawImage(m_skinGroup.ThumbNormalSkin, ThumbRect, sourceRect, GraphicsUnit.Pixel);
            }
            switch (m_eActiveButton)
            {
                case ScrollButton.LeftButton:
                    if (m_skinGroup.LeftActiveSkin != null)
                        PaintImage(e.Graphics, m_skinGroup.LeftActiveSkin, 0);
                    break;
                case ScrollButton.RightButton:
                    if (m_skinGroup.RightActiveSkin != null)
                        PaintImage(e.Graphics, m_skinGroup.RightActiveSkin, Width - m_skinGroup.RightActiveSkin.Width);
                    break;
                case ScrollButton.Thumb:
                    if (m_skinGroup.ThumbActiveSkin != null)
                    {
                        Rectangle r = new Rectangle(0, 0, m_skinGroup.ThumbActiveSkin.Width,
                                                    m_skinGroup.ThumbActiveSkin.Height);
                        e.Graphics.DrawImage(m_skinGroup.ThumbActiveSkin, ThumbRect, r, GraphicsUnit.Pixel);
                    }
                    break;
            }
            switch (m_ePressedButton)
            {
                case ScrollButton.LeftButton:
                    if (m_skinGroup.LeftPressedSkin != null)
                        PaintImage(e.Graphics, m_skinGroup.LeftPressedSkin, 0);
                    break;
                case ScrollButton.RightButton:
                    if (m_skinGroup.RightPressedSkin != null)
                        PaintImage(e.Graphics, m_skinGroup.RightPressedSkin, Width - m_skinGroup.RightPressedSkin.Width);
                    break;
                case ScrollButton.Thumb:
                    if (m_skinGroup.ThumbPressedSkin != null)
                    {
                        Rectangle r = new Rectangle(0, 0, m_skinGroup.ThumbPressedSkin.Width,
                                                    m_skinGroup.ThumbPressedSkin.Height);
                        e.Graphics.DrawImage(m_skinGroup.ThumbPressedSkin, ThumbRect, r, GraphicsUnit.Pixel);
                    }
                    break;
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Draws the background before this via OnPaintBackground, then the skin for the current
        /// orientation, then the optional shadow on top.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (Orientation == ScrollBarOrientation.Horizontal)
                DrawHorizontal(e);
            else
                DrawVertical(e);
            if (ShowShadow)
                DrawShadows(e);
        }

        /// <summary>
        /// Updates the hover part and the cursor, repainting only when the hover part changes.
        /// While the thumb is captured, it also moves Position toward the pointer.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // Hit tests run in priority order: thumb (or an active drag), start arrow, end arrow,
            // then the track.
            if (ThumbRect.Contains(e.X, e.Y) || m_bThumbCaptured)
            {
                if (m_eActiveButton != ScrollButton.Thumb)
                {
                    m_eActiveButton = ScrollButton.Thumb;
                    Cursor = Cursors.Hand;
                    Invalidate();
                }
                if (m_bThumbCaptured)
                {
                    if (Orientation == ScrollBarOrientation.Horizontal)
                    {
                        // Example: Width 200, images 20, 20 and 16 give totalWidth = 144. With the
                        // thumb's left edge at 91 and the pointer at x = 120, delta = 29 - 8 = 21,
                        // and 100*21/144 truncates to 14, so Position goes from 50 to 64. Each
                        // move adds another step like this. Integer division drops moves smaller
                        // than about 1.44 px.
                        int totalWidth = Width - m_skinGroup.LeftNormalSkin.Width -
                                         m_skinGroup.RightNormalSkin.Width - m_skinGroup.ThumbNormalSkin.Width;
                        int delta = e.X - ThumbRect.Left;
                        delta -= m_skinGroup.ThumbNormalSkin.Width/2;
                        Position += Maximum*delta/totalWidth;
                    }
                    else
                    {
                        // The same calculation along y, measured from the thumb's top edge.
                        int totalWidth = Height - m_skinGroup.LeftNormalSkin.Width -
                                         m_skinGroup.RightNormalSkin.Width - m_skinGroup.ThumbNormalSkin.Width;
                        int delta = e.Y - ThumbRect.Top;
                        delta -= m_skinGroup.ThumbNormalSkin.Width/2;
                        Position += Maximum*delta/totalWidth;
                    }
                }
            }
            else if (LeftButtonRect.Contains(e.X, e.Y))
            {
                if (m_eActiveButton != ScrollButton.LeftButton)
                {
                    m_eActiveButton = ScrollButton.LeftButton;
                    Cursor = Cursors.Hand;
                    Invalidate();
                }
            }
            else if (RightButtonRect.Contains(e.X, e.Y))
            {
                if (m_eActiveButton != ScrollButton.RightButton)
                {
                    m_eActiveButton = ScrollButton.RightButton;
                    Cursor = Cursors.Hand;
                    Invalidate();
                }
            }
            else
            {
                if (m_eActiveButton != ScrollButton.None)
                {
                    m_eActiveButton = ScrollButton.None;
                    Cursor = Cursors.Default;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Clears both hover and pressed state and restores the cursor.
        /// </summary>
        protected override void OnMouseLeave(EventArgs e)
        {
            m_eActiveButton = ScrollButton.None;
            m_ePressedButton = ScrollButton.None;
            Cursor = Cursors.Default;
            Invalidate();
            base.OnMouseLeave(e);
        }

        /// <summary>
        /// Handles only the left button. The three tests are not exclusive, so where areas overlap
        /// the later match wins, and the thumb is tested last. Pressed state is cleared here only
        /// when the button is released over a part.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                if (LeftButtonRect.Contains(e.X, e.Y))
                {
                    m_ePressedButton = ScrollButton.None;
                    m_eActiveButton = ScrollButton.LeftButton;
                    Invalidate();
                }
                if (RightButtonRect.Contains(e.X, e.Y))
                {
                    m_ePressedButton = ScrollButton.None;
                    m_eActiveButton = ScrollButton.RightButton;
                    Invalidate();
                }
                if (ThumbRect.Contains(e.X, e.Y))
                {
                    m_ePressedButton = ScrollButton.None;
                    m_eActiveButton = ScrollButton.Thumb;
                    Invalidate();
                }
                // Ends any drag, releases the capture taken in OnMouseDown and stops the repeat
                // timer.
                m_bThumbCaptured = false;
                Capture = false;
                trackTimer.Stop();
                // Reports the whole press as one change. An arrow press has already raised
                // PositionChanged from the setter for each step made while the cursor was over the
                // arrow, so it is reported once more here.
                if (Position != m_nPrevPosition)
                {
                    OnPositionChangedEvent(new PosChangedEventArgs(Position));
                    m_nPrevPosition = Position;
                }
            }
            base.OnMouseUp(e);
        }

        /// <summary>
        /// Handles only the left button. It saves the starting Position, starts arrow repeat or a
        /// thumb drag, and captures the mouse.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button == MouseButtons.Left)
            {
                m_nPrevPosition = Position;
                if (LeftButtonRect.Contains(e.X, e.Y))
                {
                    m_ePressedButton = ScrollButton.LeftButton;
                    m_nTrackStep = -Step;
                    // Takes one step at once, then arms the timer: the first repeat comes 500 ms
                    // later, and trackTimer_Tick shortens the interval after that.
                    Position += m_nTrackStep;
                    trackTimer.Interval = 500;
                    trackTimer.Start();
                }
                if (RightButtonRect.Contains(e.X, e.Y))
                {
                    m_ePressedButton = ScrollButton.RightButton;
                    m_nTrackStep = Step;
                    Position += m_nTrackStep;
                    trackTimer.Interval = 500;
                    trackTimer.Start();
                }
                if (ThumbRect.Contains(e.X, e.Y))
                {
                    m_ePressedButton = ScrollButton.Thumb;
                    // The drag itself happens in OnMouseMove; OnMouseUp ends it.
                    m_bThumbCaptured = true;
                    Invalidate();
                }
                // Taken on any left press, including one on the track, so moves and the release
                // still arrive after the pointer leaves the bar.
                Capture = true;
            }
        }

        /// <summary>
        /// Handles track clicks. It needs all three normal images and reads the pointer position at
        /// the time of the click.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if (m_skinGroup.LeftNormalSkin == null || m_skinGroup.RightNormalSkin == null ||
                m_skinGroup.ThumbNormalSkin == null)
                return;
            Point p = PointToClient(Cursor.Position);
            if (!ThumbRect.Contains(p.X, p.Y))
            {
                // Skipped while an arrow is the hover part, so arrow clicks are left to
                // OnMouseDown and the timer.
                if (m_eActiveButton != ScrollButton.RightButton && m_eActiveButton != ScrollButton.LeftButton)
                {
                    if (Orientation == ScrollBarOrientation.Horizontal)
                    {
                        int totalWidth = Width - m_skinGroup.LeftNormalSkin.Width -
                                         m_skinGroup.RightNormalSkin.Width - m_skinGroup.ThumbNormalSkin.Width;
                        int delta = p.X - ThumbRect.Left;
                        delta -= m_skinGroup.ThumbNormalSkin.Width/2;
                        // Example: Width 200, images 20, 20 and 16, thumb left edge at 91, click
                        // at x = 30. delta = 30 - 91 - 8 = -69, and 100*-69/144 truncates to -47,
                        // so Position goes from 50 to 3.
                        Position += Maximum*delta/totalWidth;
                    }
                    else
                    {
                        int totalWidth = Height - m_skinGroup.LeftNormalSkin.Width -
                                         m_skinGroup.RightNormalSkin.Width - m_skinGroup.ThumbNormalSkin.Width;
                        int delta = p.Y - ThumbRect.Top;
                        delta -= m_skinGroup.ThumbNormalSkin.Width/2;
                        Position += Maximum*delta/totalWidth;
                    }
                }
            }
        }

        /// <summary>
        /// Repeats the arrow step while the button is held, then switches to 100 ms so later
        /// repeats come faster.
        /// </summary>
        private void trackTimer_Tick(Object sender, EventArgs e)
        {
            Position += m_nTrackStep;
            trackTimer.Interval = 100;
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            // Rebuilds the rounded region for the new client size, with the same conditions as the
            // CornerRadius setter.
            if (CornerRadius > 0 && CornerRadius != 0 && Width != 0 && Height != 0)
                Region = NativeMethods.CreateRoundRectRgn(ClientRectangle, CornerRadius, CornerRadius);
            base.OnSizeChanged(e);
        }

        #endregion
    }
}
