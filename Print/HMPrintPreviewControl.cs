/*
 * A print preview control that draws its parent's background beneath itself, so it looks
 * see-through. Both native scroll bars are hidden once, at construction. OnPaint draws the parent
 * first and then the preview on top.
 */
using System;
using System.Windows.Forms;

namespace Bradanor.SA.Print
{
    public class HMPrintPreviewControl : PrintPreviewControl
    {
        const int SB_BOTH = 3;

        public HMPrintPreviewControl()
        {
            // UserPaint together with AllPaintingInWmPaint sends all drawing through OnPaint, and
            // double buffering avoids flicker from painting in two layers.
            base.SetStyle(ControlStyles.AllPaintingInWmPaint |
                ControlStyles.DoubleBuffer |
                ControlStyles.SupportsTransparentBackColor |
                ControlStyles.UserPaint, true);
            this.UpdateStyles();
            // Reading Handle creates the window at this point. Convert.ToInt32(false) is 0, so
            // both bars are hidden.
            Core.NativeMethods.ShowScrollBar(base.Handle, SB_BOTH, Convert.ToInt32(false));
        }

        protected void PaintTransparentBackground(System.Drawing.Graphics g, System.Drawing.Rectangle clipRect) 
        {
            if (base.Parent != null)
            {
                clipRect.Offset(this.Location);
                PaintEventArgs e = new PaintEventArgs(g, clipRect);
                System.Drawing.Drawing2D.GraphicsState state = g.Save();
                try
                {
                    // Shifting by minus Location makes the parent's drawing, which uses parent
                    // coordinates, land at this control's origin.
                    g.TranslateTransform((float)-this.Location.X, (float)-this.Location.Y);
                    base.InvokePaintBackground(this.Parent, e);
                    base.InvokePaint(this.Parent, e);
                }
                finally
                {
                    g.Restore(state);
                    clipRect.Offset(-this.Location.X, -this.Location.Y);
                }
            }
            else
            {
                g.FillRectangle(System.Drawing.SystemBrushes.Control, clipRect);
            }
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            PaintTransparentBackground(pevent.Graphics, pevent.ClipRectangle);
            base.OnPaint(pevent);
        }
    }
}
