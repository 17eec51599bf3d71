/*
 * Implements a tool that shows and edits which face level (eyes, lips or none) the active layer is
 * bound to. On construction it subscribes to the shared work area's paint, move, resize and
 * active-layer events, then runs Update once so the label text exists before the first paint.
 * Update rewrites the active layer's part info with level coordinates measured from the layer's
 * display rectangle and picks a localized label. The paint handler draws that label in a
 * translucent blue box at the layer's right edge, and Dispose removes the same four handlers.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Bradanor.SA.Core;
using Bradanor.SA.IO;

namespace Bradanor.SA.Tools
{
	#region LayerBinder
	/// <summary>
	/// The tool for the editing of the binding to the levels.
	/// </summary>
	public class LayerBinder : IToolApplicator
	{
		/// <summary>
		/// Cached work area singleton; every read and write of part info goes through its active
		/// layer.
		/// </summary>
		private WorkArea m_workArea;
		/// <summary>
		/// Localized label drawn by the paint handler; it is set only in Update, so it keeps its
		/// previous text when the level type matches none of the switch cases.
		/// </summary>
		private string m_strBindLevel;
		private BindLevel m_bindeLevel;

		public LayerBinder()
		{
			m_workArea = WorkArea.Instance;
			WorkArea.Instance.Cursor = Cursors.Default;
			WorkArea.Instance.Paint += new PaintEventHandler(LayerBinderPaint);
			WorkArea.Instance.LayerDisplayRectChanged += new WorkArea.LayerDisplayRectChangedHandler(LayerBinderLayerMoved);
			WorkArea.Instance.LayerResized += new WorkArea.LayerResizeHandler(LayerBinderLayerResize);
			WorkArea.Instance.ActiveLayerChanged += new WorkArea.ActiveLayerChangedHandler(LayerBinderActiveLayerChanged);
			// Called directly with null arguments so the label and coordinates are filled in for a
			// layer that is already active; the handler ignores its arguments.
			LayerBinderActiveLayerChanged(null, null);
			WorkArea.Instance.Invalidate();
		}
		
		/// <summary>
		/// If layer in active, set or get its bind level.
		/// </summary>
		public BindLevel BindLevel
		{
			// With no active layer it reports None without touching any layer.
			get
			{
				if (m_workArea.HasActiveLayer)
					return (BindLevel)m_workArea.ActiveLayer.PartInfo.level_type;
				else
					return BindLevel.None;
			}
			set
			{
				if (m_workArea.HasActiveLayer)
				{
                    // The part info is read into a local, edited and written back through the
                    // PartInfo property; Update then recomputes coordinates and the label for the
                    // new level.
                    SPartInfo info = m_workArea.ActiveLayer.PartInfo;
					info.level_type = (int)value;
					m_workArea.ActiveLayer.PartInfo = info;

                    this.Update();
				}
			}
		}
		
		/// <summary>
		/// Sets layer binding level depending on subtype.
		/// </summary>
		protected void SetLevel(int x1, int x2, int y)
		{
			if (m_workArea.HasActiveLayer)
			{
                SPartInfo info = m_workArea.ActiveLayer.PartInfo;
				// Stores x values relative to the layer's left edge in layer coordinates; for
				// example x1 = 150 with a layer left of 100 stores 50.
				RectangleF rect = m_workArea.WorkAreaToLayer(m_workArea.ActiveLayer.DisplayRectangle);
				info.level_x1 = x1 - (int)rect.Left;
				info.level_x2 = x2 - (int)rect.Left;
				m_workArea.ActiveLayer.PartInfo = info;
			}
		}

		/// <summary>
		/// Updates canvas.
		/// </summary>
		public void Update()
		{
			if (m_workArea.HasActiveLayer)
			{
                SPartInfo info = m_workArea.ActiveLayer.PartInfo;
				WorkAreaInfo info2 = m_workArea.WorkAreaInfo;
				RectangleF rect = m_workArea.WorkAreaToLayer(m_workArea.ActiveLayer.DisplayRectangle);
				// Horizontal limits come from the work area's ear points and vertical ones from
				// the eye and lip lines, all offset by the layer's top-left corner; an ear at x =
				// 220 over a layer whose left is 200 gives level_x1 = 20.
				info.level_x1 = info2.m_ptLEar.X - rect.Left;
				info.level_x2 = info2.m_ptREar.X - rect.Left;
				info.level_y1 = info2.m_nYEyes - rect.Top;
				info.level_y2 = info2.m_nYLips - rect.Top;
				m_workArea.ActiveLayer.PartInfo = info;

				// Eyes, Lips and None each get a label; any other level value leaves the previous
				// label in place.
				switch ((BindLevel)info.level_type)
				{
					case BindLevel.Eyes:
						m_strBindLevel = m_workArea.Localizer.GetString(XmlNodes.BindLevelEyes);
						break;
					case BindLevel.Lips:
						m_strBindLevel = m_workArea.Localizer.GetString(XmlNodes.BindLevelLips);
						break;
					case BindLevel.None:
						m_strBindLevel = m_workArea.Localizer.GetString(XmlNodes.BindLevelNone);
						break;
				}
				m_workArea.Invalidate();
			}
		}
		
		// event handlers
		private void LayerBinderActiveLayerChanged(object sender, EventArgs args)
		{
			this.Update();
		}

		/// <summary>
		/// Moving the layer changes its display rectangle, so the relative coordinates and the
		/// label are rebuilt.
		/// </summary>
		private void LayerBinderLayerMoved(object sender, LayerDisplayRectChangedEventArgs args)
		{
			this.Update();
		}

		/// <summary>
		/// Resizing only repaints; the coordinates are not recomputed here.
		/// </summary>
		private void LayerBinderLayerResize(object sender, LayerEventArgs args)
		{
			m_workArea.Invalidate();
		}

        private void LayerBinderPaint(object sender, PaintEventArgs e)
        {
            // Finds the first selected or focused layer in the work area's order; if none exists
            // no label is drawn. The box itself is placed from the active layer's rectangle.
            Layer highestLayer = null;
            foreach (Layer curLayer in m_workArea.Layers)
            {
                if (curLayer.Selected || curLayer.Focused)
                {
                    highestLayer = curLayer;
                    break;
                }
            }
            if (highestLayer != null)
            {
                Font font = new Font("Tahoma", 10, FontStyle.Regular);
                SizeF size = e.Graphics.MeasureString(m_strBindLevel, font);
                Rectangle rect = Rectangle.Round(m_workArea.ActiveLayer.DisplayRectangle);
                // The box starts at the layer's right edge minus its border, 20 pixels above the
                // vertical middle, sized to the text plus 5 pixels of width. Example: a rectangle
                // at (100, 50) of 200 by 300 with border 4 gives x = 296 and y = 350 - 150 - 20 =
                // 180.
                rect = new Rectangle(rect.Right - m_workArea.ActiveLayer.BorderThickness, rect.Bottom - rect.Height / 2 - 20, (int)size.Width + 5, (int)size.Height);
                e.Graphics.DrawRectangle(Pens.Blue, rect);
                // Alpha 100 of 255 makes the fill translucent so the layer stays visible beneath
                // the label.
                e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(100, Color.Blue)), rect);

                StringFormat drawFormat = new StringFormat();
                drawFormat.LineAlignment = StringAlignment.Center;
                drawFormat.Alignment = StringAlignment.Center;
                e.Graphics.DrawString(m_strBindLevel, font, Brushes.Yellow, rect, drawFormat);

                font.Dispose();
            }
        }

		// IDisposable
		public void Dispose()
		{
			// Unsubscribing with new delegates works because delegates to the same method and
			// target compare equal.
			if (m_workArea != null)
			{
				m_workArea.Paint -= new PaintEventHandler(LayerBinderPaint);
				m_workArea.LayerDisplayRectChanged -= new WorkArea.LayerDisplayRectChangedHandler(LayerBinderLayerMoved);
				m_workArea.LayerResized -= new WorkArea.LayerResizeHandler(LayerBinderLayerResize);
				m_workArea.ActiveLayerChanged -= new WorkArea.ActiveLayerChangedHandler(LayerBinderActiveLayerChanged);
			}
			m_workArea.Invalidate();
		}
	}
	#endregion
}
