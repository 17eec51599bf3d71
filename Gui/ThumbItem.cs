/*
 * A rounded thumbnail tile for a thumb view draws its image, optional checkbox, caption and
 * state-dependent background, and reports clicks to the ThumbView two levels up its parent chain.
 * Mouse handlers move m_eState between Normal, Active and Pressed and repaint. Pushed is left
 * alone by the mouse and can only be set through State. Active, Pressed and Pushed all tint the
 * background, and Pushed also adds a red frame. Clicks toggle Checked when the view shows
 * checkboxes, then raise the view's thumb-click event with either Path or the item text.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.IO;
using Bradanor.SA.Core;
namespace Bradanor.SA.Gui
{
 public class ThumbItem : SkinLabel
 {
  public enum ThumbState{Normal,Active,Pressed,Pushed,Invalid,
   // Names used by the layers manager: HOT marks a selected layer and stays through hover.
   THUMB_STATE_DEFAULT = Normal, THUMB_STATE_SELECTED = Normal, THUMB_STATE_HOT = Pushed, THUMB_STATE_FOCUSED = Invalid};
        private ThumbState m_eState;
        /// <summary>
        /// Exposed as ImagePadding, but OnPaintBackground uses it as a rectangle filled with light
        /// blue when there is no background image.
        /// </summary>
        private Rectangle m_paintRectangle;
        /// <summary>
        /// Opaque object sent as ThumbClickEventArgs.Path when the view loads from a directory.
        /// </summary>
        private object m_objPath;
        private bool m_bChecked;
        public bool Checked
        { 
            get {return m_bChecked;}
            set {if(m_bChecked!=value)
                {
                    m_bChecked = value;
                    Invalidate();
                }
            }
        }
        public override string Text
        { 
            get {return base.Text;}
            set {
                if(base.Text!=value)
                {
                    base.Text = value;
                    Invalidate();
                }
            }
        }
        public object Path
        {
            get { return m_objPath;}
            set {m_objPath = value;}
        }
        public ThumbState State
        {
            get {return m_eState;}
            set {
             if(m_eState!=value)
             {
              m_eState = value;
              Invalidate();
             }
            }
        }

        public Rectangle ImagePadding
        {
            get {return m_paintRectangle;}
            set 
            {
                if(value!=m_paintRectangle)
                {
                    m_paintRectangle = value;
                    Invalidate();
                }
            }
        }
        public ThumbItem() { IniItem();}
        public ThumbItem(System.Drawing.Image image)
        {
            this.Image = image;
            IniItem();
        }
        /// <summary>
        /// Shared by both constructors. The image one assigns Image first, so these defaults do not
        /// reset it.
        /// </summary>
        protected void IniItem()
        {

            ResizeRedraw = true;
            m_eState = ThumbState.Normal;
            Cursor = Cursors.Hand;
            BackColor = Color.FromArgb(160,160,160);
            m_objPath = null;
            Checked = false;

            // Double buffering with all painting in WM_PAINT makes OnPaintBackground and OnPaint
            // draw into one buffer, so state changes do not flicker. UserPaint routes drawing
            // through the overrides below.
            SetStyle(ControlStyles.DoubleBuffer
                     |ControlStyles.AllPaintingInWmPaint
                     |ControlStyles.UserPaint,true);
            UpdateStyles();
        }
        /// <summary>
        /// Traces the outline clockwise from the top edge, with each corner as a quarter arc inside
        /// a 2*radius square. For example, rect (0,0,100,50) with radius 5 puts the top-right arc
        /// in box (90,0,10,10), sweeping from 270 to 360 degrees.
        /// </summary>
        protected GraphicsPath CreateRoundRect(Rectangle rect,int radius)
        {
         GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
         path.AddLine(rect.Left+radius, rect.Top, rect.Right-radius*2, rect.Top);
   path.AddArc(rect.Right-radius*2, rect.Top, radius*2, radius*2, 270, 90);
   path.AddLine(rect.Right, rect.Top+radius, rect.Right, rect.Bottom-radius*2);
   path.AddArc(rect.Right-radius*2, rect.Bottom-radius*2, radius*2, radius*2, 0, 90);
   path.AddLine(rect.Right-radius*2, rect.Bottom, rect.Left+radius*2, rect.Bottom);
   path.AddArc(rect.Left, rect.Bottom-radius*2, radius*2, radius*2, 90, 90);
   path.AddArc(rect.Left, rect.Top, radius*2, radius*2, 180, 90);

   return path;
        }

        /// <summary>
        /// Paints on the parent's surface in the parent's coordinates, so Left, Bottom and Right
        /// place the strips just outside this control. The strips fade from alpha 100 to alpha 5
        /// black. The shadow is not part of any Paint handler, so the next repaint of the parent
        /// erases it.
        /// </summary>
        protected void DrawShadow()
        {
            if(Parent!=null)
            {
             // Bottom strip is 4 pixels tall, starting one pixel above Bottom and shifted 3 pixels
             // right.
             Rectangle r = new Rectangle(Left+3,Bottom-1,Width-1,4);
             Graphics g = Parent.CreateGraphics();
             Color c1 = Color.FromArgb(100,Color.Black);
             Color c2 = Color.FromArgb(5,Color.Black);
             LinearGradientBrush lgb = new LinearGradientBrush(
              r,
              c1,
              c2,
              LinearGradientMode.Vertical);
    g.FillRectangle(lgb,r);
    // Right-hand strip is 3 pixels wide, starting 3 pixels below the top.
    r = new Rectangle(Right,Bounds.Top+3,3,Height-4);
    lgb = new LinearGradientBrush(
     r,
     c1,
     c2,
     LinearGradientMode.Horizontal);
    g.FillRectangle(lgb,r);
    lgb.Dispose();
    g.Dispose();
   }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            // A zero width or height would give a degenerate region, so the old Region is kept
            // until the control has a real size.
            if(Width != 0 && Height != 0)
            {
                // Clips the control to rounded corners. Painting and hit testing outside the
                // region are cut off, and OnPaintBackground fills this region.
                Region = NativeMethods.CreateRoundRectRgn(
                    new Rectangle(0,0,Width,Height),
                    10,
                    10
                );
            }
            base.OnSizeChanged(e);
        }
        protected override void OnClick(EventArgs e)
        {
            // Only items hosted inside a ThumbView raise the thumb event. The plain Click event
            // still fires through base.OnClick afterwards.
            if(Parent.Parent is ThumbView)
            {
                ThumbView tv = (Parent.Parent as ThumbView);
                int idx = tv.GetItemIndex(this);
                // Toggled before the args are built, so thumb-click handlers already see the new
                // Checked value.
                if(tv.Checkboxes)
                    Checked = !Checked;
                ThumbClickEventArgs args = null;
                // Directory-loaded views get the Path object. Otherwise the view's text for this
                // index is sent.
                if(tv.LoadFromDirectory)
                    args = new ThumbClickEventArgs(Path,idx);
                else
                 args = new ThumbClickEventArgs(tv.GetItemText(idx),idx);
                tv.OnThumbClickEvent(args);
            }
            base.OnClick (e);
        }
        protected override void OnPaint(PaintEventArgs pe)
        {
            Rectangle rectangle = ClientRectangle; 
            // Insets the drawing area by 6 pixels on every side. A 100x80 client gives
            // (6,6,88,68).
            rectangle = new Rectangle(6,6,rectangle.Width-12,rectangle.Height-12);
            if(Image!=null)
             DrawImage(pe.Graphics,Image,rectangle,ImageAlign);
            // Like OnClick, this checks that the grandparent is a ThumbView before reading it.
            if(Parent.Parent is Bradanor.SA.Gui.ThumbView && (Parent.Parent as Bradanor.SA.Gui.ThumbView).Checkboxes)
            {
             if(m_bChecked)
              ControlPaint.DrawCheckBox(pe.Graphics,3,3,15,15,ButtonState.Checked|ButtonState.Flat);
             else
              ControlPaint.DrawCheckBox(pe.Graphics,3,3,15,15,ButtonState.Flat);
            }
            if(Text!=string.Empty)
            {
             StringFormat format = new StringFormat();
              format.FormatFlags = StringFormatFlags.LineLimit;
              // Alignments other than these two keep the default near/near format over the whole
              // inset rectangle, drawn over the image.
              switch(TextAlign)
              {
                  case ContentAlignment.MiddleCenter:
                      format.LineAlignment = StringAlignment.Center;
                      format.Alignment = StringAlignment.Near;
                      if(Image!=null)
                          rectangle = new Rectangle(2*rectangle.Left+Image.Width,rectangle.Top,rectangle.Width-Image.Width,rectangle.Height);
                      break;
                  case ContentAlignment.BottomCenter:
                      format.LineAlignment = StringAlignment.Far;
                      format.Alignment = StringAlignment.Center;
                      if(Image!=null)
                      {
                          // Moves the text below the image. With a 40-pixel-tall image, Y goes
                          // from 6 to 46 and height from 68 to 28.
                          rectangle.Y = rectangle.Y + Image.Height;
                          rectangle.Height = rectangle.Height - Image.Height;
                      }
                      break;
              }
              pe.Graphics.DrawString(Text, Font,
                     new SolidBrush(ForeColor), rectangle, format);

            }
            // Marks the Pushed state with a red frame inset 6 pixels horizontally and 4
            // vertically, drawn over the image and text.
            if(m_eState == ThumbItem.ThumbState.Pushed)
             pe.Graphics.DrawRectangle(System.Drawing.Pens.Red,6,4,Width-12,Height-8);
        }

        protected override void OnPaintBackground(PaintEventArgs pe)
        {
            if(BackgroundImage!=null)
            {
                // Highlighted states draw the background through a color matrix and gamma, while
                // Normal and Invalid draw it unchanged at the origin.
                if(m_eState == ThumbItem.ThumbState.Active || 
                    m_eState == ThumbItem.ThumbState.Pressed ||
                    m_eState == ThumbItem.ThumbState.Pushed)
                {
                    ColorMatrix colorMatrix = new ColorMatrix();

                    colorMatrix.Matrix00 = 0.788F;
                    colorMatrix.Matrix01 = 0.1f;
                    colorMatrix.Matrix02 = 0.1f;
                    colorMatrix.Matrix10 = 0.04f;
                    colorMatrix.Matrix11 = 0.922f;
                    colorMatrix.Matrix12 = 0.04f;
                    colorMatrix.Matrix20 = 0.02f;
                    colorMatrix.Matrix21 = 0.02f;
                    colorMatrix.Matrix22 = 0.961F;
                    colorMatrix.Matrix33 = 1.0F;
                    colorMatrix.Matrix44 = 0.9f;
                    ImageAttributes imgAttributes = new ImageAttributes();
                    imgAttributes.SetColorMatrix(colorMatrix);
                    imgAttributes.SetGamma(0.5f); //чем меньше тем светлее
                    // The image is drawn at its own size from the top-left corner, not stretched
                    // to the control.
                    Rectangle rect = new Rectangle(Point.Empty, BackgroundImage.Size);
                    pe.Graphics.DrawImage(BackgroundImage, rect,
                        0, 0, BackgroundImage.Width, BackgroundImage.Height,
                        GraphicsUnit.Pixel,
                        imgAttributes);
                    imgAttributes.Dispose();
                    colorMatrix = null;
                }
                else
                    pe.Graphics.DrawImage(BackgroundImage,0,0);
            }
            else
            {
            SolidBrush sb = null;
            // Without a background image, highlighted states get a fuchsia fill and other states
            // get white smoke.
            if(m_eState == ThumbItem.ThumbState.Active || 
               m_eState == ThumbItem.ThumbState.Pressed||
               m_eState == ThumbItem.ThumbState.Pushed)
               sb = new SolidBrush(Color.Fuchsia);
               else
               sb = new SolidBrush(Color.WhiteSmoke);
            // Fills the rounded Region when one has been set in OnSizeChanged, so the corners
            // outside it stay unpainted.
            if(Region!=null)
             pe.Graphics.FillRegion(sb,Region);
            else
             pe.Graphics.FillRectangle(sb,ClientRectangle);
            sb.Dispose();
            sb = new SolidBrush(Color.FromArgb(172,224,241));
            pe.Graphics.FillRectangle(sb,m_paintRectangle);
            }
        }
        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter (e);
            // Pushed survives hover, so entering does not replace it with Active.
            if(m_eState == ThumbItem.ThumbState.Pushed)
              return;
            if(m_eState != ThumbItem.ThumbState.Active)
            {
                m_eState = ThumbItem.ThumbState.Active;
                Invalidate();
            }
        }

        /// <summary>
        /// Returns a hovered or pressed item to Normal, unless it is Pushed.
        /// </summary>
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave (e);
            if(m_eState == ThumbItem.ThumbState.Pushed)
                return;
            if(m_eState != ThumbItem.ThumbState.Normal)
            {
                m_eState = ThumbItem.ThumbState.Normal;
                Invalidate();
            }
        }

        /// <summary>
        /// Pressed is shown only while the button is held, and a Pushed item ignores presses.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown (e);
            if(m_eState == ThumbItem.ThumbState.Pushed)
                return;
            if(m_eState != ThumbItem.ThumbState.Pressed)
            {
                m_eState = ThumbItem.ThumbState.Pressed;
                Invalidate();
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Only a Pressed item changes on release. It goes back to Active because the pointer
            // is still over it.
            if(m_eState == ThumbItem.ThumbState.Pressed)
            {
                m_eState = ThumbItem.ThumbState.Active;
                Invalidate();
            }
            base.OnMouseUp (e);
        }
     
 }

    /// <summary>
    /// Carries what ThumbItem.OnClick sends to the ThumbView. Path holds either the item's Path
    /// object or the view's text for the item, depending on the view's LoadFromDirectory.
    /// </summary>
    public class ThumbClickEventArgs: EventArgs
    {
        public readonly object Path;
        /// <summary>
        /// Position reported by ThumbView.GetItemIndex for the clicked item.
        /// </summary>
        public readonly int ThumbIndex;
        public ThumbClickEventArgs(object path,int thumbIndex)
        {
            Path = path;
            ThumbIndex = thumbIndex;
        }

    }

}
