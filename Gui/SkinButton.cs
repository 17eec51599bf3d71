using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Bradanor.SA.Core;

namespace Bradanor.SA.Gui
{
	/// <summary>
	/// A button drawn from skin images, one per state: disabled, pressed, pushed (selected),
	/// hover (active) and normal. The state is also marked over the skin, so the button stays
	/// usable with blank art.
	/// </summary>
	public class SkinButton : Button, ISupportInitialize
	{
		private Image m_normalSkin;
		private Image m_activeSkin;
		private Image m_pressedSkin;
		private Image m_disabledSkin;
		private Image m_selectedSkin;
		private Color m_transparentColor = Color.Empty;
		private bool m_bPushed;
		private bool m_bShowPushing;
		private bool m_bLockResize;
		private bool m_bShowShadow;
		private bool m_bHaloOnPress;
		private int m_nTextOffset;
		private bool m_bHover;
		private bool m_bDown;
		private Image m_checkedSkin;
		private bool m_bBlankSkin;

		public SkinButton()
		{
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint |
				ControlStyles.DoubleBuffer | ControlStyles.ResizeRedraw |
				ControlStyles.SupportsTransparentBackColor, true);
			UpdateStyles();
		}

		#region Properties

		public Image NormalSkin
		{
			get { return m_normalSkin; }
			set
			{
				m_normalSkin = value;
				FitToSkin();
				Invalidate();
			}
		}

		public Image ActiveSkin
		{
			get { return m_activeSkin; }
			set { m_activeSkin = value; Invalidate(); }
		}

		public Image PressedSkin
		{
			get { return m_pressedSkin; }
			set { m_pressedSkin = value; Invalidate(); }
		}

		public Image DisabledSkin
		{
			get { return m_disabledSkin; }
			set { m_disabledSkin = value; Invalidate(); }
		}

		/// <summary>
		/// Skin of the pushed (selected) state.
		/// </summary>
		public Image SelectedSkin
		{
			get { return m_selectedSkin; }
			set { m_selectedSkin = value; Invalidate(); }
		}

		/// <summary>
		/// Colour made transparent when the skins are drawn (compared on RGB only).
		/// </summary>
		public Color TransparentColor
		{
			get { return m_transparentColor; }
			set { m_transparentColor = value; Invalidate(); }
		}

		/// <summary>
		/// Sticky "selected" state, drawn when ShowPushing is set.
		/// </summary>
		public bool Pushed
		{
			get { return m_bPushed; }
			set
			{
				if (m_bPushed != value)
				{
					m_bPushed = value;
					Invalidate();
				}
			}
		}

		public bool ShowPushing
		{
			get { return m_bShowPushing; }
			set { m_bShowPushing = value; Invalidate(); }
		}

		/// <summary>
		/// When set, the button keeps the size of its NormalSkin.
		/// </summary>
		public bool LockResize
		{
			get { return m_bLockResize; }
			set
			{
				m_bLockResize = value;
				FitToSkin();
			}
		}

		/// <summary>
		/// Draws a shadow under the text.
		/// </summary>
		public bool ShowShadow
		{
			get { return m_bShowShadow; }
			set { m_bShowShadow = value; Invalidate(); }
		}

		/// <summary>
		/// Draws the text with a halo while the button is pressed.
		/// </summary>
		public bool HaloOnPress
		{
			get { return m_bHaloOnPress; }
			set { m_bHaloOnPress = value; Invalidate(); }
		}

