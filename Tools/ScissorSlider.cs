/*
 * Adds an intensity scroll bar and label beneath the comb size and thickness controls inherited
 * from CombSlider. Moving the bar raises the same tuning-changed notification, Intension rescales
 * its position, and Localize reskins and relabels the inherited controls and the new ones
 * together.
 */
using System;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using Bradanor.SA.Gui;
using Bradanor.SA.Core;
using Bradanor.SA.IO;

namespace Bradanor.SA.Tools
{
	public class ScissorSlider : CombSlider, ILocalizable
	{
		private SkinScrollBar intensivityScrollBar;
		private SkinLabel intensityLabel;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// The base constructor runs first, so the inherited scroll bars and labels already exist
		/// when InitializeComponent renames them and reorders their z-order.
		/// </summary>
		public ScissorSlider() : base()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}


		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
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

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ScissorSlider));
			this.intensivityScrollBar = new SkinScrollBar();
			this.intensityLabel = new SkinLabel();
			((System.ComponentModel.ISupportInitialize)(this.sizeLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.thicknessLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.intensityLabel)).BeginInit();
			this.SuspendLayout();

			this.combWidthScroll.Name = "combWidthScroll";
			this.thiscknessScroll.Name = "thiscknessScroll";
			this.sizeLabel.Name = "sizeLabel";
			this.thicknessLabel.Name = "thicknessLabel";
			// 
			// intensivityScrollBar
			// 
			this.intensivityScrollBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.intensivityScrollBar.EndBackColor = System.Drawing.Color.White;
			this.intensivityScrollBar.Location = new System.Drawing.Point(4, 103);
			this.intensivityScrollBar.Name = "intensivityScrollBar";
			this.intensivityScrollBar.Position = 60;
			this.intensivityScrollBar.Size = new System.Drawing.Size(204, 17);
			this.intensivityScrollBar.SkinGroup = new SkinScrollBar.ScrollbarSkinGroups(((System.Drawing.Image)(resources.GetObject("resource"))), null, null,
				((System.Drawing.Image)(resources.GetObject("resource1"))), null, null, ((System.Drawing.Image)(resources.GetObject("resource2"))), null, null);
			this.intensivityScrollBar.StartBackColor = System.Drawing.Color.FromArgb(((System.Byte)(175)), ((System.Byte)(211)), ((System.Byte)(148)));
			this.intensivityScrollBar.TabIndex = 27;
			this.intensivityScrollBar.PositionChanged += new Bradanor.SA.Gui.SkinScrollBar.PositionChangedHandler(this.intensivityScrollBar_PositionChanged);
			// 
			// intensityLabel
			// 
			this.intensityLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.intensityLabel.BackColor = System.Drawing.Color.Transparent;
			this.intensityLabel.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.intensityLabel.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(98)), ((System.Byte)(139)), ((System.Byte)(48)));
			this.intensityLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.intensityLabel.Location = new System.Drawing.Point(8, 88);
			this.intensityLabel.Name = "intensityLabel";
			this.intensityLabel.Size = new System.Drawing.Size(200, 16);
			this.intensityLabel.TabIndex = 40;
			this.intensityLabel.Text = "Intensity";
			this.intensityLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// ScissorSlider
			// 
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(229)), ((System.Byte)(178)));
			this.Controls.Add(this.intensityLabel);
			this.Controls.Add(this.intensivityScrollBar);
			this.Name = "ScissorSlider";
			this.Controls.SetChildIndex(this.sizeLabel, 0);
			this.Controls.SetChildIndex(this.thicknessLabel, 0);
			this.Controls.SetChildIndex(this.combWidthScroll, 0);
			this.Controls.SetChildIndex(this.thiscknessScroll, 0);
			this.Controls.SetChildIndex(this.intensivityScrollBar, 0);
			this.Controls.SetChildIndex(this.intensityLabel, 0);
			((System.ComponentModel.ISupportInitialize)(this.sizeLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.thicknessLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.intensityLabel)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
		private void intensivityScrollBar_PositionChanged(object sender, Bradanor.SA.Gui.SkinScrollBar.PosChangedEventArgs args)
		{
			// Any intensity move is reported as a general tuning change; listeners read Intension
			// to get the new value.
			this.OnTuningChanged(new System.EventArgs());
		}

		public int Intension
		{
			// Maps the bar position onto a sixteenths scale, and Convert.ToInt32 rounds half to
			// even: position 60 gives 9.6, read as 10.
			get 
			{ 
				return Convert.ToInt32(16f * this.intensivityScrollBar.Position/100.0f); 
			}
			set
			{
				// Writing 10 gives 62.5, stored as 62, so a read-then-write need not restore the
				// same position.
				this.intensivityScrollBar.Position = Convert.ToInt32(value * 100.0f/0x10);
			}
		}

		/// <summary>
		/// This hides the base method rather than overriding it, so a call made through a
		/// CombSlider reference skips the intensity bar.
		/// </summary>
		public new void Localize(Localizer localizer)
		{
			base.Localize(localizer);
			try
			{
				if (localizer == null) 
					return;
				SkinScrollBar.ScrollbarSkinGroups sg = new SkinScrollBar.ScrollbarSkinGroups();
				sg.LeftNormalSkin = localizer.GetImage(XmlNodes.SpinnerProgressLeftMiddleScroll,XmlAttributes.NormalSkin);
				sg.LeftActiveSkin = localizer.GetImage(XmlNodes.SpinnerProgressLeftMiddleScroll,XmlAttributes.ActiveSkin);
				sg.LeftPressedSkin = localizer.GetImage(XmlNodes.SpinnerProgressLeftMiddleScroll,XmlAttributes.PressedSkin);
				sg.RightNormalSkin = localizer.GetImage(XmlNodes.SpinnerProgressRightMiddleScroll,XmlAttributes.NormalSkin);
				sg.RightActiveSkin = localizer.GetImage(XmlNodes.SpinnerProgressRightMiddleScroll,XmlAttributes.ActiveSkin);
				sg.RightPressedSkin = localizer.GetImage(XmlNodes.SpinnerProgressRightMiddleScroll,XmlAttributes.PressedSkin);
				sg.ThumbNormalSkin = localizer.GetImage(XmlNodes.ProgressThumbScroll,XmlAttributes.NormalSkin);
				sg.ThumbActiveSkin = localizer.GetImage(XmlNodes.ProgressThumbScroll,XmlAttributes.ActiveSkin);
				sg.ThumbPressedSkin = localizer.GetImage(XmlNodes.ProgressThumbScroll,XmlAttributes.PressedSkin);
				// All three bars share one skin group instance.
				this.intensivityScrollBar.SkinGroup =
					this.combWidthScroll.SkinGroup = 
					this.thiscknessScroll.SkinGroup = sg;

				this.intensityLabel.Text = localizer.GetString(XmlNodes.Intensity);
				this.sizeLabel.Text = localizer.GetString(XmlNodes.CombSize);
				this.thiscknessScroll.Text = localizer.GetString(XmlNodes.CombThickness);
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}
	}
}
