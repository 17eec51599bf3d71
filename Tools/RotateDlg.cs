using System;
using System.Drawing;
using System.Windows.Forms;

using Bradanor.SA.IO;
using Bradanor.SA.Gui;
using Bradanor.SA.Core;

namespace Bradanor.SA.Tools
{
	/// <summary>
	/// Defines the form of the rotating window
	/// </summary>
	public class RotateDlg : System.Windows.Forms.Form, ILocalizable
	{
		private RotatorSlider rotatorSlider;
		private Bradanor.SA.Gui.SkinButton closeBtn;
		private System.Windows.Forms.ToolTip toolTip;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Set in Load and null before it, so no handler that uses these may run earlier.
		/// </summary>
		private ToolsManager toolsManager;
		private WorkArea workArea;

		/// <summary>
		/// Constructor 
		/// </summary>
		public RotateDlg()
		{
			// Required for Windows Form Designer support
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
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - when modifying the contents of this method,
		/// please do not modify the code in the editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager( typeof(RotateDlg) );
			this.rotatorSlider = new Bradanor.SA.Tools.RotatorSlider();
			this.closeBtn = new Bradanor.SA.Gui.SkinButton();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			((System.ComponentModel.ISupportInitialize)(this.closeBtn)).BeginInit();
			this.SuspendLayout();
			// 
			// rotatorSlider
			// 
			this.rotatorSlider.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(229)), ((System.Byte)(178)));
			this.rotatorSlider.CornerRadius = 10;
			this.rotatorSlider.Dock = System.Windows.Forms.DockStyle.Fill;
			this.rotatorSlider.EndColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(229)), ((System.Byte)(178)));
			this.rotatorSlider.Location = new System.Drawing.Point(0, 0);
			this.rotatorSlider.Name = "rotatorSlider";
			this.rotatorSlider.Size = new System.Drawing.Size(208, 232);
			this.rotatorSlider.StartColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(229)), ((System.Byte)(178)));
			this.rotatorSlider.TabIndex = 34;
			this.rotatorSlider.TuningChanged += new System.EventHandler(this.rotatorSlider_TuningChanged);
			// 
			// closeBtn
			// 
			this.closeBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.closeBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.closeBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.closeBtn.ForeColor = System.Drawing.Color.DarkGreen;
			this.closeBtn.Location = new System.Drawing.Point(8, 200);
			this.closeBtn.LockResize = false;
			this.closeBtn.Name = "closeBtn";
			this.closeBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("closeBtn.NormalSkin")));
			this.closeBtn.ShowPushing = true;
			this.closeBtn.ShowShadow = false;
			this.closeBtn.Size = new System.Drawing.Size(192, 24);
			this.closeBtn.TabIndex = 35;
			this.closeBtn.Text = "Close";
			this.closeBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.closeBtn.Click += new System.EventHandler(this.closeBtn_Click);
			this.closeBtn.MouseEnter += new System.EventHandler(this.closeBtn_MouseEnter);
			this.closeBtn.MouseLeave += new System.EventHandler(this.closeBtn_MouseLeave);
			this.closeBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.closeBtn_MouseDown);
			// 
			// toolTip
			// 
			this.toolTip.Active = false;
			// 
			// RotateDlg
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(229)), ((System.Byte)(178)));
			this.ClientSize = new System.Drawing.Size(208, 232);
			this.ControlBox = false;
			this.Controls.Add(this.closeBtn);
			this.Controls.Add(this.rotatorSlider);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "RotateDlg";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.SizeChanged += new System.EventHandler(this.RotateDlg_SizeChanged);
			this.Load += new System.EventHandler(this.RotateDlg_Load);
			this.Closed += new System.EventHandler(this.RotateDlg_Closed);
			((System.ComponentModel.ISupportInitialize)(this.closeBtn)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Set the 'Region' for the form when window size changes
		/// </summary>
		private void RotateDlg_SizeChanged(object sender, System.EventArgs e)
		{
			// Skip the region while the size is zero. A rounded region built on an empty rectangle
			// would leave nothing visible.
			if( this.Width != 0 && this.Height != 0) 
			{
				// The region is rebuilt on every resize so that the rounded shape always matches
				// the current client area.
				this.Region = NativeMethods.CreateRoundRectRgn( this.ClientRectangle, (int)7, (int)7 );
			}
		}

		#region ILocalizable Members
		/// <summary>
		/// Handle localization in runtime
		/// </summary>
		public void Localize(Localizer localizer)
		{
			try
			{
				// With no localizer, the designer's default text and images stay in place.
				if( localizer == null )
				{
					return;
				}
			
				this.closeBtn.NormalSkin = localizer.GetImage( XmlNodes.X_RotatingDialog_CloseButton );
                this.closeBtn.ActiveSkin = localizer.GetImage( XmlNodes.X_RotatingDialog_CloseButton, XmlAttributes.X_HL_ActiveImage);
                this.closeBtn.PressedSkin = localizer.GetImage( XmlNodes.X_RotatingDialog_CloseButton, XmlAttributes.X_HL_PressedImage );
				this.closeBtn.Text = localizer.GetString( XmlNodes.X_RotatingDialog_CloseButton ); 
                this.toolTip.SetToolTip( this.closeBtn, localizer.GetHint( XmlNodes.X_RotatingDialog_CloseButton ) );

				this.rotatorSlider.Localize( localizer );
			}
			catch( Exception ex)
			{
				throw( ex );
			}
		}

		#endregion

		/// <summary>
		/// When slider tuning changes, update the layers.
		/// If the switch of 'AllLayers' is checked, update all the layers, or update the current layer
		/// </summary>
		private void rotatorSlider_TuningChanged(object sender, EventArgs e)
		{
			// Selecting Rotator first is assumed by the cast below. A ToolChanged for Rotator
			// leaves this dialog open, because toolsManager_ToolChanged closes it only for other
			// tools.
			toolsManager.CurrentTool = Tool.Rotator;
			Rotator rotateTool = toolsManager.ToolObject as Rotator;
			rotateTool.AllLayers = this.rotatorSlider.AllLayers;
			// Left direction negates the slider angle, so 30 to the left becomes -30 and 30 to the
			// right stays 30.
			rotateTool.Angle = this.rotatorSlider.LeftDirection?(-this.rotatorSlider.Angle):(this.rotatorSlider.Angle);												   
			rotateTool.Update();
		}

		/// <summary>
		/// Initialize when loading
		/// </summary>
		private void RotateDlg_Load(object sender, System.EventArgs e)
		{
			workArea = WorkArea.Instance;
			toolsManager = ToolsManager.Instance;
			toolsManager.ToolChanged += new ToolsManager.ToolChangedHandler(this.toolsManager_ToolChanged);
		}

		/// <summary>
		/// When the working tool is changed to other tool, close the window
		/// </summary>
		private void toolsManager_ToolChanged(object sender, ToolChangedEventArgs args)
		{
			if( this.Visible == true && args.Tool != Tool.Rotator )
			{
				this.Close();
			}
		}

		/// <summary>
		/// Remove the event 'toolsManager_ToolChanged' because the window will be destoryed
		/// </summary>
		private void RotateDlg_Closed(object sender, System.EventArgs e)
		{
			// A new delegate with the same target and method removes the one added in Load.
			// Without this, the ToolsManager singleton would keep a reference to the closed form.
			toolsManager.ToolChanged -= new ToolsManager.ToolChangedHandler(this.toolsManager_ToolChanged);
		}

		#region Event handle for the 'Close' button
		/// <summary>
		/// Close the window and switch the working tool to 'Tool.None'
		/// </summary>
		private void closeBtn_Click(object sender, System.EventArgs e)
		{
			// The window is closed before the tool becomes None. This way the None change does not
			// have to go through toolsManager_ToolChanged to close it.
			this.Close();
			toolsManager.CurrentTool = Tool.None;
		}

		/// <summary>
		/// Hide the hint while clicking the button, the hint will hide because of the
		/// dialog being deactived. So, we need to control it manually
		/// </summary>
		private void closeBtn_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if( this.Owner != null && this.Owner is IActionNotify )
				((IActionNotify)this.Owner).HideHint();
		}

		/// <summary>
		/// Show the hint when the mouse moves into the button
		/// </summary>
		private void closeBtn_MouseEnter(object sender, System.EventArgs e)
		{
			if( this.Owner != null && this.Owner is IActionNotify )
				((IActionNotify)this.Owner).ShowHint( toolTip.GetToolTip( sender as Control ) );
		}

		/// <summary>
		/// Hide the hint when the mouse moves away from the button
		/// </summary>
		private void closeBtn_MouseLeave(object sender, System.EventArgs e)
		{
			if( this.Owner != null && this.Owner is IActionNotify )
				((IActionNotify)this.Owner).HideHint();
		}
		#endregion
	}
}
