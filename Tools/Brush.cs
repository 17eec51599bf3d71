/*
 * Paints soft round dabs of one colour onto the active layer while the mouse is dragged. A
 * Radius-by-Radius stamp bitmap is rebuilt by Initialize whenever radius, solid fraction or colour
 * changes. Mouse down opens a Graphics on the layer's PaintImage, and each move stamps the bitmap
 * along the segment from m_prevPoint to m_toolCenter. Mouse up copies PaintImage into
 * OriginalImage, and Dispose puts OriginalImage back as BaseImage and releases captured layers.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using Bradanor.SA.Core;

namespace Bradanor.SA.Tools
{
    public class Brush : MouseTool, IToolApplicator
	{
		private Color m_curColor; 
		/// <summary>
		/// Stamp bitmap owned by this tool; Initialize disposes the old one before building a new
		/// one.
		/// </summary>
		private Bitmap m_rgbBrush;
		private int m_nRadius;
		private float m_fSolidRadius;
		private Graphics m_imgGraphics;

        public int Radius
		{
			get 
			{
				return m_nRadius;
			}
			set
			{
				if(m_nRadius != value) 
				{
					// Zero or negative sizes become 1, so the stamp bitmap always has a positive
					// size.
					m_nRadius = (value <= 0) ? 1 : value;
					Initialize();
				}
			}
		}
        
		public float SolidRadius
		{
			get
			{
				return m_fSolidRadius;
			}
			set
			{
				// Values outside 0..1 are ignored and the previous fraction stays.
				if(m_fSolidRadius != value && value >= 0 && value <= 1.0) 
				{
					m_fSolidRadius = value;
					Initialize();
				}
			}
		}

		public byte PenTransparency
		{
			get
			{
				return CurrentColor.A;
			}
			set
			{
				if(CurrentColor.A != value) 
				{
					// Replaces only the alpha channel; assigning through CurrentColor also
					// rebuilds the stamp.
					CurrentColor = Color.FromArgb(value, CurrentColor);
				}
			}
		}

        public System.Drawing.Color CurrentColor {
            get {
                return m_curColor;
            }
            set {
                if (m_curColor != value) {
                    m_curColor = value;
                    this.Initialize();
                }
            }
        }


		public Brush()
		{
			// This runs Initialize before CurrentColor is set, so the first stamp uses the default
			// colour and is rebuilt when Gray is assigned below; SolidRadius = 0 matches the
			// field's initial value and does nothing.
			Radius = 32;
			SolidRadius = 0;
			m_imgGraphics = null;
            WorkArea.Instance.Cursor = new Cursor(this.GetType(), "Brush.cur"); 
            WorkArea.Instance.LockLayers = true;
            CurrentColor = Color.Gray;
        }

        new public void Update()
        {
            // Nothing is painted until mouse down has created the Graphics.
            if(m_imgGraphics != null)
            {
                // Stamps are spaced Radius/6 apart using integer division, e.g. 32/6 = 5 pixels.
                PathPoints pp = new PathPoints(m_prevPoint, m_toolCenter, (float)(Radius/6));
                Paint(pp.Path);
                pp = null;
                WorkArea.Instance.Invalidate(Rectangle.Round(WorkArea.Instance.ActiveLayer.DisplayRectangle));
            }
        }

        new public void Dispose()
        {
            base.Dispose();
            if (m_imgGraphics != null)
            {
                m_imgGraphics.Dispose();
            }
            if (WorkArea.Instance != null)
            {
                if (WorkArea.Instance.HasActiveLayer)
                {
                    WorkArea.Instance.ActiveLayer.BaseImage = WorkArea.Instance.ActiveLayer.OriginalImage;
                }
                WorkArea.Instance.ResetCapturedLayers();
            }
        }

        protected override void ToolMouseDown(object sender, MouseEventArgs e)
        {
            base.ToolMouseDown(sender, e);
            WorkArea area = WorkArea.Instance;
            if (area.HasActiveLayer && ToolStarted)
            {
				area.ActiveLayer.SetDefaultOptions();
				m_imgGraphics = Graphics.FromImage(area.ActiveLayer.PaintImage);
                this.Update();
            }
        }

        protected override void ToolMouseMove(object sender, MouseEventArgs e)
        {
            base.ToolMouseMove(sender, e);
            
            if(WorkArea.Instance.HasActiveLayer && ToolStarted)
			{
				this.Update();
				// Advancing the previous point makes the next move paint only the new segment.
				m_prevPoint = m_toolCenter;
			}
		}

        protected override void ToolMouseUp(object sender, MouseEventArgs e)
		{
			base.ToolMouseUp (sender, e);

			if(WorkArea.Instance.HasActiveLayer) 
			{
				WorkArea.Instance.ActiveLayer.OriginalImage = WorkArea.Instance.ActiveLayer.PaintImage;
			}
		}
        
		protected void Initialize()
		{
			if(m_rgbBrush != null)
				m_rgbBrush.Dispose();
			m_rgbBrush = new Bitmap(Radius, Radius);
            Region maskRegion = new Region();
			// The mask region output is discarded; only the filled bitmap is kept.
			Bradanor.SA.Tools.ToolHelper.CreateImageMask(m_rgbBrush, CurrentColor, Color.FromArgb(0, CurrentColor), Radius, SolidRadius, out maskRegion);
		}

		protected void Paint(PointF[] points)
		{
			int xx, yy;

			foreach(PointF point in points)
			{
				// Offsetting by half the bitmap centres the stamp on the path point.
				xx = (int)point.X - m_rgbBrush.Width / 2;
				yy = (int)point.Y - m_rgbBrush.Height / 2;
				m_imgGraphics.DrawImage(m_rgbBrush, xx, yy);
			}
		}

	}
}
