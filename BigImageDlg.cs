using System.Drawing;

namespace Bradanor.SA
{
	/// <summary>
	/// Borderless preview of a snapshot, shown beside the snapshot strip while the mouse is over an
	/// item.
	/// </summary>
	public class BigImageDlg : System.Windows.Forms.Form
	{
		public BigImageDlg()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Gets or sets the previewed image, drawn at the top-left corner.
		/// </summary>
		public Image BigImage
		{
			get
			{
				return this.BackgroundImage;
			}
			set
			{
				this.BackgroundImage = value;
			}
		}

		/// <summary>
		/// The preview follows the mouse over the strip and must not take the focus from it.
		/// </summary>
		protected override bool ShowWithoutActivation
		{
			get
			{
				return true;
			}
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			// 
			// BigImageDlg
			// 
			this.BackColor = System.Drawing.Color.White;
			this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.ClientSize = new System.Drawing.Size(256, 256);
			this.ControlBox = false;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "BigImageDlg";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "BigImageDlg";
		}
		#endregion
	}
}