		/// <summary>
		/// Horizontal shift of the text, in pixels.
		/// </summary>
		public int TextOffset
		{
			get { return m_nTextOffset; }
			set { m_nTextOffset = value; Invalidate(); }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Raises Click, also when the button is hidden or disabled.
		/// </summary>
		public void InvokeClick()
		{
			OnClick(EventArgs.Empty);
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}

		private void FitToSkin()
		{
			if (m_bLockResize && m_normalSkin != null)
				Size = m_normalSkin.Size;
		}

		private Image CurrentSkin()
		{
			if (!Enabled)
				return (m_disabledSkin != null) ? m_disabledSkin : m_normalSkin;
			if (m_bDown && m_pressedSkin != null)
				return m_pressedSkin;
			if (m_bPushed && m_bShowPushing)
			{
				if (m_selectedSkin != null)
					return m_selectedSkin;
				if (m_pressedSkin != null)
					return m_pressedSkin;
			}
			if (m_bHover && m_activeSkin != null)
				return m_activeSkin;
			return m_normalSkin;
		}

		/// <summary>
		/// True for no skin or a one-colour (placeholder) skin; such a button gets a frame.
		/// </summary>
		private bool IsBlank(Image skin)
		{
			Bitmap bmp = skin as Bitmap;
			if (bmp == null)
				return skin == null;
			if (bmp != m_checkedSkin)
			{
				m_checkedSkin = bmp;
				m_bBlankSkin = IsOneColour(bmp);
			}
			return m_bBlankSkin;
		}

		private static bool IsOneColour(Bitmap bmp)
		{
			Color first = bmp.GetPixel(0, 0);
			int stepX = Math.Max(1, bmp.Width / 32), stepY = Math.Max(1, bmp.Height / 32);
			for (int y = 0; y < bmp.Height; y += stepY)
				for (int x = 0; x < bmp.Width; x += stepX)
					if (bmp.GetPixel(x, y) != first)
						return false;
			return true;
		}

		private static StringAlignment Align(ContentAlignment a, ContentAlignment near, ContentAlignment far)
		{
			if ((a & near) != 0)
				return StringAlignment.Near;
			return ((a & far) != 0) ? StringAlignment.Far : StringAlignment.Center;
		}

		#endregion

		#region Overrides

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			Rectangle rc = ClientRectangle;
			Image skin = CurrentSkin();
			if (skin != null)
			{
				using (ImageAttributes attr = new ImageAttributes())
				{
					if (!m_transparentColor.IsEmpty)
					{
						Color key = Color.FromArgb(m_transparentColor.R, m_transparentColor.G, m_transparentColor.B);
						attr.SetColorKey(key, key);
					}
					g.DrawImage(skin, rc, 0, 0, skin.Width, skin.Height, GraphicsUnit.Pixel, attr);
				}
			}

			// State marks over the skin: pressed/pushed darken, hover gets a frame.
			bool pushed = m_bPushed && m_bShowPushing;
			if (Enabled && (m_bDown || pushed))
			{
				using (Brush b = new SolidBrush(Color.FromArgb(m_bDown ? 60 : 40, Color.Black)))
					g.FillRectangle(b, rc);
			}
			if (Enabled && (m_bHover || m_bDown || pushed || IsBlank(skin)))
			{
				using (Pen p = new Pen(Color.FromArgb(m_bHover ? 160 : 100, ForeColor)))
					g.DrawRectangle(p, rc.X, rc.Y, rc.Width - 1, rc.Height - 1);
			}

			if (Text.Length == 0)
				return;
			Rectangle textRect = rc;
			textRect.Offset(m_nTextOffset, 0);
			if (m_bDown)
				textRect.Offset(1, 1);
			using (StringFormat f = new StringFormat())
			{
				f.Alignment = Align(TextAlign, ContentAlignment.TopLeft | ContentAlignment.MiddleLeft | ContentAlignment.BottomLeft,
					ContentAlignment.TopRight | ContentAlignment.MiddleRight | ContentAlignment.BottomRight);
				f.LineAlignment = Align(TextAlign, ContentAlignment.TopLeft | ContentAlignment.TopCenter | ContentAlignment.TopRight,
					ContentAlignment.BottomLeft | ContentAlignment.BottomCenter | ContentAlignment.BottomRight);
				f.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
				if (!Enabled)
					ControlPaint.DrawStringDisabled(g, Text, Font, BackColor.A == 0 ? SystemColors.Control : BackColor, textRect, f);
				else if (m_bDown && m_bHaloOnPress)
					DrawHelper.DrawHaloText(g, Text, Font, ControlPaint.Light(ForeColor), textRect, f);
				else
				{
					if (m_bShowShadow)
					{
						Rectangle shadowRect = textRect;
						shadowRect.Offset(1, 1);
						using (Brush sb = new SolidBrush(Color.FromArgb(90, Color.Black)))
							g.DrawString(Text, Font, sb, shadowRect, f);
					}
					using (Brush tb = new SolidBrush(ForeColor))
						g.DrawString(Text, Font, tb, textRect, f);
				}
			}
		}

		protected override void OnMouseEnter(EventArgs e)
		{
			m_bHover = true;
			Invalidate();
			base.OnMouseEnter(e);
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			m_bHover = false;
			m_bDown = false;
			Invalidate();
			base.OnMouseLeave(e);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				m_bDown = true;
				Invalidate();
			}
			base.OnMouseDown(e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			if (m_bDown)
			{
				m_bDown = false;
				Invalidate();
			}
			base.OnMouseUp(e);
		}

		protected override void OnEnabledChanged(EventArgs e)
		{
			m_bDown = false;
			Invalidate();
			base.OnEnabledChanged(e);
		}

		#endregion
	}
}
