/*
 * A Slider panel for rotation settings: a direction from leftBtn or rightBtn, an angle from the
 * 90, 180 and 270 presets or the Free spin value, and an all-layers flag. Callers read
 * LeftDirection, Angle and AllLayers. The direction and preset buttons share one handler, while
 * freeBtn and degreeSpin share another, and both call OnTuningChanged only while the panel is
 * visible. Hiding the panel puts the angle back to Free with 0. Localize replaces the designer
 * texts and images from a Localizer.
 */
using System;
using System.Text;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Bradanor.SA.IO;
using Bradanor.SA.Gui;

namespace Bradanor.SA.Tools
{
	/// <summary>
	/// Rotation settings: a direction, an angle and an all-layers flag.
	/// </summary>
	public class RotatorSlider : Slider, ILocalizable
	{
		/// <summary>
		/// Holds the three presets, freeBtn and degreeSpin, so these four buttons share one
		/// container.
		/// </summary>
		private GradientPanel gradientPanel1;
		private Bradanor.SA.Gui.SkinSpinEdit degreeSpin;
		private Bradanor.SA.Gui.SkinRadioButton btn90;
		private Bradanor.SA.Gui.SkinRadioButton btn180;
		private Bradanor.SA.Gui.SkinRadioButton btn270;
		/// <summary>
		/// Holds the direction buttons; rightBtn starts checked.
		/// </summary>
		private GradientPanel gradientPanel2;
		private Bradanor.SA.Gui.SkinRadioButton leftBtn;
		private Bradanor.SA.Gui.SkinRadioButton rightBtn;
		private Bradanor.SA.Gui.SkinRadioButton freeBtn;
		private Bradanor.SA.Gui.SkinCheckBox allCheckBox;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public RotatorSlider()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}


		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Components are released only on an explicit dispose; the base call runs in every
			// case.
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
			this.gradientPanel1 = new GradientPanel();
			this.freeBtn = new SkinRadioButton();
			this.btn270 = new SkinRadioButton();
			this.btn180 = new SkinRadioButton();
			this.btn90 = new SkinRadioButton();
			this.degreeSpin = new SkinSpinEdit();
			this.gradientPanel2 = new GradientPanel();
			this.leftBtn = new SkinRadioButton();
			this.rightBtn = new SkinRadioButton();
			this.allCheckBox = new SkinCheckBox();
			this.gradientPanel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.freeBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btn270)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btn180)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btn90)).BeginInit();
			this.gradientPanel2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.leftBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rightBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.allCheckBox)).BeginInit();
			this.SuspendLayout();
			// 
			// gradientPanel1
			// 
			this.gradientPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.gradientPanel1.Caption = null;
			this.gradientPanel1.Controls.Add(this.freeBtn);
			this.gradientPanel1.Controls.Add(this.btn270);
			this.gradientPanel1.Controls.Add(this.btn180);
			this.gradientPanel1.Controls.Add(this.btn90);
			this.gradientPanel1.Controls.Add(this.degreeSpin);
			this.gradientPanel1.CornerRadius = 10;
			this.gradientPanel1.EndColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(229)), ((System.Byte)(178)));
			this.gradientPanel1.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
			this.gradientPanel1.HorizontalScroll = false;
			this.gradientPanel1.InnerShadow = false;
			this.gradientPanel1.Location = new System.Drawing.Point(8, 80);
			this.gradientPanel1.Name = "gradientPanel1";
			this.gradientPanel1.ShadowAnchors = System.Windows.Forms.AnchorStyles.None;
			this.gradientPanel1.ShadowStyle = Bradanor.SA.Gui.ShadowStyle.BottomRight;
			this.gradientPanel1.ShowShadow = true;
			this.gradientPanel1.Size = new System.Drawing.Size(184, 80);
			this.gradientPanel1.StartColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(229)), ((System.Byte)(178)));
			this.gradientPanel1.TabIndex = 42;
			this.gradientPanel1.VerticalScroll = false;
			// 
			// freeBtn
			// 
			this.freeBtn.BackColor = System.Drawing.Color.Transparent;
			this.freeBtn.Checked = true;
			this.freeBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.freeBtn.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.freeBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.freeBtn.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(98)), ((System.Byte)(139)), ((System.Byte)(48)));
			this.freeBtn.Location = new System.Drawing.Point(8, 48);
			this.freeBtn.Name = "freeBtn";
			this.freeBtn.Size = new System.Drawing.Size(96, 24);
			this.freeBtn.TabIndex = 47;
			this.freeBtn.TabStop = true;
			this.freeBtn.Text = "Free";
			this.freeBtn.CheckedChanged += new System.EventHandler(this.freeBtn_CheckedChanged);
			// 
			// btn270
			// 
			this.btn270.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btn270.BackColor = System.Drawing.Color.Transparent;
			this.btn270.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btn270.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btn270.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.btn270.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(98)), ((System.Byte)(139)), ((System.Byte)(48)));
			this.btn270.Location = new System.Drawing.Point(120, 8);
			this.btn270.Name = "btn270";
			this.btn270.Size = new System.Drawing.Size(56, 24);
			this.btn270.TabIndex = 46;
			this.btn270.Text = "270";
			this.btn270.CheckedChanged += new System.EventHandler(this.rightBtn_CheckedChanged);
			// 
			// btn180
			// 
			this.btn180.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btn180.BackColor = System.Drawing.Color.Transparent;
			this.btn180.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btn180.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btn180.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.btn180.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(98)), ((System.Byte)(139)), ((System.Byte)(48)));
			this.btn180.Location = new System.Drawing.Point(64, 8);
			this.btn180.Name = "btn180";
			this.btn180.Size = new System.Drawing.Size(56, 24);
			this.btn180.TabIndex = 45;
			this.btn180.Text = "180";
			this.btn180.CheckedChanged += new System.EventHandler(this.rightBtn_CheckedChanged);
			// 
			// btn90
			// 
			this.btn90.BackColor = System.Drawing.Color.Transparent;
			this.btn90.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btn90.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btn90.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.btn90.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(98)), ((System.Byte)(139)), ((System.Byte)(48)));
			this.btn90.Location = new System.Drawing.Point(8, 8);
			this.btn90.Name = "btn90";
			this.btn90.Size = new System.Drawing.Size(48, 24);
			this.btn90.TabIndex = 44;
			this.btn90.Text = "90";
			this.btn90.CheckedChanged += new System.EventHandler(this.rightBtn_CheckedChanged);
			// 
			// degreeSpin
			// 
			this.degreeSpin.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.degreeSpin.BackColor = System.Drawing.Color.Transparent;
			this.degreeSpin.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.degreeSpin.Location = new System.Drawing.Point(104, 40);
			this.degreeSpin.MaxValue = 10000;
			this.degreeSpin.MinValue = -10000;
			this.degreeSpin.Name = "degreeSpin";
			this.degreeSpin.Size = new System.Drawing.Size(72, 32);
			this.degreeSpin.TabIndex = 43;
			this.degreeSpin.Value = 0;
			this.degreeSpin.ValueChanged += new Bradanor.SA.Gui.SkinSpinEdit.ValueChangedHandler(this.freeBtn_CheckedChanged);
			// 
			// gradientPanel2
			// 
			this.gradientPanel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.gradientPanel2.Caption = null;
			this.gradientPanel2.Controls.Add(this.leftBtn);
			this.gradientPanel2.Controls.Add(this.rightBtn);
			this.gradientPanel2.CornerRadius = 10;
			this.gradientPanel2.EndColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(229)), ((System.Byte)(178)));
			this.gradientPanel2.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
			this.gradientPanel2.HorizontalScroll = false;
			this.gradientPanel2.InnerShadow = false;
			this.gradientPanel2.Location = new System.Drawing.Point(8, 8);
			this.gradientPanel2.Name = "gradientPanel2";
			this.gradientPanel2.ShadowAnchors = System.Windows.Forms.AnchorStyles.None;
			this.gradientPanel2.ShadowStyle = Bradanor.SA.Gui.ShadowStyle.BottomRight;
			this.gradientPanel2.ShowShadow = true;
			this.gradientPanel2.Size = new System.Drawing.Size(184, 64);
			this.gradientPanel2.StartColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(229)), ((System.Byte)(178)));
			this.gradientPanel2.TabIndex = 43;
			this.gradientPanel2.VerticalScroll = false;
			// 
			// leftBtn
			// 
			this.leftBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.leftBtn.BackColor = System.Drawing.Color.Transparent;
			this.leftBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.leftBtn.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.leftBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.leftBtn.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(98)), ((System.Byte)(139)), ((System.Byte)(48)));
			this.leftBtn.Location = new System.Drawing.Point(16, 32);
			this.leftBtn.Name = "leftBtn";
			this.leftBtn.Size = new System.Drawing.Size(160, 24);
			this.leftBtn.TabIndex = 45;
			this.leftBtn.Text = "Left";
			this.leftBtn.CheckedChanged += new System.EventHandler(this.rightBtn_CheckedChanged);
			// 
			// rightBtn
			// 
			this.rightBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.rightBtn.BackColor = System.Drawing.Color.Transparent;
			this.rightBtn.Checked = true;
			this.rightBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.rightBtn.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.rightBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.rightBtn.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(98)), ((System.Byte)(139)), ((System.Byte)(48)));
			this.rightBtn.Location = new System.Drawing.Point(16, 8);
			this.rightBtn.Name = "rightBtn";
			this.rightBtn.Size = new System.Drawing.Size(160, 24);
			this.rightBtn.TabIndex = 44;
			this.rightBtn.TabStop = true;
			this.rightBtn.Text = "Right";
			this.rightBtn.CheckedChanged += new System.EventHandler(this.rightBtn_CheckedChanged);
			// 
			// allCheckBox
			// 
			this.allCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.allCheckBox.BackColor = System.Drawing.Color.Transparent;
			this.allCheckBox.Checked = true;
			this.allCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.allCheckBox.Cursor = System.Windows.Forms.Cursors.Hand;
			this.allCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.allCheckBox.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.allCheckBox.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(98)), ((System.Byte)(139)), ((System.Byte)(48)));
			this.allCheckBox.Location = new System.Drawing.Point(8, 160);
			this.allCheckBox.Name = "allCheckBox";
			this.allCheckBox.Size = new System.Drawing.Size(184, 24);
			this.allCheckBox.TabIndex = 44;
			this.allCheckBox.Text = "All layers";
			// 
			// RotatorSlider
			// 
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(229)), ((System.Byte)(178)));
			this.Controls.Add(this.allCheckBox);
			this.Controls.Add(this.gradientPanel2);
			this.Controls.Add(this.gradientPanel1);
			this.EndColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(229)), ((System.Byte)(178)));
			this.Name = "RotatorSlider";
			this.Size = new System.Drawing.Size(200, 192);
			this.StartColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(229)), ((System.Byte)(178)));
			this.Load += new System.EventHandler(this.RotatorSlider_Load);
			this.VisibleChanged += new System.EventHandler(this.RotatorSlider_VisibleChanged);
			this.gradientPanel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.freeBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btn270)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btn180)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btn90)).EndInit();
			this.gradientPanel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.leftBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rightBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.allCheckBox)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		public bool LeftDirection
		{
			// False means rightBtn, the initially checked direction, is in effect.
			get {return this.leftBtn.Checked;}
		}

		public bool AllLayers
		{
			// Starts true because allCheckBox is created checked, and hiding the panel leaves it
			// as it is.
			get {return this.allCheckBox.Checked;}
		}

		/// <summary>
		/// Presets take precedence in the order 90, 180, 270. With none checked, the spin value is
		/// used, so Free with 45 typed gives 45.
		/// </summary>
		public float Angle
		{
			get 
			{
				if (this.btn90.Checked)
				{
					return 90;
				}
				else if (this.btn180.Checked)
				{
					return 180;
				}
				else if (this.btn270.Checked)
				{
					return 270;
				}
				else
				{
					// degreeSpin allows -10000 to 10000, so Free can yield values beyond one turn,
					// such as -450 or 720.
					return Convert.ToSingle(this.degreeSpin.Value);
				}
			}
		}

		public void Localize(Localizer localizer)
		{
			// With no localizer, the designer texts and default images stay.
			if (localizer == null) return;
			
			// Each spin arrow gets three skins, normal, active and pressed, keyed by the same
			// node.
			this.degreeSpin.upBtn.NormalSkin = localizer.GetImage(XmlNodes.ArrowU2);
			this.degreeSpin.upBtn.ActiveSkin = localizer.GetImage(XmlNodes.ArrowU2,XmlAttributes.ActiveSkin);
			this.degreeSpin.upBtn.PressedSkin = localizer.GetImage(XmlNodes.ArrowU2,XmlAttributes.PressedSkin);

			this.degreeSpin.downBtn.NormalSkin = localizer.GetImage(XmlNodes.ArrowD2);
			this.degreeSpin.downBtn.ActiveSkin = localizer.GetImage(XmlNodes.ArrowD2,XmlAttributes.ActiveSkin);
			this.degreeSpin.downBtn.PressedSkin = localizer.GetImage(XmlNodes.ArrowD2,XmlAttributes.PressedSkin);

			// leftBtn reads LeftBrShift2 where the other buttons use keys without a digit.
			this.rightBtn.Text = localizer.GetString(XmlNodes.RightBrShift);
			this.leftBtn.Text = localizer.GetString(XmlNodes.LeftBrShift2);
			this.freeBtn.Text = localizer.GetString(XmlNodes.FreeBrShift);
			this.allCheckBox.Text = localizer.GetString(XmlNodes.AllLayers);

			// One texture serves both panels and the background.
			this.gradientPanel1.TextureImage = this.gradientPanel2.TextureImage = this.BackgroundImage = localizer.GetImage(XmlNodes.MainPanel,XmlAttributes.Texture8);
		}

		/// <summary>
		/// Shared by the presets and the direction buttons. Unchecking a radio button also fires
		/// CheckedChanged, so only the newly checked sender raises, giving one event per switch.
		/// </summary>
		private void rightBtn_CheckedChanged(object sender, System.EventArgs e)
		{
			// The cast expects every sender wired here to be a RadioButton.
			if (this.Visible && ((RadioButton)sender).Checked)
			{
				this.OnTuningChanged(new EventArgs());
			}
		}

		/// <summary>
		/// Also wired to degreeSpin.ValueChanged, so state is read from freeBtn rather than from
		/// the sender.
		/// </summary>
		private void freeBtn_CheckedChanged(object sender, System.EventArgs e)
		{
			// Runs even while hidden, so the spin follows freeBtn: when freeBtn is unchecked the
			// spin is disabled.
			this.degreeSpin.Enabled =freeBtn.Checked;
			if (this.Visible && this.freeBtn.Checked)
			{
				this.OnTuningChanged(new EventArgs());
			}
		}

		/// <summary>
		/// Resets the angle to Free with 0. The panel is already hidden, so the handlers raise
		/// nothing. Direction and all-layers keep their values.
		/// </summary>
		private void RotatorSlider_VisibleChanged(object sender, System.EventArgs e)
		{
			if (!this.Visible)
			{
				this.btn90.Checked = false;
				this.btn180.Checked = false;
				this.btn270.Checked = false;
				this.freeBtn.Checked = true;
				// freeBtn is checked before the value reset, so degreeSpin is enabled again when
				// it returns to 0.
				this.degreeSpin.Value = 0;
			}
		}

		/// <summary>
		/// Wired to Load but empty; all setup happens in the constructor.
		/// </summary>
		private void RotatorSlider_Load(object sender, System.EventArgs e)
		{

		}



	}
}
