using System;
using System.Drawing;
using System.Windows.Forms;

namespace Bradanor.SA.Gui
{
	/// <summary>
	/// Borderless window showing an enlarged snapshot next to the hovered snapshot item.
	/// </summary>
	public class BigImageDlg : Form
	{
		private PictureBox pictureBox;

		public BigImageDlg()
		{
			pictureBox = new PictureBox();
			pictureBox.Dock = DockStyle.Fill;
			pictureBox.SizeMode = PictureBoxSizeMode.CenterImage;
			Controls.Add(pictureBox);
			FormBorderStyle = FormBorderStyle.None;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.Manual;
		}

		// The main window keeps the focus while the preview follows the mouse.
		protected override bool ShowWithoutActivation
		{
			get { return true; }
		}

		public Image BigImage
		{
			get { return pictureBox.Image; }
			set { pictureBox.Image = value; }
		}
	}
}
