/*
 * Slider panel that previews a Dyer recoloring and lets the user pick its color. Setting
 * PreviewImage or SelectedColor refreshes the preview: a clone of the stored thumbnail gets the
 * current color through the Dyer's Transform and is shown in previewBox. The box is cleared when
 * either the thumbnail or the Dyer is missing. Clicking the swatch opens a color dialog.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;

using Bradanor.SA.IO;
using Bradanor.SA.Gui;
using Bradanor.SA.Core;

namespace Bradanor.SA.Tools
{
	public class DyerSlider : Slider, ILocalizable
	{
		private PictureBox previewBox;
		private PictureBox pictureBox;
		
		private Image m_previewImage;
		private SkinButton colorMat;
		private Dyer m_dyer = null;
		private Color m_selColor = Color.Empty;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public DyerSlider()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			m_previewImage = null;
			// Goes through the setter, so the swatch turns gray and the preview is refreshed,
			// which clears it here.
			SelectedColor = Color.FromArgb(128, 128, 128);
		}

		[Browsable(false)]
		public Dyer DyerObject
		{
			get
			{
				return m_dyer;
			}
			set
			{
				m_dyer = value;
			}
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing)
			{
				if (components != null) 
					components.Dispose();

				if (m_previewImage != null)
				{
					m_previewImage.Dispose();
					m_previewImage = null;
				}
			}
			base.Dispose( disposing );
		}


		public Image PreviewImage
		{
			get
			{
				return m_previewImage;
			}
			set
			{
				// Stores a thumbnail resampled to previewBox's size rather than the given image;
				// this control disposes it.
				m_previewImage = DrawHelper.GetResampleThumb(value, previewBox.Size);
				UpdatePreview();
			}
		}

		public Color SelectedColor
		{
			get
			{
				return m_selColor;
			}
			set
			{
				m_selColor = value;
				pictureBox.BackColor = value;
				UpdatePreview();
			}
		}

		#region Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			ResourceManager resources = new ResourceManager(typeof(DyerSlider));
			this.previewBox = new System.Windows.Forms.PictureBox();
			this.pictureBox = new System.Windows.Forms.PictureBox();
			this.colorMat = new Bradanor.SA.Gui.SkinButton();
			((System.ComponentModel.ISupportInitialize)(this.colorMat)).BeginInit();
			this.SuspendLayout();
			// 
			// previewBox
			// 
			this.previewBox.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom) 
				| AnchorStyles.Left 
				| AnchorStyles.Right;
			this.previewBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.previewBox.Location = new System.Drawing.Point(8, 8);
			this.previewBox.Name = "previewBox";
			this.previewBox.Size = new System.Drawing.Size(185, 120);
			this.previewBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.previewBox.TabIndex = 27;
			this.previewBox.TabStop = false;
			// 
			// pictureBox
			// 
			this.pictureBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.pictureBox.BackColor = System.Drawing.Color.Gray;
			this.pictureBox.Cursor = System.Windows.Forms.Cursors.Hand;
			this.pictureBox.Location = new System.Drawing.Point(144, 152);
			this.pictureBox.Name = "pictureBox";
			this.pictureBox.Size = new System.Drawing.Size(33, 32);
			this.pictureBox.TabIndex = 49;
			this.pictureBox.TabStop = false;
			this.pictureBox.Click += new System.EventHandler(this.gradientPanel_Click);
			// 
			// colorMat
			// 
			this.colorMat.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.colorMat.ForeColor = System.Drawing.Color.Transparent;
			this.colorMat.Location = new System.Drawing.Point(128, 136);
			this.colorMat.LockResize = false;
			this.colorMat.Name = "colorMat";
			this.colorMat.NormalSkin = ((System.Drawing.Image)(resources.GetObject("colorMat.NormalSkin")));
			this.colorMat.ShowShadow = false;
			this.colorMat.Size = new System.Drawing.Size(64, 64);
			this.colorMat.TabIndex = 48;
			this.colorMat.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			// 
			// DyerSlider
			// 
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(229)), ((System.Byte)(178)));
			this.Controls.Add(this.pictureBox);
			this.Controls.Add(this.colorMat);
			this.Controls.Add(this.previewBox);
			this.EndColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(229)), ((System.Byte)(178)));
			this.Name = "DyerSlider";
			this.Size = new System.Drawing.Size(200, 208);
			this.StartColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(229)), ((System.Byte)(178)));
			this.Load += new System.EventHandler(this.DyerSlider_Load);
			((System.ComponentModel.ISupportInitialize)(this.colorMat)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		public void UpdatePreview()
		{
			if (PreviewImage != null && DyerObject != null)
			{
				// Works on a clone so that Transform receives a copy and the stored thumbnail
				// remains the source for later updates.
				Bitmap bmp = PreviewImage.Clone() as Bitmap;
				DyerObject.CurrentColor = SelectedColor;
				previewBox.Image = DyerObject.Transform(bmp);
			}
			else
				previewBox.Image = null;
		}

		private void gradientPanel_Click(object sender, EventArgs e)
		{
			Gui.ColorPickerDlg dlg = new Bradanor.SA.Gui.ColorPickerDlg();
			dlg.Localize(Core.WorkArea.Instance.Localizer);
			dlg.Owner = FindForm();
			dlg.SelectedColor = SelectedColor;
			// Cancel leaves the color and preview unchanged.
			if (dlg.ShowDialog() == DialogResult.OK)
				SelectedColor = dlg.SelectedColor;
		}

		private void DyerSlider_Load(object sender, EventArgs e)
		{
		}

		#region ILocalizable Members

		public void Localize(Localizer localizer)
		{
			try
			{
				// A null localizer leaves the tooltip unset.
				if (localizer == null)
					return;

				toolTip.SetToolTip(pictureBox, localizer.GetHint(XmlNodes.mskDyer));
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		#endregion
	}
}
