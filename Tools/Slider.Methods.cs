/*
 * Base panel for effect and tool sliders that paints its own background as a tiled background
 * image or a horizontal Start/End color gradient. It can clip itself to a rounded rectangle and
 * then draws shaded edge lines along that region. An optional symbol image is drawn on top. Child
 * controls found at load time have their mouse events routed to a form that implements
 * IActionNotify, using the tooltip texts as hints.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using Bradanor.SA.IO;
using Bradanor.SA.Gui;
using Bradanor.SA.Core;

namespace Bradanor.SA.Tools
{
	public class Slider : UserControl
	{
		private IContainer components;
		protected ToolTip toolTip;
		private Image m_symbolImage;
		/// <summary>
		/// The scaling factor is kept above zero by the SymbolImageScaling setter.
		/// </summary>
		private float m_fSymbolScaling;
		private EventHandler m_tuningChanged;
		private int m_nCornerRadius = 0;
		private Color m_startColor = Color.Empty;
		private Color m_endColor = Color.Empty;

		public Slider()
		{
			InitializeComponent();
			// The field starts at 0, so this assignment passes the change check and sets the
			// scaling to 1.
			this.SymbolImageScaling = 1f;
			// Double-buffered user painting, so OnPaintBackground draws everything without
			// flicker.
			this.SetStyle(ControlStyles.UserPaint |
				ControlStyles.AllPaintingInWmPaint |
				ControlStyles.DoubleBuffer, true);
			this.UpdateStyles();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new Container();
			this.toolTip = new ToolTip(this.components);
			// 
			// toolTip
			// 
			this.toolTip.Active = false;
			// 
			// Slider
			// 
			this.BackColor = Color.FromArgb(222, 229, 178);
			this.Name = "Slider";
			this.Load += new EventHandler(this.Slider_Load);
			this.SizeChanged += new EventHandler(this.Slider_SizeChanged);
		}

		/// <summary>
		/// Scaling of the symbol image
		/// </summary>
		[DefaultValue(1f)]
		public float SymbolImageScaling
		{
			get
			{
				return this.m_fSymbolScaling;
			}
			set
			{
				if (this.m_fSymbolScaling != value)
				{
					// Zero or negative scaling falls back to 1.
					if (value > 0f)
						this.m_fSymbolScaling = value;
					else
						this.m_fSymbolScaling = 1f;
					this.Invalidate();
				}
			}
		}

		/// <summary>
		/// Symbol image drawn on the control
		/// </summary>
		[DefaultValue(null)]
		public Image SymbolImage
		{
			get
			{
				return this.m_symbolImage;
			}
			set
			{
				this.m_symbolImage = value;
				this.Invalidate();
			}
		}

		/// <summary>
		/// Radius of the rounded corners
		/// </summary>
		public int CornerRadius
		{
			get
			{
				return this.m_nCornerRadius;
			}
			set
			{
				if (this.m_nCornerRadius != value)
				{
					// A radius of zero or less removes the rounded clipping at once.
					if (value <= 0)
					{
						this.Region = null;
						this.m_nCornerRadius = 0;
						return;
					}
					// A positive radius only takes effect on the next SizeChanged, which builds
					// the region.
					this.m_nCornerRadius = value;
				}
			}
		}

		/// <summary>
		/// Start color of the background gradient
		/// </summary>
		public Color StartColor
		{
			get
			{
				return this.m_startColor;
			}
			set
			{
				if (value != this.m_startColor)
				{
					this.m_startColor = value;
					this.Invalidate();
				}
			}
		}

		/// <summary>
		/// End color of the background gradient
		/// </summary>
		public Color EndColor
		{
			get
			{
				return this.m_endColor;
			}
			set
			{
				if (value != this.m_endColor)
				{
					this.m_endColor = value;
					this.Invalidate();
				}
			}
		}

		private void Slider_SizeChanged(object sender, EventArgs e)
		{
			if (this.CornerRadius > 0)
			{
				// The Win32 call builds a rounded rectangle whose corner ellipse is CornerRadius
				// wide and high.
				IntPtr hRegion = NativeMethods.CreateRoundRectRgn(0, 0,
					this.Width, this.Height, this.CornerRadius, this.CornerRadius);
				Region oldRegion = this.Region;
				this.Region = Region.FromHrgn(hRegion);
				// Region.FromHrgn makes its own region, so the native handle can be deleted here.
				NativeMethods.DeleteObject(hRegion);
				if (oldRegion != null)
				{
					// The previous region is disposed only after the new one has been assigned.
					oldRegion.Dispose();
				}
			}
		}

		protected override void OnPaintBackground(PaintEventArgs pe)
		{
			Rectangle bounds = this.ClientRectangle;
			// An empty client area falls back to the clip rectangle, so the gradient has bounds to
			// use.
			if (bounds.IsEmpty)
			{
				bounds = pe.ClipRectangle;
			}
			System.Drawing.Brush backBrush = null;
			// A background image, such as the one Slider_Load sets, is tiled flipped in X and Y
			// and replaces the gradient.
			if (this.BackgroundImage != null)
			{
				backBrush = new TextureBrush(this.BackgroundImage,
					WrapMode.TileFlipXY);
			}
			else
			{
				backBrush = new LinearGradientBrush(bounds, this.StartColor,
					this.EndColor, LinearGradientMode.Horizontal);
			}
			// With a rounded region, only the region is filled, so the corners stay unpainted.
			if (this.Region != null)
			{
				pe.Graphics.FillRegion(backBrush, this.Region);
			}
			else
			{
				pe.Graphics.FillRectangle(backBrush, bounds);
			}
			// Symbol and shadows are drawn after the fill, so they sit on top of it.
			this.DrawSymbolImage(pe);
			this.DrawShadows(pe);
			backBrush.Dispose();
		}

		/// <summary>
		/// Draws the given symbol image on the control
		/// </summary>
		/// <param name="e">A PaintEventArgs, required to paint on the
		/// control</param>
		protected void DrawSymbolImage(PaintEventArgs e)
		{
			Rectangle imageRect = this.ClientRectangle;
			if (this.SymbolImage != null)
			{
				ImageAttributes imageAttr = new ImageAttributes();
				// Gamma 1.5 is applied to the symbol image when it is drawn.
				imageAttr.SetGamma(1.5f);
				// Shifting right by one halves the difference to centre the image, for example
				// (200 - 64) >> 1 = 68.
				int xPos = (this.Width - this.SymbolImage.Width) >> 1;
				int yPos = (this.Height - this.SymbolImage.Height) >> 1;
				// A slider with no child controls shows the symbol centred at its natural size;
				// otherwise it is scaled and placed at (10,10).
				if (this.Controls.Count == 0)
				{
					imageRect = new Rectangle(xPos, yPos, SymbolImage.Width,
						SymbolImage.Height);
				}
				else
				{
					// For example, scaling 0.5 turns a 64 by 64 symbol into 32 by 32.
					int newWidth = Convert.ToInt32(this.SymbolImageScaling *
						this.SymbolImage.Width);
					int newHeight = Convert.ToInt32(
						this.SymbolImage.Height * this.SymbolImageScaling);
					imageRect = new Rectangle(10, 10, newWidth, newHeight);
				}
				e.Graphics.DrawImage(this.SymbolImage, imageRect, 0, 0,
					this.SymbolImage.Width, this.SymbolImage.Height,
					GraphicsUnit.Pixel, imageAttr);
			}
		}

		/// <summary>
		/// Draws the shadow lines specific to the toolbox button design
		/// </summary>
		/// <param name="pe"></param>
		protected void DrawShadows(PaintEventArgs pe)
		{
			// Shadows follow the rounded region, so a rectangular slider gets none.
			if(this.Region != null)
			{
				RectangleF bounds = this.Region.GetBounds(pe.Graphics);
				// The loops use only the first five alpha values, fading from 200 to 43 toward the
				// inside.
				int[] colors = new int[6]{200, 130, 90, 70, 43, 30};
				// left panel
				for(int i = 0; i < 5; i ++)
				{
					Point top = Point.Empty;
					Point bottom = Point.Empty;
					// create left-hand side shadows
					for(int y = 0; y < bounds.Height; y ++)
					{
						// Scans down column i from the left edge to find where the visible run of
						// the region starts and ends.
						Point p = new Point(
							(int)bounds.Left + i, (int)bounds.Top + y);
						if(this.Region.IsVisible(p))
						{
							if(top == Point.Empty)
								top = p;
						}
						else
						{
							if(top != Point.Empty)
							{
								bottom = p;
								break;
							}
						}
					}

					// draw left line
					pe.Graphics.DrawLine(
						new Pen(Color.FromArgb(colors[i], 
						ControlPaint.Dark(this.StartColor, 0.2f))),						
						top, bottom);
					// draw right line
					pe.Graphics.DrawLine(
						new Pen(Color.FromArgb(colors[i], Color.White)),						
						new Point(this.Width - top.X - 2, top.Y), 
						new Point(this.Width - bottom.X - 2, bottom.Y));
				}

				// top panel
				for(int i = 0; i < 5; i ++)
				{
					// Same scan along the first five rows; each dark line at the top is mirrored
					// as a white line near the bottom, shifted 3 pixels right.
					Point left = Point.Empty;
					Point right = Point.Empty;
					// create top side shadows
					for(int x = 0; x < bounds.Width; x ++)
					{
						Point p = new Point(
							(int)bounds.Left + x, (int)bounds.Top + i);
						if(this.Region.IsVisible(p))
						{
							if(left == Point.Empty)
								left = p;
						}
						else
						{
							if(left != Point.Empty)
							{
								right = p;
								break;
							}
						}
					}
					// draw top line
					pe.Graphics.DrawLine(
						new Pen(Color.FromArgb(colors[i], 
						ControlPaint.Dark(this.StartColor, 0.2f))),						
						left, right);
					// draw bottom line
					pe.Graphics.DrawLine(
						new Pen(Color.FromArgb(colors[i], Color.White)),						
						new Point(left.X + 3, this.Height - left.Y - 2), 
						new Point(right.X + 3, this.Height - right.Y - 2));
				}
			}
		}

		/// <summary>
		/// Tuning changed event
		/// </summary>
		public event EventHandler TuningChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.m_tuningChanged += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.m_tuningChanged -= value;
			}
		}

		/// <summary>
		/// Raises the tuning changed event
		/// </summary>
		/// <param name="args"></param>
		protected virtual void OnTuningChanged(EventArgs args)
		{
			// Subscribers are optional, so raising with none is a no-op.
			if (this.m_tuningChanged != null)
			{
				this.m_tuningChanged(this, args);
			}
		}

		private void Slider_Load(object sender, EventArgs e)
		{
			// Only controls already in Controls when the panel loads get the hint handlers.
			foreach (Control control in this.Controls)
			{
				control.MouseDown += new MouseEventHandler(this.Control_MouseDown);
				control.MouseEnter += new EventHandler(this.Control_MouseEnter);
				control.MouseLeave += new EventHandler(this.Control_MouseLeave);
			}
			// The localized background skin is not loaded in the designer.
			if (!this.DesignMode)
			{
				this.BackgroundImage = Localizer.Instance.GetImage(
					XmlNodes.SliderBackground, XmlAttributes.BackgroundSkin);
			}
		}

		private void Control_MouseDown(object sender, MouseEventArgs e)
		{
			// Hints work only when the hosting form implements IActionNotify.
			IActionNotify notify = this.FindForm() as IActionNotify;
			if (notify != null)
			{
				notify.HideHint();
			}
		}

		private void Control_MouseEnter(object sender, EventArgs e)
		{
			IActionNotify notify = this.FindForm() as IActionNotify;
			if (notify != null)
			{
				// The tooltip is inactive and serves only as a store of hint text; an empty or
				// blank text shows no hint.
				string hint = this.toolTip.GetToolTip(sender as Control);
				if (hint.Trim().Length != 0)
				{
					notify.ShowHint(hint);
				}
			}
		}

		private void Control_MouseLeave(object sender, EventArgs e)
		{
			IActionNotify notify = this.FindForm() as IActionNotify;
			if (notify != null)
			{
				notify.HideHint();
			}
		}
	}
}
