using System;
using System.Drawing;
using System.Windows.Forms;

namespace Bradanor.SA
{
	/// <summary>
	/// Modeless "please wait" box. Its callers block the UI thread right after Show, so Show
	/// returns once the box is painted. It lives in Bradanor.SA so that the Print pages find
	/// it too; the Panels code names Bradanor.SA.Panels.WaitDlg.
	/// </summary>
	public class WaitDlg : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label infoLabel;
		private bool m_painted;

		public WaitDlg()
		{
			this.infoLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			this.infoLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.infoLabel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.infoLabel.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.infoLabel.ForeColor = System.Drawing.Color.FromArgb(98, 139, 48);
			this.infoLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.infoLabel.Paint += new System.Windows.Forms.PaintEventHandler(this.infoLabel_Paint);
			this.BackColor = System.Drawing.Color.FromArgb(222, 229, 178);
			this.ClientSize = new System.Drawing.Size(240, 64);
			this.Controls.Add(this.infoLabel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "WaitDlg";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.ResumeLayout(false);
		}

		public string InfoText
		{
			set
			{
				infoLabel.Text = value;
				if (Visible)
					Refresh();
			}
		}

		protected override void OnLoad(EventArgs e)
		{
			// Centred over the owner, or over the screen without one.
			Rectangle area = Owner != null ? Owner.Bounds : Screen.PrimaryScreen.WorkingArea;
			Location = new Point(area.Left + (area.Width - Width) / 2, area.Top + (area.Height - Height) / 2);
			base.OnLoad(e);
		}

		/// <summary>
		/// Shows the box and handles its paint messages (for half a second at most), so that it is
		/// on the screen before the caller's work begins; under X11 it is mapped after Show.
		/// </summary>
		public new void Show()
		{
			base.Show();
			for (int i = 0; !m_painted && i < 50; i++)
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(10);
			}
			Application.DoEvents();
		}

		private void infoLabel_Paint(object sender, PaintEventArgs e)
		{
			m_painted = true;
		}
	}
}

namespace Bradanor.SA.Panels
{
	/// <summary>
	/// The name the Panels code uses for the wait box.
	/// </summary>
	public class WaitDlg : Bradanor.SA.WaitDlg
	{
	}
}
