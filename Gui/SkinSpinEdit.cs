using System;
using System.Drawing;
using System.Windows.Forms;

namespace Bradanor.SA.Gui
{
	/// <summary>
	/// A numeric spin edit: the value is drawn on the left, the up and down buttons on the right
	/// step it by Step within MinValue..MaxValue.
	/// </summary>
	public class SkinSpinEdit : UserControl
	{
		public SkinButton upBtn;
		public SkinButton downBtn;

		private int m_nMinValue = 0;
		private int m_nMaxValue = 100;
		private int m_nValue = 0;
		private int m_nStep = 1;
		private Color m_labelForeColor = Color.Empty;

		public delegate void ValueChangedHandler(object sender, EventArgs e);

		public event ValueChangedHandler ValueChanged;

		public SkinSpinEdit()
		{
			SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.DoubleBuffer |
				ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
			upBtn = new SkinButton();
			downBtn = new SkinButton();
			upBtn.Text = "+";
			downBtn.Text = "-";
			upBtn.Cursor = downBtn.Cursor = Cursors.Hand;
			upBtn.BackColor = downBtn.BackColor = Color.Transparent;
			upBtn.Click += new EventHandler(upBtn_Click);
			downBtn.Click += new EventHandler(downBtn_Click);
			Controls.Add(upBtn);
			Controls.Add(downBtn);
			LayoutButtons();
		}

		#region Properties

		public int MinValue
		{
			get { return m_nMinValue; }
			set { m_nMinValue = value; Value = m_nValue; }
		}

		public int MaxValue
		{
			get { return m_nMaxValue; }
			set { m_nMaxValue = value; Value = m_nValue; }
		}

		/// <summary>
		/// The value, kept within MinValue..MaxValue. A change raises ValueChanged.
		/// </summary>
		public int Value
		{
			get { return m_nValue; }
			set
			{
				if (value > m_nMaxValue)
					value = m_nMaxValue;
				if (value < m_nMinValue)
					value = m_nMinValue;
				if (m_nValue != value)
				{
					m_nValue = value;
					Invalidate();
					if (ValueChanged != null)
						ValueChanged(this, EventArgs.Empty);
				}
			}
		}

		public int Step
		{
			get { return m_nStep; }
			set { m_nStep = value; }
		}

		public Image UpSkin
		{
			get { return upBtn.NormalSkin; }
			set { upBtn.NormalSkin = value; }
		}

		public Image DownSkin
		{
			get { return downBtn.NormalSkin; }
			set { downBtn.NormalSkin = value; }
		}

		/// <summary>
		/// Colour of the value text (ForeColor when not set).
		/// </summary>
		public Color LabelForeColor
		{
			get { return m_labelForeColor.IsEmpty ? ForeColor : m_labelForeColor; }
			set { m_labelForeColor = value; Invalidate(); }
		}

		#endregion

		private void LayoutButtons()
		{
			int w = Math.Max(12, Height / 2 + 2);
			int h = Height / 2;
			upBtn.Bounds = new Rectangle(Width - w, 0, w, h);
			downBtn.Bounds = new Rectangle(Width - w, h, w, Height - h);
		}

		/// <summary>
		/// Layout runs after a resize and after automatic scaling has moved the buttons, so they
		/// always sit at the right edge of the current size.
		/// </summary>
		protected override void OnLayout(LayoutEventArgs e)
		{
			LayoutButtons();
			base.OnLayout(e);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Rectangle rc = new Rectangle(0, 0, upBtn.Left - 2, Height);
			using (StringFormat f = new StringFormat())
			using (Brush b = new SolidBrush(Enabled ? LabelForeColor : SystemColors.GrayText))
			{
				f.Alignment = StringAlignment.Far;
				f.LineAlignment = StringAlignment.Center;
				e.Graphics.DrawString(m_nValue.ToString(), Font, b, rc, f);
			}
			if (!Enabled)
				return;
			using (Pen p = new Pen(Color.FromArgb(100, LabelForeColor)))
				e.Graphics.DrawRectangle(p, 0, 0, Width - 1, Height - 1);
		}

		protected override void OnEnabledChanged(EventArgs e)
		{
			Invalidate();
			base.OnEnabledChanged(e);
		}

		private void upBtn_Click(object sender, EventArgs e)
		{
			Value = m_nValue + m_nStep;
		}

		private void downBtn_Click(object sender, EventArgs e)
		{
			Value = m_nValue - m_nStep;
		}
	}
}
