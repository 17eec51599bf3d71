/*
 * Runs the opening page of a print wizard, with a header label, an image, a footer label and a
 * body text drawn between the header and the picture. Localize loads the image, texts, font and
 * colour from a Localizer. It copies the background from the control three parents up, so the page
 * must already be hosted that deep. The overridden Text invalidates, so OnPaint redraws the body
 * text, and OnPaintBackground tiles the background image. The wizard callbacks do nothing and
 * return 0.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Imaging;
using Bradanor.SA.IO;
using Bradanor.SA.Gui;
using Bradanor.SA.Core;

namespace Bradanor.SA.Print
{
	public class WizPrintStartPage : System.Windows.Forms.UserControl, IWizardPage
	{
		#region Components
		public System.Windows.Forms.PictureBox pictureBox;
		private SkinLabel footerLabel;
		private SkinLabel headerLabel;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		#endregion
		public WizPrintStartPage()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// These styles make the control paint itself in OnPaint and OnPaintBackground through
			// an off-screen buffer; UpdateStyles applies them at once.
			SetStyle(ControlStyles.DoubleBuffer, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.UserPaint, true);
			UpdateStyles();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.pictureBox = new System.Windows.Forms.PictureBox();
			this.footerLabel = new Bradanor.SA.Gui.SkinLabel();
			this.headerLabel = new Bradanor.SA.Gui.SkinLabel();
			((System.ComponentModel.ISupportInitialize)(this.footerLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.headerLabel)).BeginInit();
			this.SuspendLayout();
			// 
			// pictureBox
			// 
			this.pictureBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.pictureBox.BackColor = System.Drawing.Color.Transparent;
			this.pictureBox.Location = new System.Drawing.Point(0, 256);
			this.pictureBox.Name = "pictureBox";
			this.pictureBox.Size = new System.Drawing.Size(224, 176);
			this.pictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.pictureBox.TabIndex = 0;
			this.pictureBox.TabStop = false;
			// 
			// footerLabel
			// 
			this.footerLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.footerLabel.BackColor = System.Drawing.Color.Transparent;
			this.footerLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.footerLabel.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(98)), ((System.Byte)(139)), ((System.Byte)(48)));
			this.footerLabel.Location = new System.Drawing.Point(0, 464);
			this.footerLabel.Name = "footerLabel";
			this.footerLabel.Size = new System.Drawing.Size(224, 69);
			this.footerLabel.TabIndex = 6;
			this.footerLabel.Text = "For continue press \'Next\' button";
			this.footerLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// headerLabel
			// 
			this.headerLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.headerLabel.BackColor = System.Drawing.Color.Transparent;
			this.headerLabel.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.headerLabel.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(98)), ((System.Byte)(139)), ((System.Byte)(48)));
			this.headerLabel.Location = new System.Drawing.Point(0, 0);
			this.headerLabel.Name = "headerLabel";
			this.headerLabel.Size = new System.Drawing.Size(224, 69);
			this.headerLabel.TabIndex = 4;
			this.headerLabel.Text = "Welcome to print wizard.";
			this.headerLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// WizPrintStartPage
			// 
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(229)), ((System.Byte)(178)));
			this.Controls.Add(this.headerLabel);
			this.Controls.Add(this.footerLabel);
			this.Controls.Add(this.pictureBox);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(98)), ((System.Byte)(139)), ((System.Byte)(48)));
			this.Name = "WizPrintStartPage";
			this.Size = new System.Drawing.Size(224, 544);
			((System.ComponentModel.ISupportInitialize)(this.footerLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.headerLabel)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion 
		#region ILocalizable Members

		/// <param name="localizer">selected localizer object</param>
		public void Localize(Localizer localizer)
		{
			try
			{
				// With no localizer, the designer texts and colours stay as they are.
				if(localizer == null) return;
				pictureBox.Image = localizer.GetImage(XmlNodes.PrintWizardStartPageImage,
					XmlAttributes.SelectActive);
				headerLabel.Text = localizer.GetString(XmlNodes.PrintWizardStartPageHeader);
				// This goes through the Text override below, which invalidates the page so the
				// body text is repainted.
				Text=localizer.GetString(XmlNodes.PrintWizardStartPageText);
				footerLabel.Text = localizer.GetString(XmlNodes.PrintWizardStartPageFooter);
				// Parent.Parent.Parent must exist here, so the page has to be placed in its host
				// before Localize is called.
				BackgroundImage = this.Parent.Parent.Parent.BackgroundImage;				
				Font = localizer.GetFont(XmlNodes.SkinCommonText);
				ForeColor = localizer.GetColor(XmlNodes.SkinCommonText,
					XmlAttributes.FontColor);
			}
			catch(System.Exception exc)
			{
				throw exc;
			}			
		}
		#endregion

		#region IWizardPage Members

		/// <summary>
		/// Method is invoked when 'Next' button is pressed
		/// </summary>
		/// <param name="wizSheet">Hosting wizard sheet</param>
		/// <returns>enum value</returns>
		public int OnWizardNext(Bradanor.SA.Core.IWizardSheet wizSheet)
		{
			// Returning 0 lets every navigation go ahead unchanged; this page keeps no state to
			// check.
			return 0;
		}

		/// <summary>
		/// Method is invoked when 'Back' button is pressed
		/// </summary>
		/// <param name="wizSheet">Hosting wizard sheet</param>
		/// <returns>enum value</returns>
		public int OnWizardBack(Bradanor.SA.Core.IWizardSheet wizSheet)
		{
			return 0;
		}

		/// <summary>
		/// Method is invoked when page has been selected
		/// </summary>
		/// <param name="wizSheet">Hosting wizard sheet</param>
		public void OnPageSetActive(Bradanor.SA.Core.IWizardSheet wizSheet)
		{
			
		}

		/// <summary>
		/// Method is invoked when 'Finish' button is pressed
		/// </summary>
		/// <param name="wizSheet">Hosting wizard sheet</param>
		/// <returns>enum value</returns>
		public int OnWizardFinish(Bradanor.SA.Core.IWizardSheet wizSheet)
		{
			return 0;
		}

		#endregion

		#region Overrides
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
		
			if(Text != null)
			{
				// The text box spans the full width from the header's bottom, with a height of the
				// picture's top minus the header's top. With the designer layout (header at 0 to
				// 69, picture at 256), that is y 69 with a height of 256.
				Rectangle rect = new Rectangle(0, headerLabel.Bottom, Width,
					pictureBox.Top - headerLabel.Top);
				StringFormat sf = new StringFormat();
				sf.Alignment = StringAlignment.Center;
				e.Graphics.DrawString(Text, Font, 
					new SolidBrush(ForeColor), rect, sf);
				
			}
		
		}
		protected override void OnPaintBackground(PaintEventArgs pe)
		{
			base.OnPaintBackground (pe);
			// Without an image, the plain BackColor fill from the base class is the whole
			// background.
			if(BackgroundImage == null)
			{
				base.OnPaintBackground(pe);
				return;
			}
			// TileFlipXY mirrors alternate tiles so that their edges meet; the using block
			// disposes the brush after the fill.
			using(TextureBrush tb = new TextureBrush(
					  BackgroundImage,
					  System.Drawing.Drawing2D.WrapMode.TileFlipXY))
			{
				pe.Graphics.FillRectangle(tb, DisplayRectangle);
			}
		}
		/// <summary>
		/// UserControl hides Text from the property grid, and this attribute shows it again.
		/// </summary>
		[Browsable(true)]
		public override string Text
		{
			set
			{
				base.Text = value;
				// The body text is drawn in OnPaint, not by a child control, so a new value needs
				// a repaint.
				Invalidate();
			}
			get
			{
				return base.Text;
			}
		}
		#endregion
	}
}
