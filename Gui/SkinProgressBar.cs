using System;
using System.Drawing;
using System.Windows.Forms;

namespace Bradanor.SA.Gui
{
	/// <summary>
	/// A progress bar on a GradientPanel background: the part for Value (0..100 percent) is
	/// filled with ForeColor.
	/// </summary>
	public class SkinProgressBar : GradientPanel
	{
		private int m_nValue;

		public int Value
		{
			get { return m_nValue; }
			set
			{
				value = Math.Max(0, Math.Min(100, value));
				if (m_nValue != value)
				{
					m_nValue = value;
					Invalidate();
				}
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Rectangle rc = ClientRectangle;
			rc.Inflate(-4, -4);
			if (rc.Width <= 0 || rc.Height <= 0)
				return;
			using (Pen p = new Pen(ForeColor))
				e.Graphics.DrawRectangle(p, rc.X, rc.Y, rc.Width - 1, rc.Height - 1);
			rc.Inflate(-2, -2);
			rc.Width = rc.Width * m_nValue / 100;
			if (rc.Width > 0)
				using (Brush b = new SolidBrush(ForeColor))
					e.Graphics.FillRectangle(b, rc);
		}
	}
}
