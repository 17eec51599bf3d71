using Bradanor.SA.IO;

namespace Bradanor.SA
{
	/// <summary>
	/// Start-up splash shown while the main window builds its panels. Each description set on the
	/// localizer meanwhile is shown on it as the current loading step.
	/// </summary>
	public class ScreenDlg : Bradanor.SA.MarshalDialogs.ExCommonDialog, ILocalizable
	{
		private System.Windows.Forms.Label titleLabel;
		private System.Windows.Forms.Label descriptionLabel;

		public ScreenDlg()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Sets the loading step shown under the title.
		/// </summary>
		public string Description
		{
			set
			{
				descriptionLabel.Text = value;
				// The panels are built on the UI thread, so the line is painted at once.
				descriptionLabel.Refresh();
			}
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.titleLabel = new System.Windows.Forms.Label();
			this.descriptionLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// titleLabel
			// 
			this.titleLabel.BackColor = System.Drawing.Color.Transparent;
			this.titleLabel.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.titleLabel.ForeColor = System.Drawing.Color.DarkGreen;
			this.titleLabel.Location = new System.Drawing.Point(8, 16);
			this.titleLabel.Name = "titleLabel";
			this.titleLabel.Size = new System.Drawing.Size(384, 56);
			this.titleLabel.TabIndex = 0;
			this.titleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// descriptionLabel
			// 
			this.descriptionLabel.BackColor = System.Drawing.Color.Transparent;
			this.descriptionLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.descriptionLabel.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(98)), ((System.Byte)(139)), ((System.Byte)(48)));
			this.descriptionLabel.Location = new System.Drawing.Point(8, 88);
			this.descriptionLabel.Name = "descriptionLabel";
			this.descriptionLabel.Size = new System.Drawing.Size(384, 24);
			this.descriptionLabel.TabIndex = 1;
			this.descriptionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// ScreenDlg
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(229)), ((System.Byte)(178)));
			this.ClientSize = new System.Drawing.Size(400, 128);
			this.Controls.Add(this.descriptionLabel);
			this.Controls.Add(this.titleLabel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ScreenDlg";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "ScreenDlg";
			this.ResumeLayout(false);
		}
		#endregion

		#region ILocalizable Members

		public void Localize(Localizer localizer)
		{
			if (localizer == null)
				return;

			titleLabel.Text = localizer.GetString(XmlNodes.CONTMT_ApplicationTitle);
			this.Text = titleLabel.Text;
		}

		#endregion
	}
}
