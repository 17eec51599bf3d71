/*
 * Provides a vertical lightness slider. The left-docked lum panel shows the lightness range of
 * SelectedColor, from 255 at the top to 0 at the bottom. The selBtn button is dragged along the
 * right edge. Mouse handlers on the panel, the control and the button move selBtn and store its
 * top in m_fTopPos. The button's Move handler turns that position into m_nLum and raises
 * LumChanged. Setting Lum works the other way: it positions the button from the value.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using Bradanor.SA.IO;
using Bradanor.SA.Core;

namespace Bradanor.SA.Gui
{
	/// <summary>
	/// Summary description for LumSelector.
	/// </summary>
	public class LumSelector : System.Windows.Forms.UserControl, ILocalizable
	{
		private SkinButton selBtn;
		private System.Windows.Forms.Panel lum;
		/// <summary>
		/// This is the latest button top in control coordinates. selBtn_Move reads it, so it must
		/// be set before the button is moved.
		/// </summary>
		public float m_fTopPos = 0.0f;
		#region variables
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private int m_nLum;
		private System.Drawing.Color m_selColor;
		#endregion
		

		public LumSelector()
		{
			// This call is required by the Windows.Forms Form Designer.
			InitializeComponent();

			// The field starts at the designer position so the first Move computes from a real
			// top.
			m_fTopPos = selBtn.Top;
			
			SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.DoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
			UpdateStyles();
			
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(LumSelector));
			this.selBtn = new Bradanor.SA.Gui.SkinButton();
			this.lum = new System.Windows.Forms.Panel();
			this.SuspendLayout();
			// 
			// selBtn
			// 
			this.selBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.selBtn.Location = new System.Drawing.Point(20, 166);
			this.selBtn.LockResize = false;
			this.selBtn.Name = "selBtn";
			this.selBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("selBtn.NormalSkin")));
			this.selBtn.ShowShadow = false;
			this.selBtn.Size = new System.Drawing.Size(9, 17);
			this.selBtn.TabIndex = 0;
			this.selBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)));
			this.selBtn.Move += new System.EventHandler(this.selBtn_Move);
			this.selBtn.MouseUp += new System.Windows.Forms.MouseEventHandler(this.selBtn_MouseUp);
			this.selBtn.MouseMove += new System.Windows.Forms.MouseEventHandler(this.selBtn_MouseMove);
			this.selBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.selBtn_MouseDown);
			// 
			// lum
			// 
			this.lum.Dock = System.Windows.Forms.DockStyle.Left;
			this.lum.Location = new System.Drawing.Point(0, 0);
			this.lum.Name = "lum";
			this.lum.Size = new System.Drawing.Size(20, 176);
			this.lum.TabIndex = 1;
			this.lum.MouseUp += new System.Windows.Forms.MouseEventHandler(this.LumMouseUp);
			this.lum.MouseMove += new System.Windows.Forms.MouseEventHandler(this.LumMouseMove);
			this.lum.MouseDown += new System.Windows.Forms.MouseEventHandler(this.LumMouseDown);
			// 
			// LumSelector
			// 
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(229)), ((System.Byte)(178)));
			this.Controls.Add(this.lum);
			this.Controls.Add(this.selBtn);
			this.Name = "LumSelector";
			this.Size = new System.Drawing.Size(30, 176);
			this.Load += new System.EventHandler(this.LumSelector_Load);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.LumMouseUp);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.LumMouseMove);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.LumMouseDown);
			this.ResumeLayout(false);

		}
		#endregion

		#region methods and routines

		public int Lum
		{
			get{return m_nLum;}
			set 
			{
				if (m_nLum != value)
				{
                    // Negative values are raised to 0. Values above 255 are not clamped.
                    if (value < 0)
                        value = 0;
					m_nLum = value;
					// The button centre is placed at (255 - Lum) * Height / 255. With Height 176
					// and button height 17, Lum 0 gives top 167.5, which rounds to 168.
					m_fTopPos = (255 - Lum) * this.Height / 255f - selBtn.Height / 2f;
					// Setting Top fires selBtn_Move. That handler recomputes m_nLum from m_fTopPos
					// (167.5 + 8.5 maps back to 255, so Lum 0) and raises LumChanged as well.
					selBtn.Top = Convert.ToInt32(m_fTopPos);
					OnLumChanged(EventArgs.Empty);
				}
			}
		}
		public System.Drawing.Color SelectedColor
		{
			get
			{
				return m_selColor;
			}
			set
			{
				if (m_selColor != value)
				{
					m_selColor = value;

					// A bitmap the size of the panel is filled with 256 horizontal lines. The hue
					// and saturation of the new colour are kept, and the lightness steps from 255
					// down to 0.
					Bitmap colFullLum = new Bitmap(lum.Width,lum.Height);
					Graphics gr = Graphics.FromImage(colFullLum);
					float fPos = 0f;
					// Each line is Height / 255 pixels below the previous one, so the gradient
					// spans the full control height.
					float fUnit = Height / 255f;
					Color col = ColorHelper.RGBtoHSL(value);
					for (int i=255 ; i>=0; i--)
					{
						Color colL = ColorHelper.HSLtoRGB(col.R ,col.G ,(byte)i);
						gr.DrawLine(new Pen(colL),0f,fPos,lum.Width,fPos);
						fPos += fUnit;
					}
					lum.BackgroundImage = colFullLum;

					lum.Invalidate();
				}
			}
		}
		#endregion

		#region events

		public event System.EventHandler LumChanged;

		protected virtual void OnLumChanged(System.EventArgs e)
		{
			if(LumChanged!=null)
				LumChanged(this,e);
		}

		private void LumMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			Capture = true;
			// The bounds use integer half height (17 / 2 = 8). A press above y = -8 or below
			// Height - 8 leaves the button where it is.
			if (e.Y < -selBtn.Height / 2)
                return ;
            if (e.Y > Height - selBtn.Height / 2)
                return ;

            m_fTopPos = e.Y;
			// The button's top, not its centre, follows the cursor. selBtn_Move adds half the
			// height back when deriving the value.
			selBtn.Location = new System.Drawing.Point(selBtn.Left, e.Y);
		}

		private void LumMouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			Capture = false;
		}

		private void LumMouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (Capture)
			{
				if (e.Y < -selBtn.Height / 2)
					return ;
				if (e.Y > Height - selBtn.Height / 2)
					return ;
				m_fTopPos = e.Y;
				selBtn.Location = new System.Drawing.Point(selBtn.Left, e.Y);
			}
		}

		private void selBtn_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			Capture = true;
		}

		private void selBtn_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			Capture = false;
		}

		private void selBtn_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (Capture)
			{
				// The event coordinates are relative to the button, so the cursor position is
				// converted to this control's client area instead.
				Point pt = PointToClient(Cursor.Position);
				if (pt.Y < -selBtn.Height / 2)
					return ;
				if (pt.Y > Height - selBtn.Height / 2)
					return ;
				m_fTopPos = pt.Y;
				selBtn.Location = new System.Drawing.Point(selBtn.Left, pt.Y);
			}
		}

		private void selBtn_Move(object sender, System.EventArgs e)
		{
			// With Height 176, a top of 88 gives 255 / 176 * 96.5 = 139.8, which rounds to 140, so
			// lightness is 115. A top of 168 gives 256, which would make lightness -1.
			int nY = Convert.ToInt32(255f / Height * (m_fTopPos + (selBtn.Height / 2f)));
			m_nLum = 255 - nY;
			// The negative result from a top near the lower bound is clamped to 0 here.
			if (m_nLum < 0)
				m_nLum = 0;
			OnLumChanged(e);
		}
		#endregion

		private void LumSelector_Load(object sender, System.EventArgs e)
		{

		}

		#region ILocalizable Members

		public void Localize(Localizer localizer)
		{
			try
			{
				// Without a localizer the current skins stay unchanged.
				if (localizer == null)
					return ;

				selBtn.NormalSkin = localizer.GetImage(XmlNodes.LumSelector);
				selBtn.ActiveSkin = localizer.GetImage(XmlNodes.LumSelector, XmlAttributes.ActiveSkin);
				selBtn.PressedSkin = localizer.GetImage(XmlNodes.LumSelector, XmlAttributes.PressedSkin);
			}
			catch (Exception ex)
			{
				// Failures while loading skins are shown to the user as a warning and are not
				// passed to the caller.
				MessageShower.ShowWarningOK(ex.Message);
			}
		}

		#endregion
	}
}
