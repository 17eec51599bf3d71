using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Bradanor.SA.Core;

namespace Bradanor.SA.Gui
{
	/// <summary>
	/// A panel with a tiled texture or a gradient background, an optional caption, rounded
	/// corners and shadowed edges.
	/// </summary>
	public class GradientPanel : Panel
	{
		private string m_strCaption;
		private Color m_startColor = Color.Transparent;
		private Color m_endColor = Color.Transparent;
		private LinearGradientMode m_gradientMode = LinearGradientMode.Horizontal;
		private Image m_textureImage;
		private bool m_bCenterBackground;
		private int m_nCornerRadius;
		private bool m_bShowShadow;
		private ShadowStyle m_shadowStyle = ShadowStyle.Render;
		private AnchorStyles m_shadowAnchors = AnchorStyles.None;
		private bool m_bInnerShadow;
		private bool m_bHorizontalScroll;
		private bool m_bVerticalScroll;

		public GradientPanel()
		{
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint |
				ControlStyles.DoubleBuffer | ControlStyles.ResizeRedraw |
				ControlStyles.SupportsTransparentBackColor, true);
			UpdateStyles();
		}

		#region Properties

		/// <summary>
		/// Text drawn on the panel with ForeColor and Font.
		/// </summary>
		public string Caption
		{
			get { return m_strCaption; }
			set { m_strCaption = value; Invalidate(); }
		}

		public Color StartColor
		{
			get { return m_startColor; }
			set { m_startColor = value; Invalidate(); }
		}

		public Color EndColor
		{
			get { return m_endColor; }
			set { m_endColor = value; Invalidate(); }
		}

		public LinearGradientMode GradientMode
		{
			get { return m_gradientMode; }
			set { m_gradientMode = value; Invalidate(); }
		}

		/// <summary>
		/// Background texture; it takes priority over the gradient.
		/// </summary>
		public Image TextureImage
		{
			get { return m_textureImage; }
			set { m_textureImage = value; Invalidate(); }
		}

		/// <summary>
		/// Draws the texture once in the centre instead of tiling it.
		/// </summary>
		public bool CenterBackground
		{
			get { return m_bCenterBackground; }
			set { m_bCenterBackground = value; Invalidate(); }
		}

		public int CornerRadius
		{
			get { return m_nCornerRadius; }
			set
			{
				if (value <= 0 && m_nCornerRadius > 0)
					Region = null;
				m_nCornerRadius = Math.Max(0, value);
				UpdateRegion();
				Invalidate();
			}
		}

		public bool ShowShadow
		{
			get { return m_bShowShadow; }
			set { m_bShowShadow = value; Invalidate(); }
		}

		public ShadowStyle ShadowStyle
		{
			get { return m_shadowStyle; }
			set { m_shadowStyle = value; Invalidate(); }
		}

		/// <summary>
		/// Limits the shadow to these edges (None: the edges of the ShadowStyle).
		/// </summary>
		public AnchorStyles ShadowAnchors
		{
			get { return m_shadowAnchors; }
			set { m_shadowAnchors = value; Invalidate(); }
		}

		/// <summary>
		/// Adds a shadow along the top and left edges, so the panel looks sunken.
		/// </summary>
		public bool InnerShadow
		{
			get { return m_bInnerShadow; }
			set { m_bInnerShadow = value; Invalidate(); }
		}

		public new bool HorizontalScroll
		{
			get { return m_bHorizontalScroll; }
			set
			{
				m_bHorizontalScroll = value;
				AutoScroll = m_bHorizontalScroll || m_bVerticalScroll;
			}
		}

		public new bool VerticalScroll
		{
			get { return m_bVerticalScroll; }
			set
			{
				m_bVerticalScroll = value;
				AutoScroll = m_bHorizontalScroll || m_bVerticalScroll;
			}
		}

		#endregion

		#region Painting

		private void UpdateRegion()
		{
			if (m_nCornerRadius > 0 && Width > 0 && Height > 0)
				Region = NativeMethods.CreateRoundRectRgn(new Rectangle(0, 0, Width, Height), m_nCornerRadius * 2, m_nCornerRadius * 2);
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			UpdateRegion();
			base.OnSizeChanged(e);
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			base.OnPaintBackground(e);
			Rectangle rc = ClientRectangle;
			if (rc.Width <= 0 || rc.Height <= 0)
				return;
			if (m_textureImage != null)
			{
				if (m_bCenterBackground)
					e.Graphics.DrawImage(m_textureImage, (rc.Width - m_textureImage.Width) / 2,
						(rc.Height - m_textureImage.Height) / 2, m_textureImage.Width, m_textureImage.Height);
				else
					using (TextureBrush tb = new TextureBrush(m_textureImage, WrapMode.Tile))
						e.Graphics.FillRectangle(tb, rc);
			}
			else if (m_startColor.A != 0 || m_endColor.A != 0)
			{
				using (LinearGradientBrush gb = new LinearGradientBrush(rc, m_startColor, m_endColor, m_gradientMode))
					e.Graphics.FillRectangle(gb, rc);
			}
			if (m_bShowShadow)
				DrawShadows(e.Graphics, rc);
		}

		/// <summary>
		/// Shadows are bands of darkening lines along the edges, inside the panel.
		/// </summary>
		private void DrawShadows(Graphics g, Rectangle rc)
		{
			AnchorStyles sides = AnchorStyles.Right | AnchorStyles.Bottom;
			int depth = 3;
			switch (m_shadowStyle)
			{
				case ShadowStyle.Render:
					sides = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom;
					depth = 2;
					break;
				case ShadowStyle.Bottom:
					sides = AnchorStyles.Bottom;
					break;
				case ShadowStyle.Horizontal:
					sides = AnchorStyles.Top | AnchorStyles.Bottom;
					break;
				case ShadowStyle.RightBottomAndFlat:
					depth = 2;
					break;
				case ShadowStyle.MediumShadow:
					depth = 4;
					break;
				case ShadowStyle.BottomRightLarge:
				case ShadowStyle.Drop:
					depth = 6;
					break;
			}
			if (m_shadowAnchors != AnchorStyles.None)
				sides = m_shadowAnchors;
			if (m_bInnerShadow)
				sides |= AnchorStyles.Top | AnchorStyles.Left;

			int inset = m_nCornerRadius / 3;
			for (int i = 0; i < depth; i++)
			{
				using (Pen p = new Pen(Color.FromArgb(90 - i * 80 / depth, Color.Black)))
				{
					int l = rc.Left + i, t = rc.Top + i, r = rc.Right - 1 - i, b = rc.Bottom - 1 - i;
					if ((sides & AnchorStyles.Top) != 0)
						g.DrawLine(p, l + inset, t, r - inset, t);
					if ((sides & AnchorStyles.Bottom) != 0)
						g.DrawLine(p, l + inset, b, r - inset, b);
					if ((sides & AnchorStyles.Left) != 0)
						g.DrawLine(p, l, t + inset, l, b - inset);
					if ((sides & AnchorStyles.Right) != 0)
						g.DrawLine(p, r, t + inset, r, b - inset);
				}
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (m_strCaption != null && m_strCaption.Length > 0)
			{
				Rectangle rc = ClientRectangle;
				rc.Inflate(-(4 + m_nCornerRadius / 2), 0);
				using (StringFormat f = new StringFormat())
				using (Brush b = new SolidBrush(ForeColor))
				{
					f.LineAlignment = StringAlignment.Center;
					f.Trimming = StringTrimming.EllipsisWord;
					e.Graphics.DrawString(m_strCaption, Font, b, rc, f);
				}
			}
		}

		#endregion
	}
}
