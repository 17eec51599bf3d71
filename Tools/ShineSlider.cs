/*
 * Lets the user tune a shine with an intensity bar, a size bar and a colour swatch. A committed
 * position change on either bar, or a colour confirmed in the picker dialog, calls
 * OnTuningChanged. The swatch paints an ellipse of the selected colour sized from the size bar,
 * and it repaints while the size bar is still moving. Intension and Lenght turn raw bar positions
 * into coarser integer values.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using Bradanor.SA.Core;
using Bradanor.SA.Gui;
using Bradanor.SA.IO;

namespace Bradanor.SA.Tools 
	{
	public class ShineSlider : Bradanor.SA.Tools.Slider, ILocalizable
		{
		#region Controls
		private Bradanor.SA.Gui.SkinLabel sizeLabel;
		private Bradanor.SA.Gui.SkinLabel intensityLabel;
		private Bradanor.SA.Gui.SkinScrollBar intensivityScrollBar;
		private Bradanor.SA.Gui.SkinScrollBar sizeScroll;
		private System.Windows.Forms.PictureBox pictureBox;
		public Bradanor.SA.Gui.SkinButton colorMat;
		#endregion
		
		#region Variables
		/// <summary>
		/// Color.Empty has zero alpha, so the swatch ellipse is invisible until a colour is chosen.
		/// </summary>
		private Color m_selColor = Color.Empty;
		#endregion

		#region Constructors
		public ShineSlider()
			{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			}
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
	
		private void InitializeComponent()
			{
			System.Resources.ResourceManager resources = new global::System.Resources.ResourceManager(typeof(ShineSlider));
			sizeLabel = new global::Bradanor.SA.Gui.SkinLabel();
			intensityLabel = new global::Bradanor.SA.Gui.SkinLabel();
			intensivityScrollBar = new global::Bradanor.SA.Gui.SkinScrollBar();
			sizeScroll = new global::Bradanor.SA.Gui.SkinScrollBar();
			pictureBox = new global::System.Windows.Forms.PictureBox();
			colorMat = new global::Bradanor.SA.Gui.SkinButton();
			sizeLabel.BeginInit();
			intensityLabel.BeginInit();
			colorMat.BeginInit();
			this.SuspendLayout();
			// 
			// sizeLabel
			// 
			this.sizeLabel.Anchor = global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Left | global::System.Windows.Forms.AnchorStyles.Right;
			this.sizeLabel.BackColor = global::System.Drawing.Color.Transparent;
			this.sizeLabel.Font = new global::System.Drawing.Font("Tahoma", 10F, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.sizeLabel.ForeColor = global::System.Drawing.Color.FromArgb(98, 139, 48);
			this.sizeLabel.ImageAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
			this.sizeLabel.Location = new global::System.Drawing.Point(8, 130);
			this.sizeLabel.Name = "sizeLabel";
			this.sizeLabel.Size = new global::System.Drawing.Size(184, 16);
			this.sizeLabel.TabIndex = 44;
			this.sizeLabel.Text = "Size";
			this.sizeLabel.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// intensityLabel
			// 
			this.intensityLabel.Anchor = global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Left | global::System.Windows.Forms.AnchorStyles.Right;
			this.intensityLabel.BackColor = global::System.Drawing.Color.Transparent;
			this.intensityLabel.Font = new global::System.Drawing.Font("Tahoma", 10F, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.intensityLabel.ForeColor = global::System.Drawing.Color.FromArgb(98, 139, 48);
			this.intensityLabel.ImageAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
			this.intensityLabel.Location = new global::System.Drawing.Point(8, 97);
			this.intensityLabel.Name = "intensityLabel";
			this.intensityLabel.Size = new global::System.Drawing.Size(184, 16);
			this.intensityLabel.TabIndex = 43;
			this.intensityLabel.Text = "Intensity";
			this.intensityLabel.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// intensivityScrollBar
			// 
			this.intensivityScrollBar.Anchor = global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Left | global::System.Windows.Forms.AnchorStyles.Right;
			this.intensivityScrollBar.EndBackColor = global::System.Drawing.Color.White;
			this.intensivityScrollBar.Location = new global::System.Drawing.Point(8, 111);
			this.intensivityScrollBar.Name = "intensivityScrollBar";
			this.intensivityScrollBar.Position = 20;
			this.intensivityScrollBar.Size = new global::System.Drawing.Size(184, 17);
			this.intensivityScrollBar.SkinGroup = new global::Bradanor.SA.Gui.SkinScrollBar.ScrollbarSkinGroups(((global::System.Drawing.Image)(resources.GetObject("resource"))), ((global::System.Drawing.Image)(null)), ((global::System.Drawing.Image)(null)), ((global::System.Drawing.Image)(resources.GetObject("resource1"))), ((global::System.Drawing.Image)(null)), ((global::System.Drawing.Image)(null)), ((global::System.Drawing.Image)(resources.GetObject("resource2"))), ((global::System.Drawing.Image)(null)), ((global::System.Drawing.Image)(null)));

			this.intensivityScrollBar.StartBackColor = global::System.Drawing.Color.FromArgb(175, 211, 148);
			this.intensivityScrollBar.Step = 7;
			this.intensivityScrollBar.TabIndex = 42;
			this.intensivityScrollBar.PositionChanged += new global::Bradanor.SA.Gui.SkinScrollBar.PositionChangedHandler(this.intensivityScrollBar_PositionChanged);
			// 
			// sizeScroll
			// 
			this.sizeScroll.Anchor = global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Left | global::System.Windows.Forms.AnchorStyles.Right;
			this.sizeScroll.EndBackColor = global::System.Drawing.Color.White;
			this.sizeScroll.Location = new global::System.Drawing.Point(8, 146);
			this.sizeScroll.Name = "sizeScroll";
			this.sizeScroll.Position = 50;
			this.sizeScroll.Size = new global::System.Drawing.Size(184, 17);
			this.sizeScroll.SkinGroup = new global::Bradanor.SA.Gui.SkinScrollBar.ScrollbarSkinGroups(((global::System.Drawing.Image)(resources.GetObject("resource3"))), ((global::System.Drawing.Image)(null)), ((global::System.Drawing.Image)(null)), ((global::System.Drawing.Image)(resources.GetObject("resource4"))), ((global::System.Drawing.Image)(null)), ((global::System.Drawing.Image)(null)), ((global::System.Drawing.Image)(resources.GetObject("resource5"))), ((global::System.Drawing.Image)(null)), ((global::System.Drawing.Image)(null)));

			this.sizeScroll.StartBackColor = global::System.Drawing.Color.FromArgb(175, 211, 148);
			this.sizeScroll.Step = 7;
			this.sizeScroll.TabIndex = 41;
			this.sizeScroll.PositionChanged += new global::Bradanor.SA.Gui.SkinScrollBar.PositionChangedHandler(this.intensivityScrollBar_PositionChanged);
			this.sizeScroll.PositionChanging += new global::Bradanor.SA.Gui.SkinScrollBar.PositionChangingHandler(this.sizeScroll_PositionChanging);
			// 
			// pictureBox
			// 
			this.pictureBox.Anchor = global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Right;
			this.pictureBox.Cursor = global::System.Windows.Forms.Cursors.Hand;
			this.pictureBox.Location = new global::System.Drawing.Point(148, 19);
			this.pictureBox.Name = "pictureBox";
			this.pictureBox.Size = new global::System.Drawing.Size(33, 33);
			this.pictureBox.TabIndex = 47;
			this.pictureBox.TabStop = false;
			this.pictureBox.Click += new global::System.EventHandler(this.colorBtn_Click);
			this.pictureBox.Paint += new global::System.Windows.Forms.PaintEventHandler(this.pictureBox_Paint);
			// 
			// colorMat
			// 
			this.colorMat.Anchor = global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Right;
			this.colorMat.BackColor = global::System.Drawing.Color.Transparent;
			this.colorMat.Cursor = global::System.Windows.Forms.Cursors.Hand;
			this.colorMat.Location = new global::System.Drawing.Point(136, 8);
			this.colorMat.LockResize = false;
			this.colorMat.Name = "colorMat";
			this.colorMat.NormalSkin = ((global::System.Drawing.Image)(resources.GetObject("colorMat.NormalSkin")));
			this.colorMat.ShowShadow = false;
			this.colorMat.Size = new global::System.Drawing.Size(56, 56);
			this.colorMat.TabIndex = 48;
			this.colorMat.TransparentColor = global::System.Drawing.Color.FromArgb(0, 0, 0);
			// 
			// ShineSlider
			// 
			this.BackColor = global::System.Drawing.Color.FromArgb(222, 229, 178);
			this.Controls.Add(this.pictureBox);
			this.Controls.Add(this.colorMat);
			this.Controls.Add(this.sizeLabel);
			this.Controls.Add(this.intensityLabel);
			this.Controls.Add(this.intensivityScrollBar);
			this.Controls.Add(this.sizeScroll);
			this.EndColor = global::System.Drawing.Color.FromArgb(222, 229, 178);
			this.Name = "ShineSlider";
			this.Size = new global::System.Drawing.Size(200, 168);
			this.StartColor = global::System.Drawing.Color.FromArgb(222, 229, 178);
			sizeLabel.EndInit();
			intensityLabel.EndInit();
			colorMat.EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		#region Event handling
		// colorBtn_Click
		private void colorBtn_Click(object sender, System.EventArgs e)
		{
			// The dialog opens on the current colour. Only OK commits the new colour, raises a
			// tuning change and repaints the swatch; any other result changes nothing.
			Bradanor.SA.Gui.ColorPickerDlg dlg = new Bradanor.SA.Gui.ColorPickerDlg();
			dlg.Localize(WorkArea.Instance.Localizer);
			
			dlg.Owner = this.FindForm();

			dlg.SelectedColor = this.SelectedColor;
			if (dlg.ShowDialog() == DialogResult.OK ) 
				{
				this.SelectedColor = dlg.SelectedColor;
				this.OnTuningChanged(new EventArgs());
				this.pictureBox.Invalidate();
				}
		}
		#endregion

		#region ILocalizable Members

		/// <summary>
		/// A null localizer returns early. Both scroll bars are given one skin set built from the
		/// left-button, right-button and thumb nodes.
		/// </summary>
		public void Localize(Bradanor.SA.IO.Localizer localizer)
		{
			try
			{
				if ( localizer == null )
					return;

				Bradanor.SA.Gui.SkinScrollBar.ScrollbarSkinGroups scrollGroup = new Bradanor.SA.Gui.SkinScrollBar.ScrollbarSkinGroups();

				scrollGroup.LeftNormalSkin = localizer.GetImage(XmlNodes.ShineEffect_LeftButton, XmlAttributes.FileNormalSkin);
				scrollGroup.LeftActiveSkin = localizer.GetImage(XmlNodes.ShineEffect_LeftButton, XmlAttributes.FileActiveSkin);
				scrollGroup.LeftPressedSkin = localizer.GetImage(XmlNodes.ShineEffect_LeftButton, XmlAttributes.FilePressedSkin);

				scrollGroup.RightNormalSkin = localizer.GetImage(XmlNodes.ShineEffect_RightButton, XmlAttributes.FileNormalSkin);
				scrollGroup.RightActiveSkin = localizer.GetImage(XmlNodes.ShineEffect_RightButton, XmlAttributes.FileActiveSkin);
				scrollGroup.RightPressedSkin = localizer.GetImage(XmlNodes.ShineEffect_RightButton, XmlAttributes.FilePressedSkin);

				scrollGroup.ThumbNormalSkin = localizer.GetImage(XmlNodes.ShineEffect_Thumb, XmlAttributes.FileNormalSkin);
				scrollGroup.ThumbActiveSkin = localizer.GetImage(XmlNodes.ShineEffect_Thumb, XmlAttributes.FileActiveSkin);
				scrollGroup.ThumbPressedSkin = localizer.GetImage(XmlNodes.ShineEffect_Thumb, XmlAttributes.FilePressedSkin);

				this.BackgroundImage = localizer.GetImage(XmlNodes.ShineEffect_LayoutPanel, XmlAttributes.FileBgImage);
				this.colorMat.NormalSkin = localizer.GetImage(XmlNodes.ShineEffect_ColorMats);

				this.intensivityScrollBar.SkinGroup = this.sizeScroll.SkinGroup = scrollGroup;
				intensityLabel.Text = localizer.GetString(XmlNodes.ShineEffect_Intensity);
				sizeLabel.Text = localizer.GetString(XmlNodes.ShineEffect_Size);

				
				toolTip.SetToolTip(this.sizeScroll, localizer.GetHint(XmlNodes.ShineEffect_Size));
				toolTip.SetToolTip(this.intensivityScrollBar, localizer.GetHint(XmlNodes.ShineEffect_Intensity));
				toolTip.SetToolTip(this.pictureBox, localizer.GetHint(XmlNodes.ShineEffect_ColorBox));
			}
			catch(Exception e)
			{
				throw e;
			}
		}

		#endregion

		#region Properties
		/// <summary>
		/// Integer division by 7 matches the bar's Step. The designer position 20 reads as 2, and
		/// setting 2 writes 14, so a round trip does not restore 20.
		/// </summary>
		public int Intension
			{
			get
				{
				return this.intensivityScrollBar.Position / 7;
				}
			set
				{
				this.intensivityScrollBar.Position = value * 7;
				}
			}
		/// <summary>
		/// Divides by 6 while the bar's Step is 7. Position 50 reads as 8, and writing 8 stores 48.
		/// </summary>
		public int Lenght
			{
			get
				{
				return this.sizeScroll.Position / 6;
				}
			set
				{
				this.sizeScroll.Position = value * 6;
				}
			}
		public System.Drawing.Color SelectedColor
			{
			get
				{
				return this.m_selColor;
				}
			set
				{
				this.m_selColor = value;
				}
			}

		#endregion

		/// <summary>
		/// Both scroll bars use this handler for PositionChanged, so a committed move on either one
		/// raises a tuning change.
		/// </summary>
		private void intensivityScrollBar_PositionChanged(object sender, SkinScrollBar.PosChangedEventArgs args)
		{
			this.OnTuningChanged(new System.EventArgs());
		}

		private void pictureBox_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// The size position is used as a percentage of the box. For a 33-pixel box at position
			// 50, 16.5 rounds to even as 16, (16 + 10) >> 1 gives 13, and x = (33 - 13) >> 1 = 10
			// centres it. The addition binds before the shift.
			int sz_w = Convert.ToInt32( (float) this.pictureBox.Width * (float) this.sizeScroll.Position / 100.0F );
			int sz_h = Convert.ToInt32( (float) this.pictureBox.Height * (float) this.sizeScroll.Position / 100.0F );

			sz_w = sz_w + 10 >> 1;
			sz_h = sz_h + 10 >> 1;

			int x = (this.pictureBox.Width - sz_w ) >> 1;
			int y = (this.pictureBox.Height - sz_h ) >> 1;
			
			e.Graphics.FillEllipse( new SolidBrush(this.SelectedColor), x, y, sz_w, sz_h );
		}

		/// <summary>
		/// Repaints only while the bar moves, so the swatch follows the drag; the tuning change
		/// still waits for PositionChanged.
		/// </summary>
		private void sizeScroll_PositionChanging(object sender, SkinScrollBar.PosChangedEventArgs args)
		{
			this.pictureBox.Invalidate();
		}
		}
	}
