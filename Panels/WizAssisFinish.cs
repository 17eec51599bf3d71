/*
 * Final assistant page: a picture and a closing message. Localize replaces both with localized
 * ones, and the page's background is tiled from its grandparent. Its wizard handlers all return 0
 * and keep no state.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using Bradanor.SA.Core;
using Bradanor.SA.IO;
using Bradanor.SA.Gui;

namespace Bradanor.SA.Panels
{
	/// <summary>
	/// Last page of the assistant; the sheet shows Finish instead of Cancel on it.
	/// </summary>
	public class WizAssisFinish : System.Windows.Forms.UserControl, ILocalizable, IWizardPage
	{
		private System.Windows.Forms.PictureBox symbolPicture;
		private SkinLabel headerLabel;

		public WizAssisFinish()
		{
			InitializeComponent();
			// Double buffering, with all painting done in WM_PAINT, keeps the tiled background
			// from flickering when the page repaints.
			this.SetStyle(ControlStyles.DoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
			this.UpdateStyles();
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.symbolPicture = new System.Windows.Forms.PictureBox();
			this.headerLabel = new Bradanor.SA.Gui.SkinLabel();
			((System.ComponentModel.ISupportInitialize)(this.headerLabel)).BeginInit();
			this.SuspendLayout();
			// 
			// symbolPicture
			// 
			this.symbolPicture.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.symbolPicture.BackColor = System.Drawing.Color.Transparent;
			this.symbolPicture.Location = new System.Drawing.Point(0, 16);
			this.symbolPicture.Name = "symbolPicture";
			this.symbolPicture.Size = new System.Drawing.Size(208, 160);
			this.symbolPicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.symbolPicture.TabIndex = 0;
			this.symbolPicture.TabStop = false;
			// 
			// headerLabel
			// 
			this.headerLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.headerLabel.BackColor = System.Drawing.Color.Transparent;
			this.headerLabel.Location = new System.Drawing.Point(8, 184);
			this.headerLabel.Name = "headerLabel";
			this.headerLabel.Size = new System.Drawing.Size(192, 120);
			this.headerLabel.TabIndex = 1;
			this.headerLabel.Text = "Press \'Finish\' to close the assistant.";
			this.headerLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// WizAssisFinish
			// 
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(229)), ((System.Byte)(178)));
			this.Controls.Add(this.headerLabel);
			this.Controls.Add(this.symbolPicture);
			this.Name = "WizAssisFinish";
			this.Size = new System.Drawing.Size(208, 488);
			((System.ComponentModel.ISupportInitialize)(this.headerLabel)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		#region ILocalizable Members

		public void Localize(Localizer localizer)
		{
			if (localizer == null)
				return;
			// Needs both Parent and its Parent set, or this throws, so the page must be hosted
			// before Localize is called.
			BackgroundImage = Parent.Parent.BackgroundImage;
			symbolPicture.Image = localizer.GetImage(XmlNodes.AssisFinishSymbol);
			headerLabel.Text = localizer.GetString(XmlNodes.AssisFinishHeader);
			Font = localizer.GetFont(XmlNodes.WizAssistPanel);
			ForeColor = localizer.GetColor(XmlNodes.WizAssistPanel, XmlAttributes.Forecolor);
		}

		#endregion

		protected override void OnPaintBackground(PaintEventArgs pe)
		{
			if (BackgroundImage == null)
			{
				base.OnPaintBackground(pe);
				return;
			}
			// TileFlipXY mirrors alternate tiles so their edges meet without seams; the brush is
			// disposed after each paint.
			using (TextureBrush br = new TextureBrush(BackgroundImage, WrapMode.TileFlipXY))
			{
				pe.Graphics.FillRectangle(br, DisplayRectangle);
			}
		}

		#region IWizardPage Members

		public int OnWizardNext(IWizardSheet wizSheet)
		{
			return 0;
		}

		public int OnWizardBack(IWizardSheet wizSheet)
		{
			return 0;
		}

		public int OnWizardFinish(IWizardSheet wizSheet)
		{
			return 0;
		}

		public void OnPageSetActive(IWizardSheet wizSheet)
		{
		}

		#endregion
	}
}
