/*
 * Shows a borderless, rounded progress window that starts an optional worker thread once it loads.
 * The worker reports through Progress and checks CancelPressed, while the Cancel button only
 * raises that flag. Localize can replace the button's skins and caption.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Bradanor.SA.Core;
using Bradanor.SA.IO;


namespace Bradanor.SA.Gui
{
	public class ProgressDlg : Form, ILocalizable
	{
		private SkinProgressBar progressBar;
		private SkinButton cancelBtn;

		private System.ComponentModel.Container components = null;
		private GradientPanel gradientPanel;

		/// <summary>
		/// Started in the Load handler, so callers pass it unstarted; starting a thread twice
		/// throws ThreadStateException.
		/// </summary>
		private Thread m_thread;
		private bool m_bCancelPressed;

		public ProgressDlg()
		{
			InitializeComponent();
			m_thread = null;
			m_bCancelPressed = false;
		}

		public ProgressDlg(Thread thread)
		{
			InitializeComponent();
			m_thread = thread;
			m_bCancelPressed = false;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ProgressDlg));
			this.gradientPanel = new Bradanor.SA.Gui.GradientPanel();
			this.progressBar = new Bradanor.SA.Gui.SkinProgressBar();
			this.cancelBtn = new Bradanor.SA.Gui.SkinButton();
			this.gradientPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// gradientPanel
			// 
			this.gradientPanel.Caption = null;
			this.gradientPanel.Controls.Add(this.progressBar);
			this.gradientPanel.Controls.Add(this.cancelBtn);
			this.gradientPanel.CornerRadius = 10;
			this.gradientPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gradientPanel.EndColor = System.Drawing.Color.Transparent;
			this.gradientPanel.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
			this.gradientPanel.HorizontalScroll = false;
			this.gradientPanel.InnerShadow = false;
			this.gradientPanel.Location = new System.Drawing.Point(0, 0);
			this.gradientPanel.Name = "gradientPanel";
			this.gradientPanel.ShadowAnchors = System.Windows.Forms.AnchorStyles.None;
			this.gradientPanel.ShadowStyle = Bradanor.SA.Gui.ShadowStyle.Render;
			this.gradientPanel.ShowShadow = true;
			this.gradientPanel.Size = new System.Drawing.Size(256, 80);
			this.gradientPanel.StartColor = System.Drawing.Color.Transparent;
			this.gradientPanel.TabIndex = 0;
			this.gradientPanel.TextureImage = ((System.Drawing.Image)(resources.GetObject("gradientPanel.TextureImage")));
			this.gradientPanel.VerticalScroll = false;
			// 
			// progressBar
			// 
			this.progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Top) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.progressBar.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(229)), ((System.Byte)(178)));
			this.progressBar.Caption = null;
			this.progressBar.CornerRadius = 10;
			this.progressBar.EndColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(229)), ((System.Byte)(178)));
			this.progressBar.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(66)), ((System.Byte)(114)), ((System.Byte)(0)));
			this.progressBar.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
			this.progressBar.HorizontalScroll = false;
			this.progressBar.InnerShadow = false;
			this.progressBar.Location = new System.Drawing.Point(8, 12);
			this.progressBar.Name = "progressBar";
			this.progressBar.ShadowAnchors = System.Windows.Forms.AnchorStyles.None;
			this.progressBar.ShadowStyle = Bradanor.SA.Gui.ShadowStyle.Render;
			this.progressBar.ShowShadow = true;
			this.progressBar.Size = new System.Drawing.Size(240, 28);
			this.progressBar.StartColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(229)), ((System.Byte)(178)));
			this.progressBar.TabIndex = 4;
			this.progressBar.Value = 100;
			this.progressBar.VerticalScroll = false;
			// 
			// cancelBtn
			// 
			this.cancelBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.cancelBtn.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(66)), ((System.Byte)(114)), ((System.Byte)(0)));
			this.cancelBtn.Location = new System.Drawing.Point(31, 49);
			this.cancelBtn.LockResize = false;
			this.cancelBtn.Name = "cancelBtn";
			this.cancelBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("cancelBtn.NormalSkin")));
			this.cancelBtn.ShowShadow = false;
			this.cancelBtn.Size = new System.Drawing.Size(194, 25);
			this.cancelBtn.TabIndex = 3;
			this.cancelBtn.Text = "Cancel";
			this.cancelBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.cancelBtn.Click += new System.EventHandler(this.cancelBtn_Click);
			// 
			// ProgressDlg
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(229)), ((System.Byte)(178)));
			this.ClientSize = new System.Drawing.Size(256, 80);
			this.ControlBox = false;
			this.Controls.Add(this.gradientPanel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "ProgressDlg";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Processing progress";
			this.Resize += new System.EventHandler(this.ProgressDlg_Resize);
			this.Load += new System.EventHandler(this.ProgressDlg_Load);
			this.gradientPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		private void ProgressDlg_Load(object sender, System.EventArgs e)
		{
			// With no thread the dialog opens and nothing drives it.
			if (m_thread != null)
				m_thread.Start();
		}

		private void cancelBtn_Click(object sender, System.EventArgs e)
		{
			// This only sets a flag the worker has to poll through CancelPressed; closing a modal
			// dialog comes from the button's DialogResult.
			m_bCancelPressed = true;
		}

		private void ProgressDlg_Resize(object sender, System.EventArgs e)
		{	 
		  // The window is clipped to a rounded rectangle of its current size, so the clip must be
		  // rebuilt on every resize or the corners would stay cut at the old size.
		  IntPtr hRgn = NativeMethods.CreateRoundRectRgn(0, 0, Width, Height, 10, 10);
		  // Region.FromHrgn does not take ownership of the GDI handle, which is why it is deleted
		  // right after the copy.
		  Region = Region.FromHrgn(hRgn);
		  NativeMethods.DeleteObject(hRgn);
		}

		/// <summary>
		/// Passes straight through to the bar, which the designer initialises to 100 before any
		/// update arrives.
		/// </summary>
		public int Progress
		{
			set
			{
				progressBar.Value = value;
			}
			get
			{
				return progressBar.Value;
			}
		}

		public bool CancelPressed
		{
			get
			{
				return m_bCancelPressed;
			}
		}
		
		public void Localize(Bradanor.SA.IO.Localizer localizer)
		{
			// A null localizer keeps the designer skin and "Cancel" caption.
			if(localizer==null)
				return;

			// All three skins come from the Button node; the attribute picks the active or pressed
			// variant over the default.
			cancelBtn.NormalSkin = localizer.GetImage(XmlNodes.Button);
			cancelBtn.ActiveSkin = localizer.GetImage(XmlNodes.Button, XmlAttributes.ActiveForeground);
			cancelBtn.PressedSkin = localizer.GetImage(XmlNodes.Button, XmlAttributes.PressedForeground);

			cancelBtn.Text = localizer.GetString(XmlNodes.Button);		
		}
	}
}
