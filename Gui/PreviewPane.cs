using System;
using System.Drawing;
using System.Windows.Forms;
using Bradanor.SA.IO;

namespace Bradanor.SA.Gui
{
	/// <summary>
	/// Preview part of the file dialogs (created from its type name): a picture box for the
	/// selected file's thumbnail and the "save with snapshots" check box of project saving.
	/// </summary>
	public class PreviewPane : UserControl
	{
		public PictureBox pictureBox;
		private CheckBox snapshotCheckBox;

		public PreviewPane()
		{
			pictureBox = new PictureBox();
			snapshotCheckBox = new CheckBox();
			SuspendLayout();
			pictureBox.Dock = DockStyle.Fill;
			pictureBox.SizeMode = PictureBoxSizeMode.CenterImage;
			snapshotCheckBox.Dock = DockStyle.Bottom;
			snapshotCheckBox.Checked = true;
			snapshotCheckBox.Visible = false;
			snapshotCheckBox.Text = "Save with snapshots";
			if (Localizer.Instance != null && Localizer.Instance.GetString(XmlNodes.SaveWithSnapshotsCheckbox).Length > 0)
				snapshotCheckBox.Text = Localizer.Instance.GetString(XmlNodes.SaveWithSnapshotsCheckbox);
			Controls.Add(pictureBox);
			Controls.Add(snapshotCheckBox);
			Size = new Size(200, 200);
			ResumeLayout(false);
		}

		public bool SaveWithSnapshots
		{
			get { return snapshotCheckBox.Checked; }
			set { snapshotCheckBox.Checked = value; }
		}

		public void ShowSnapshotCheckbox(bool show)
		{
			snapshotCheckBox.Visible = show;
		}
	}
}
