/*
 * Opening assistant page: header, picture and info text stacked top to bottom, each anchored left
 * and right so it stretches with the page width. Localize replaces the design-time texts and
 * picture with localized ones and takes font and colour from the WizAssistPanel entry; its wizard
 * handlers return 0 with no checks.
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
	/// Welcome page of the assistant: a header, a picture and what the assistant will do.
	/// </summary>
	public class WizAssisStart : System.Windows.Forms.UserControl, ILocalizable, IWizardPage
	{
		private SkinLabel headerLabel;
		private System.Windows.Forms.PictureBox pictureBox;
		private SkinLabel infoLabel;

		public WizAssisStart()
		{
			InitializeComponent();
			this.SetStyle(ControlStyles.DoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
			this.UpdateStyles();
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.headerLabel = new Bradanor.SA.Gui.SkinLabel();
			this.pictureBox = new System.Windows.Forms.PictureBox();
			this.infoLabel = new Bradanor.SA.Gui.SkinLabel();
			((System.ComponentModel.ISupportInitialize)(this.headerLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.infoLabel)).BeginInit();
			this.SuspendLayout();
			// 
			// headerLabel
			// 
			this.headerLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.headerLabel.BackColor = System.Drawing.Color.Transparent;
			this.headerLabel.Location = new System.Drawing.Point(0, 8);
			this.headerLabel.Name = "headerLabel";
			this.headerLabel.Size = new System.Drawing.Size(208, 56);
			this.headerLabel.TabIndex = 0;
			this.headerLabel.Text = "Welcome to the assistant.";
			this.headerLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// pictureBox
			// 
			this.pictureBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.pictureBox.BackColor = System.Drawing.Color.Transparent;
			this.pictureBox.Location = new System.Drawing.Point(0, 64);
			this.pictureBox.Name = "pictureBox";
			this.pictureBox.Size = new System.Drawing.Size(208, 200);
			this.pictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.pictureBox.TabIndex = 1;
			this.pictureBox.TabStop = false;
			// 
			// infoLabel
			// 
			this.infoLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.infoLabel.BackColor = System.Drawing.Color.Transparent;
			this.infoLabel.Location = new System.Drawing.Point(8, 272);
			this.infoLabel.Name = "infoLabel";
			this.infoLabel.Size = new System.Drawing.Size(192, 200);
			this.infoLabel.TabIndex = 2;
			this.infoLabel.Text = "For continue press \'Next\' button";
			this.infoLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// WizAssisStart
			// 
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(229)), ((System.Byte)(178)));
			this.Controls.Add(this.infoLabel);
			this.Controls.Add(this.pictureBox);
			this.Controls.Add(this.headerLabel);
			this.Name = "WizAssisStart";
			this.Size = new System.Drawing.Size(208, 488);
			((System.ComponentModel.ISupportInitialize)(this.headerLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.infoLabel)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		#region ILocalizable Members

		public void Localize(Localizer localizer)
		{
			// A null localizer leaves the design-time English texts and the plain back colour in
			// place.
			if (localizer == null)
				return;
			// Tiles the assistant panel's background, two levels up (AnimationPanel, AssistantPanel).
			BackgroundImage = Parent.Parent.BackgroundImage;
			pictureBox.Image = localizer.GetImage(XmlNodes.AssisWizardStartImage);
			headerLabel.Text = localizer.GetString(XmlNodes.AssisStartPageHeader);
			infoLabel.Text = localizer.GetString(XmlNodes.AssisStartPageInfo);
			Font = localizer.GetFont(XmlNodes.WizAssistPanel);
			ForeColor = localizer.GetColor(XmlNodes.WizAssistPanel, XmlAttributes.Forecolor);
		}

		#endregion

		protected override void OnPaintBackground(PaintEventArgs pe)
		{
			// Until Localize sets a background image, the base fill with BackColor is kept.
			if (BackgroundImage == null)
			{
				base.OnPaintBackground(pe);
				return;
			}
			// Mirrored tiling hides seams between copies; the brush is freed after each paint.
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
