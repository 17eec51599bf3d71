/*
 * A user control that hosts a print wizard filling its area, hands it the work area, and forwards
 * the wizard's close event to its own subscribers. Localize sets the panel description and
 * background image, then localizes the wizard. Hiding the panel returns the wizard to its first
 * page, and each visibility change refreshes the wizard's animation flag from the options panel.
 */
using System;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using Bradanor.SA.IO;
using Bradanor.SA.Print;
using Bradanor.SA.Core;

namespace Bradanor.SA.Panels
{
	/// <summary>
	/// Summary description for PrintPanel.
	/// </summary>
	public class PrintPanel : System.Windows.Forms.UserControl, ILocalizable
	{
		private Bradanor.SA.Print.PrintWizard printWizard;
		private Bradanor.SA.Core.WorkArea workArea;

		private System.ComponentModel.IContainer components =
			null;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="workArea">更新するWorkAreaを指定する。</param>
		public PrintPanel(WorkArea workArea)
		{
			// This must run first, because printWizard is created inside InitializeComponent and
			// the next lines use it.
			this.InitializeComponent();
			this.workArea = workArea;
			this.printWizard.WorkArea = workArea;

			// These styles send background drawing through the paint cycle into an off-screen
			// buffer, so the tiled image from OnPaintBackground does not flicker.
			this.SetStyle(ControlStyles.UserPaint, true);
			this.SetStyle(ControlStyles.DoubleBuffer, true);
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			this.UpdateStyles();
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing && this.components != null)
				this.components.Dispose();

			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.printWizard = new Bradanor.SA.Print.PrintWizard();
			this.SuspendLayout();	

			this.printWizard.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top | AnchorStyles.Bottom;
			this.printWizard.AnimationSwitch = true;
			this.printWizard.Location = new System.Drawing.Point(0, 0);
			this.printWizard.Name = "printWizard";
			this.printWizard.NextActivePage = 0;
			this.printWizard.Size = new System.Drawing.Size(216, 504);
			this.printWizard.TabIndex = 1;

			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(229)), ((System.Byte)(178)));

			this.Controls.Add(this.printWizard);
			this.Name = "PrintPanel";
			this.Size = new System.Drawing.Size(216, 504);
			this.VisibleChanged += new System.EventHandler(this.PrintPanel_VisibleChanged);
			this.Load += new System.EventHandler(this.PrintPanel_Load);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// 現在のオブジェクトを、指定した言語に対応させる。
		/// </summary>
		/// <param name="localizer"></param>
		public void Localize(Localizer localizer)
		{
			try
			{
				// A null localizer leaves the text and image unchanged.
				if(localizer == null)
					return;

				localizer.Description = localizer.GetString(XmlNodes.PrintPanel);
				this.BackgroundImage = localizer.GetImage(XmlNodes.Back2, XmlAttributes.Bitmap);

				this.printWizard.Localize(localizer);
			}
			catch(System.Exception ex)
			{
				throw ex;
			}
		}

		#region ウィザードを終了させるためのイベント
		/// <summary>
		/// CloseWizardイベントを起こさせるハンドラを指定する。
		/// </summary>
		public delegate void CloseWizardHandler(object sender, EventArgs e);
		public event CloseWizardHandler CloseWizard;

		/// <summary>
		/// CloseWizardイベントを発生させるためのメソッド。
		/// </summary>
		protected virtual void OnCloseWizardEvent(EventArgs e)
		{
			// CloseWizardイベントがnullでないことを確認する。
			if(this.CloseWizard != null)
				this.CloseWizard(this, e);
		}

		private void PrintPanel_Load(object sender, System.EventArgs e)
		{
			// The wizard's event is only hooked on Load, so any close raised before the panel
			// loads is not forwarded.
			this.printWizard.CloseWizard +=new Bradanor.SA.Print.PrintWizard.CloseWizardHandler(printWizard_CloseWizard);
		}

		private void printWizard_CloseWizard(object sender, EventArgs e)
		{
			OnCloseWizardEvent(e);
		}
		#endregion

		private void PrintPanel_VisibleChanged(object sender, System.EventArgs e)
		{
			// When the panel is hidden, the wizard is reset, so the next showing starts at page 0.
			if(!base.Visible)
				this.printWizard.NextActivePage = 0;

			this.printWizard.AnimationSwitch = OptionsPanel.Instance.GradientSwitchFlag;
		}

		protected override void OnPaintBackground(PaintEventArgs pe)
		{
			// Without an image, the control falls back to the default background fill.
			if(this.BackgroundImage == null)
			{
				base.OnPaintBackground(pe);
				return;
			}

			// 背景画像
			using(TextureBrush brush = new TextureBrush(this.BackgroundImage, System.Drawing.Drawing2D.WrapMode.TileFlipXY))
			{
				// 背景を埋める。
				pe.Graphics.FillRectangle(brush, this.DisplayRectangle);
			}
		}
	}
}
