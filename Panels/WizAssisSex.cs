/*
 * Assistant page where the user picks male or female: two pictures above two radio buttons, with
 * female checked at design time. IsMale reads the male button directly, so later pages see the
 * current choice without anything stored on Next. Localize swaps in localized pictures, captions,
 * font and colour, and the page tiles its grandparent's background.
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
	/// Assistant page that asks whether the model is a man or a woman. The style, hair and face
	/// pages filter their styles by IsMale.
	/// </summary>
	public class WizAssisSex : System.Windows.Forms.UserControl, ILocalizable, IWizardPage
	{
		private System.Windows.Forms.PictureBox malePicture;
		private System.Windows.Forms.PictureBox femalePicture;
		private SkinRadioButton maleBtn;
		private SkinRadioButton femaleBtn;
		private SkinLabel footerLabel;

		public WizAssisSex()
		{
			InitializeComponent();
			// Avoids flicker by drawing background and controls in one buffered pass.
			this.SetStyle(ControlStyles.DoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
			this.UpdateStyles();
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.malePicture = new System.Windows.Forms.PictureBox();
			this.femalePicture = new System.Windows.Forms.PictureBox();
			this.maleBtn = new Bradanor.SA.Gui.SkinRadioButton();
			this.femaleBtn = new Bradanor.SA.Gui.SkinRadioButton();
			this.footerLabel = new Bradanor.SA.Gui.SkinLabel();
			((System.ComponentModel.ISupportInitialize)(this.maleBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.femaleBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.footerLabel)).BeginInit();
			this.SuspendLayout();
			// 
			// malePicture
			// 
			this.malePicture.BackColor = System.Drawing.Color.Transparent;
			this.malePicture.Location = new System.Drawing.Point(8, 16);
			this.malePicture.Name = "malePicture";
			this.malePicture.Size = new System.Drawing.Size(92, 160);
			this.malePicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.malePicture.TabIndex = 0;
			this.malePicture.TabStop = false;
			// 
			// femalePicture
			// 
			this.femalePicture.BackColor = System.Drawing.Color.Transparent;
			this.femalePicture.Location = new System.Drawing.Point(108, 16);
			this.femalePicture.Name = "femalePicture";
			this.femalePicture.Size = new System.Drawing.Size(92, 160);
			this.femalePicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.femalePicture.TabIndex = 1;
			this.femalePicture.TabStop = false;
			// 
			// maleBtn
			// 
			this.maleBtn.BackColor = System.Drawing.Color.Transparent;
			this.maleBtn.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.maleBtn.Location = new System.Drawing.Point(8, 184);
			this.maleBtn.Name = "maleBtn";
			this.maleBtn.Size = new System.Drawing.Size(92, 24);
			this.maleBtn.TabIndex = 2;
			this.maleBtn.Text = "Male";
			// 
			// femaleBtn
			// 
			this.femaleBtn.BackColor = System.Drawing.Color.Transparent;
			this.femaleBtn.Checked = true;
			this.femaleBtn.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.femaleBtn.Location = new System.Drawing.Point(108, 184);
			this.femaleBtn.Name = "femaleBtn";
			this.femaleBtn.Size = new System.Drawing.Size(92, 24);
			this.femaleBtn.TabIndex = 3;
			this.femaleBtn.TabStop = true;
			this.femaleBtn.Text = "Female";
			// 
			// footerLabel
			// 
			this.footerLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.footerLabel.BackColor = System.Drawing.Color.Transparent;
			this.footerLabel.Location = new System.Drawing.Point(8, 224);
			this.footerLabel.Name = "footerLabel";
			this.footerLabel.Size = new System.Drawing.Size(192, 96);
			this.footerLabel.TabIndex = 4;
			this.footerLabel.Text = "For continue press \'Next\' button";
			this.footerLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// WizAssisSex
			// 
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(229)), ((System.Byte)(178)));
			this.Controls.Add(this.footerLabel);
			this.Controls.Add(this.femaleBtn);
			this.Controls.Add(this.maleBtn);
			this.Controls.Add(this.femalePicture);
			this.Controls.Add(this.malePicture);
			this.Name = "WizAssisSex";
			this.Size = new System.Drawing.Size(208, 488);
			((System.ComponentModel.ISupportInitialize)(this.maleBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.femaleBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.footerLabel)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// True when the male model is chosen; the female one is the default.
		/// </summary>
		internal bool IsMale
		{
			// Reads the button live; if the user never changes it, this is false, since female
			// starts checked.
			get { return maleBtn.Checked; }
		}

		#region ILocalizable Members

		public void Localize(Localizer localizer)
		{
			if (localizer == null)
				return;
			// Throws unless the page is already hosted two containers deep, as Parent and its
			// Parent are both read.
			BackgroundImage = Parent.Parent.BackgroundImage;
			malePicture.Image = localizer.GetImage(XmlNodes.MaleImage);
			femalePicture.Image = localizer.GetImage(XmlNodes.FemaleImage);
			maleBtn.Text = localizer.GetString(XmlNodes.AssisSexPageMale);
			femaleBtn.Text = localizer.GetString(XmlNodes.AssisSexPageFemale);
			footerLabel.Text = localizer.GetString(XmlNodes.AssisSexPageFooter);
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
			// Mirrored tiling hides seams; the brush covers DisplayRectangle and is disposed after
			// each paint.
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
