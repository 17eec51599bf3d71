/*
 * Wizard page that lets the user load a photo into the shared WorkArea or clear it. Localize must
 * run before the buttons are used, because it stores the localizer that the click handler and
 * OnWizardNext read. Loading goes through a file dialog whose preview pane is refilled on each
 * selection change. The chosen file becomes a new layer and takes the list position of any front
 * photo it replaces. Both buttons forward their tooltip text to the host form, and the tooltip
 * itself is left inactive.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;

using Bradanor.SA.Core;
using Bradanor.SA.IO;
using Bradanor.SA.Gui;
using Bradanor.SA.MarshalDialogs;

namespace Bradanor.SA.Panels
{
	/// <summary>
	/// Summary description for WizAssisPicture.
	/// </summary>
	public class WizAssisPicture : System.Windows.Forms.UserControl, ILocalizable, IWizardPage
	{
		/// <summary>
		/// Set by Localize and read by newPhotoBtn_Click and OnWizardNext; it stays null until
		/// Localize receives a non-null localizer.
		/// </summary>
		private Localizer					m_localizer;
		private Bradanor.SA.Gui.SkinButton      newPhotoBtn;
		private Bradanor.SA.Gui.SkinButton      clearBtn;
		private System.Windows.Forms.ToolTip toolTip;
		private	Bradanor.SA.MarshalDialogs.ExOpenFileDialog openDlg;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		public WizAssisPicture()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Double buffering with all painting in WM_PAINT lets OnPaintBackground tile the image
			// and draw the title in one pass.
			this.SetStyle(ControlStyles.DoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
			this.UpdateStyles();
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
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(WizAssisPicture));
			this.newPhotoBtn = new Bradanor.SA.Gui.SkinButton();
			this.clearBtn = new Bradanor.SA.Gui.SkinButton();
			this.openDlg = new Bradanor.SA.MarshalDialogs.ExOpenFileDialog();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			((System.ComponentModel.ISupportInitialize)(this.newPhotoBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.clearBtn)).BeginInit();
			this.SuspendLayout();
			// 
			// newPhotoBtn
			// 
			this.newPhotoBtn.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.newPhotoBtn.BackColor = System.Drawing.Color.Transparent;
			this.newPhotoBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.newPhotoBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.newPhotoBtn.ForeColor = System.Drawing.Color.DarkGreen;
			this.newPhotoBtn.Location = new System.Drawing.Point(16, 224);
			this.newPhotoBtn.LockResize = false;
			this.newPhotoBtn.Name = "newPhotoBtn";
			this.newPhotoBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("newPhotoBtn.NormalSkin")));
			this.newPhotoBtn.ShowShadow = false;
			this.newPhotoBtn.Size = new System.Drawing.Size(194, 25);
			this.newPhotoBtn.TabIndex = 0;
			this.newPhotoBtn.Text = "Load new photo";
			this.newPhotoBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.newPhotoBtn.Click += new System.EventHandler(this.newPhotoBtn_Click);
			this.newPhotoBtn.MouseEnter += new System.EventHandler(this.clearBtn_MouseEnter);
			this.newPhotoBtn.MouseLeave += new System.EventHandler(this.clearBtn_MouseLeave);
			this.newPhotoBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.clearBtn_MouseDown);
			// 
			// clearBtn
			// 
			this.clearBtn.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.clearBtn.BackColor = System.Drawing.Color.Transparent;
			this.clearBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.clearBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.clearBtn.ForeColor = System.Drawing.Color.DarkGreen;
			this.clearBtn.Location = new System.Drawing.Point(16, 280);
			this.clearBtn.LockResize = false;
			this.clearBtn.Name = "clearBtn";
			this.clearBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("clearBtn.NormalSkin")));
			this.clearBtn.ShowShadow = false;
			this.clearBtn.Size = new System.Drawing.Size(194, 25);
			this.clearBtn.TabIndex = 3;
			this.clearBtn.Text = "Clear editor";
			this.clearBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.clearBtn.Click += new System.EventHandler(this.clearBtn_Click);
			this.clearBtn.MouseEnter += new System.EventHandler(this.clearBtn_MouseEnter);
			this.clearBtn.MouseLeave += new System.EventHandler(this.clearBtn_MouseLeave);
			this.clearBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.clearBtn_MouseDown);
			// 
			// openDlg
			// 
			this.openDlg.ControlsCaptions = new Bradanor.SA.MarshalDialogs.FileDlgControlsCaptions("", "", "", "", "", "", "");
			this.openDlg.Layout = new Bradanor.SA.MarshalDialogs.DialogLayout("", "Bradanor.SA.Gui.PreviewPane", "", "");
			this.openDlg.SelectionChanged += new System.EventHandler(this.openDlg_SelectionChanged);
			// 
			// toolTip
			// 
			this.toolTip.Active = false;
			// 
			// WizAssisPicture
			// 
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(229)), ((System.Byte)(178)));
			this.Controls.Add(this.clearBtn);
			this.Controls.Add(this.newPhotoBtn);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(98)), ((System.Byte)(139)), ((System.Byte)(48)));
			this.Name = "WizAssisPicture";
			this.Size = new System.Drawing.Size(216, 432);
			((System.ComponentModel.ISupportInitialize)(this.newPhotoBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.clearBtn)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region ILocalizable Members

		public void Localize(Bradanor.SA.IO.Localizer localizer)
		{
			try
			{
				// A null localizer leaves the designer texts and skins in place and leaves
				// m_localizer unset.
				if(localizer == null)
				{
					return;
				}
				// Copies the background of the control two levels up, so this page must already
				// sit inside a parent that has its own parent when Localize runs.
				BackgroundImage = Parent.Parent.BackgroundImage;
				m_localizer = localizer;
				//new photo button
				newPhotoBtn.NormalSkin = localizer.GetImage(XmlNodes.WIZAS_NEW_PHOTO_BTN);
				// Each button takes its normal, hover and pressed skins from the same node, told
				// apart by the attribute name.
				newPhotoBtn.ActiveSkin = localizer.GetImage(XmlNodes.WIZAS_NEW_PHOTO_BTN, XmlAttributes.ActiveSkin);
				newPhotoBtn.PressedSkin= localizer.GetImage(XmlNodes.WIZAS_NEW_PHOTO_BTN, XmlAttributes.PressedSkin);
				newPhotoBtn.Text       = localizer.GetString(XmlNodes.WIZAS_NEW_PHOTO_BTN);
				// The tooltip text set here is what the mouse-enter handler passes on to the host
				// form.
				toolTip.SetToolTip(this.newPhotoBtn, localizer.GetHint(XmlNodes.WIZAS_NEW_PHOTO_BTN));
				//clear button
				clearBtn.NormalSkin = localizer.GetImage(XmlNodes.WIZAS_CLEAR_BTN);
				clearBtn.ActiveSkin = localizer.GetImage(XmlNodes.WIZAS_CLEAR_BTN, XmlAttributes.ActiveSkin);
				clearBtn.PressedSkin= localizer.GetImage(XmlNodes.WIZAS_CLEAR_BTN, XmlAttributes.PressedSkin);
				clearBtn.Text       = localizer.GetString(XmlNodes.WIZAS_CLEAR_BTN);
				toolTip.SetToolTip(this.clearBtn, localizer.GetHint(XmlNodes.WIZAS_CLEAR_BTN));
				//
				Text            = localizer.GetString(XmlNodes.WIZ_ASSIS_PICTURE);
				ForeColor       = localizer.GetColor(XmlNodes.DEFAULT_FONT, XmlAttributes.Color);
				Font            = localizer.GetFont(XmlNodes.DEFAULT_FONT);
				
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

		#endregion

		/// <summary>
		/// Overridden only to expose Text in the designer; the page draws this text itself in
		/// OnPaintBackground.
		/// </summary>
		[Browsable(true)]
		public override string Text 
		{ 
			get 
			{  
				return base.Text;
			} 
			set 
			{
				base.Text = value;
			}
		}

		protected override void OnPaintBackground(System.Windows.Forms.PaintEventArgs pe)
		{
			if(BackgroundImage != null)
			{
				// TileFlipXY mirrors alternate tiles, so the copied background repeats across the
				// display area without hard edges.
				using(TextureBrush br = new TextureBrush(BackgroundImage, WrapMode.TileFlipXY))
				{
					pe.Graphics.FillRectangle(br, DisplayRectangle);
				}
			}
			else
			{
				base.OnPaintBackground(pe);
			}

			// Draw the text
			if(Text != null && Text.Length > 0)
			{
				// Draw the text
				StringFormat sf = new StringFormat();
				sf.LineAlignment = StringAlignment.Near;
				sf.Alignment = StringAlignment.Center;
				// The title is centred horizontally along the top of the client area, over the
				// tiled background.
				pe.Graphics.DrawString(Text, Font, new SolidBrush(ForeColor), ClientRectangle, sf);
			}
		}

		private void newPhotoBtn_Click(object sender, System.EventArgs e)
		{
			///New Photo
			openDlg.Title = m_localizer.GetString(XmlNodes.THUMB_DIALOG_CHOOSE_IMAGE);

			// Photos open from Data\ImageIn beside the executable; a trailing backslash is trimmed
			// first so the join does not double it.
			string openPath = System.IO.Path.GetDirectoryName(Application.ExecutablePath);
			if(openPath.EndsWith("\\"))
			{
				openPath = openPath.Substring(0, openPath.Length-1);
			}
			openPath = openPath + "\\Data\\ImageIn";
			
			///If ImageIn directory does not exist, then create it
			if(!System.IO.Directory.Exists(openPath))
			{
				System.IO.Directory.CreateDirectory(openPath);
			}
			
			openDlg.InitialDirectory = openPath;

			openDlg.Filter	 = m_localizer.GetString(XmlNodes.THUMB_DIALOG_IMAGES_FILTER);
			if(openDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				if(WorkArea.Instance != null)
				{
					// Stays -1 unless a front photo is replaced, in which case it holds the old
					// base layer's list position.
					int insetedIndex = -1;
					// if there is exist a front photo layer, then remove it
					if(WorkArea.Instance.HasFrontPhoto && WorkArea.Instance.HasFrontPhoto)
					{
						insetedIndex        = WorkArea.Instance.Layers.IndexOf(WorkArea.Instance.BaseLayer);
						Layer tmpLayer      = WorkArea.Instance.BaseLayer;
						WorkArea.Instance.RemoveBaseLayer();
						WorkArea.Instance.RemoveLayer(tmpLayer);
					}
					// The new photo is appended last, so it is the layer moved back. Example: with
					// the old base at index 2 of 5 layers, removal leaves 4, adding makes 5, and
					// the layer at index 4 moves to index 2.
					WorkArea.Instance.AddLayer(openDlg.FileName, false);
					if( insetedIndex != -1 && insetedIndex < WorkArea.Instance.Layers.Count)
					{
						WorkArea.Instance.Layers.Move(WorkArea.Instance.Layers[WorkArea.Instance.Layers.Count-1], insetedIndex);
					}
				}
			}
		}

		private void clearBtn_Click(object sender, System.EventArgs e)
		{
			if(WorkArea.Instance != null)
			{
				// The base layer is removed before the remaining layers are cleared.
				WorkArea.Instance.RemoveBaseLayer();
				WorkArea.Instance.RemoveLayers();
			}
		}

		#region IWizardPage Members

		public int OnWizardNext(IWizardSheet wizSheet)
		{
			// With no layers the page shows a warning and returns -1 instead of 0 to the wizard
			// sheet.
			if(!WorkArea.Instance.HasLayers)
			{
				MessageShower.ShowWarningOK(m_localizer.GetString(XmlNodes.SURE_TO_NEXT_WIZASS));
				return -1;
			}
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

		/// <summary>
		/// All three mouse handlers serve both buttons and need the host form to implement
		/// IActionNotify, otherwise the cast throws.
		/// </summary>
		private void clearBtn_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			((IActionNotify)FindForm()).HideHint();				
		}

		/// <summary>
		/// sender as Control picks the tooltip of whichever button the mouse entered.
		/// </summary>
		private void clearBtn_MouseEnter(object sender, System.EventArgs e)
		{
			((IActionNotify)FindForm()).ShowHint(toolTip.GetToolTip(sender as Control));				
		}

		private void clearBtn_MouseLeave(object sender, System.EventArgs e)
		{
			((IActionNotify)FindForm()).HideHint();				
		}

		private void openDlg_SelectionChanged(object sender, System.EventArgs e)
		{
			// The preview pane is the dialog's right-hand control built from the PreviewPane
			// layout type; without it nothing is previewed.
			PreviewPane pPane =  openDlg.RightControl as PreviewPane;
			if(openDlg.FileName.Trim() != "" && pPane != null)
			{
				try
				{
					// The image is resampled to the pane's size so the thumbnail fits the pane.
					Image fImage = DrawHelper.GetResampleThumb(Bradanor.SA.IO.HMImageLoader.ImageFromFile(openDlg.FileName), pPane.Size);
					pPane.pictureBox.Image = fImage;
				}
				catch(Exception ex)
				{
					// Any load or resample failure clears the preview instead of leaving the
					// previous file's thumbnail.
					System.Console.WriteLine(ex.Message);
					pPane.pictureBox.Image = null;
				}
			}
		}

	}
}
