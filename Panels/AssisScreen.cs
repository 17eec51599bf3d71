/*
 * Shows a borderless form, hidden from the taskbar, whose background image comes from a localizer
 * and whose size follows that image. On each size change the form is clipped to a rounded
 * rectangle and centred on the shared work area, or stretched to the work area's width or height
 * when it doesn't fit.
 */
using System; 
using System.Windows.Forms;
using System.Drawing;
using Bradanor.SA;
using Bradanor.SA.Core;
using Bradanor.SA.IO;

namespace Bradanor.SA.Panels
{
	/// <summary>
	/// Summary description for AssisScreen.
	/// </summary>
	public class AssisScreen : Form, ILocalizable
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public AssisScreen()
		{	 
			//
			// Required for Windows Form Designer support
			//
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(AssisScreen));
			
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = new System.Drawing.Size(320, 128);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "AssisScreen";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "AssisScreen";
			this.SizeChanged += new System.EventHandler(this.AssisScreen_SizeChanged);
		}
		#endregion

		#region ILocalizable Members

		public void Localize(Localizer localizer)
		{
			try 
			{				
				if(localizer == null)
					return;

				this.BackgroundImage = localizer.GetImage(XmlNodes.Frame);

				// Setting Size raises SizeChanged, which reshapes and recentres the form.
				if(this.BackgroundImage != null)
					Size = BackgroundImage.Size;
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}
		#endregion

		#region Event Handlers

		private void AssisScreen_SizeChanged(object sender, System.EventArgs e)
		{
			// Tag guards against re-entry: assigning Width or Height below raises SizeChanged
			// again, and the non-null Tag makes that nested call skip.
			if(Width != 0 && Height != 0 && this.Tag == null)
			{
				IntPtr rgn = NativeMethods.CreateRoundRectRgn(0,0,Width,Height,10,10);

				this.Region = System.Drawing.Region.FromHrgn(rgn);
				NativeMethods.DeleteObject(rgn);
				this.Tag = "";
        
				WorkArea work = WorkArea.Instance;
        
				if(work != null)
				{
					// For example, a work width of 800 and a form width of 320 give Left =
					// Parent.Left + 240.
					if(Width < work.Width) Left = work.Parent.Left + (work.Width - Width) / 2;					
					else 
					{
						Left = work.Parent.Left;
						Width = work.Width;
					}

					if(Height < work.Height) Top = work.Top + (work.Height - Height) / 2;					
					else
					{
						Top = work.Top;
						Height = work.Height;
					}
				}

				// Clearing Tag lets the next outside resize reshape the form again.
				this.Tag = null;
			}
		}

		#endregion
	}
}
