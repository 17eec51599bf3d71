/*
 * Builds a hue/saturation picker. On Load it paints a spectrum bitmap: hue rises left to right,
 * and each column fades from full saturation at the top to gray at the bottom. A mouse press or a
 * captured drag clamps the pointer to the control and turns its position into hue and saturation
 * on a 0 to 255 scale, then calls OnPickerChanged. SelectedColor converts between RGB and those
 * two stored values. Lightness is held fixed at 128.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace Bradanor.SA.Gui
{
	/// <summary>
	/// Summary description for HueSatSelector.
	/// </summary>
	public partial class HueSatSelector : System.Windows.Forms.UserControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		private System.Drawing.Color m_selColor;
		private int m_nHue;
		private int m_nSat;
		private System.Drawing.Point m_selPoint;
		/// <summary>
		/// The spectrum is sized to the control at Load time. It is released in Dispose.
		/// </summary>
		private System.Drawing.Bitmap m_colSpectrum;

		public HueSatSelector()
		{
			// This call is required by the Windows.Forms Form Designer.
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();

				// The spectrum bitmap is disposed here because the control created it.
				if (m_colSpectrum!=null)
				{
					m_colSpectrum.Dispose();
					m_colSpectrum = null;
				}

			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.Name = "HueSatSelector";
			this.Size = new System.Drawing.Size(176, 176);
			this.Load += new System.EventHandler(this.HueSatSelector_Load);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.HueSatSelector_MouseUp);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.HueSatSelector_Paint);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.HueSatSelector_MouseMove);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.HueSatSelector_MouseDown);

		}
		#endregion

		#region methods and routines

		public System.Drawing.Color SelectedColor
		{
			get
			{
				// The colour is rebuilt from hue and saturation on every read, at lightness 128. A
				// colour set with another lightness therefore reads back at 128.
				m_selColor = ColorHelper.HSLtoRGB((byte)m_nHue,(byte)m_nSat,128);
				return m_selColor;
			}
			set
			{
				if (m_selColor != value)
				{
					m_selColor = value;
					// The HSL result is packed into a Color: R holds the hue and G the saturation,
					// as the following comparison uses them.
					Color col = ColorHelper.RGBtoHSL(value);
					// OnPickerChanged is called only when hue or saturation actually moves. Two
					// RGB colours that differ only in lightness cause no change call.
					if ((m_nHue!=col.R) || (m_nSat != col.G))
					{
						m_nHue = col.R;
						m_nSat = col.G;
						OnPickerChanged(EventArgs.Empty);
					}
					
				}
			}
		}

		public int Hue
		{
			get { return m_nHue;}
			set 
			{ 
				if (m_nHue != value)
				{
					m_nHue = value;
					OnPickerChanged(EventArgs.Empty);
				}
			}
		}

		public int Saturation
		{
			get { return m_nSat;}
			set 
			{ 
				if (m_nSat != value)
				{
					m_nSat = value;
					OnPickerChanged(EventArgs.Empty);
				}
			}
		}
		private void HueSatSelector_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			int nX = e.X;
			int nY = e.Y;
			if (e.X<0)
				nX = 0;
			if (e.Y<0)
				nY = 0;
			if (e.X >= Width)
				nX = Width - 1;
			if (e.Y >= Height)
				nY = Height - 1;
			
			Capture = true;
			// With Width 176, x = 88 gives 255 * 88 / 176 = 127.5. Convert.ToInt32 rounds that to
			// the even 128. The clamped maximum x = 175 gives 254.
			m_nHue = Convert.ToInt32(255f * nX / Width);
			// Saturation is inverted so the top row is 255. With Height 176, the bottom row y =
			// 175 gives 255 - 253.55 = 1.45, which rounds to 1.
			m_nSat = Convert.ToInt32(255f - 255f * nY / Height);
			OnPickerChanged(EventArgs.Empty);
		}

		private void HueSatSelector_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			Capture = false;
		}

		private void HueSatSelector_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (Capture)
			{
				int nX = e.X;
				int nY = e.Y;
				if (e.X<0)
					nX = 0;
				if (e.Y<0)
					nY = 0;
				if (e.X >= Width)
					nX = Width - 1;
				if (e.Y >= Height)
					nY = Height - 1;
			
				m_nHue = Convert.ToInt32(255f * nX / Width);
				m_nSat = Convert.ToInt32(255f - 255f * nY / Height);
				OnPickerChanged(EventArgs.Empty);
			}
		}

		private void HueSatSelector_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			if (m_colSpectrum != null)
				e.Graphics.DrawImage(m_colSpectrum,0,0);
			// The marker is a 6 by 6 circle centred on m_selPoint, drawn over the spectrum.
			e.Graphics.DrawEllipse(Pens.White, new Rectangle(m_selPoint.X - 3,m_selPoint.Y - 3,6,6));
		}

		private void HueSatSelector_Load(object sender, System.EventArgs e)
		{
			m_colSpectrum = new Bitmap(Width,Height);
			Graphics gr = Graphics.FromImage(m_colSpectrum);
			// Each column is fW wide and the hue grows by fW per column, so column i gets hue i *
			// 255 / Width. This matches the mapping in the mouse handlers.
			float fW = 255f / Width;
			float fHue = 0f;
			for (int i=0 ; i< Width; i++)
			{
				Color col = ColorHelper.HSLtoRGB((byte)fHue,255,128);
				RectangleF dstRect = new RectangleF(i ,0 ,fW, Height);
				using (LinearGradientBrush bShaded = new LinearGradientBrush(dstRect, col,Color.Gray,LinearGradientMode.Vertical))
				{
					gr.FillRectangle(bShaded,dstRect);
				}

				fHue += fW;
			}
			gr.Dispose();
		}

		#endregion
		public event System.EventHandler PickerChanged;
	}
}
