using System;
using System.Drawing;
using System.Windows.Forms;

using Bradanor.SA.Core;

namespace Bradanor.SA.Tools
{
	/// <summary>
	/// Used for picking color from the bitmap.
	/// </summary>
	public class Dropper : MouseTool, IToolApplicator, IDisposable
	{
		#region Constructors and Destructors
		
		/// <summary>
		/// Initializes an object with the specified tool owner.
		/// </summary>
		/// <param name="toolManager">An owner tool manager.</param>
		public Dropper(ToolsManager toolManager)
		{
			this.m_toolOwner = toolManager;
			this.m_selColor = Color.Empty;
			
			WorkArea.Instance.Cursor = new Cursor(this.GetType(), "dropper.cur");
		}

		#endregion // Constructors and Destructors
	
		#region Properties
		
		/// <summary>
		/// Gets the color value which is represented
		/// </summary>
		public Color Color
		{
			get { return this.m_selColor; }
		}

		/// <summary>
		/// Gets a value indicating whether dropper is currently operating.
		/// </summary>
		public bool DropperStarted
		{
			get { return this.ToolStarted; }
		}

		#endregion // Properties

		#region Event Handling

		/// <summary>
		/// Initializes an object values to their defaults.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected override void ToolMouseDown(object sender, MouseEventArgs e)
		{
			base.ToolMouseDown(sender, e);

			WorkArea WA = WorkArea.Instance;
			if(WA.HasActiveLayer) 
			{
				// The sampled point is shifted 15 left and 4 down from the mouse, to line up with
				// the cursor's hot spot in dropper.cur.
				this.m_toolCenter.Offset(-15, 4);
				Update();
				// Only the shifted center is checked against the image size in Update; points
				// outside the image are ignored.
				this.m_prevPoint = this.m_toolCenter;
			}
		}

		/// <summary>
		/// Checks for tool to work.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected override void ToolMouseMove(object sender, MouseEventArgs e)
		{
			base.ToolMouseMove(sender, e);
			
			WorkArea WA = WorkArea.Instance;
			if (WA.HasActiveLayer && this.ToolStarted)
			{
				this.m_toolCenter.Offset(-15, 4);
				Update();
				this.m_prevPoint = this.m_toolCenter;
			}
		}

		/// <summary>
		/// Finalize the tool's action.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected override void ToolMouseUp(object sender, MouseEventArgs e)
		{
			base.ToolMouseUp(sender, e);
			
			// Mouse up raises the change event again even if no pixel was picked, so m_selColor
			// may still be Color.Empty.
			this.m_toolOwner.OnToolPropertyChangedEvent(new ToolChangedEventArgs(Tool.Dropper, this));
		}

		#endregion // Event Handling

		#region IDisposable Members

		/// <summary>
		/// Releases all allocated resources.
		/// </summary>
		public new void Dispose()
		{
			base.Dispose();
		}

		#endregion // IDisposable Members

		#region IToolApplicator Members
		
		/// <summary>
		/// Updates the bitmap with pixel's color under pointer.
		/// </summary>
		public void Update() 
		{
			WorkArea WA = WorkArea.Instance;
			// m_toolCenter is in PaintImage pixels, so it is tested against PaintImage's size.
			if (WA.HasActiveLayer && this.m_toolOwner != null && 
				this.m_toolCenter.X >= 0 && this.m_toolCenter.X < WA.ActiveLayer.PaintImage.Width &&
				this.m_toolCenter.Y >= 0 && this.m_toolCenter.Y < WA.ActiveLayer.PaintImage.Height) 
			{
				this.m_selColor = ((Bitmap)WA.ActiveLayer.PaintImage).GetPixel(this.m_toolCenter.X, this.m_toolCenter.Y);
				this.m_toolOwner.OnToolPropertyChangedEvent(new ToolChangedEventArgs(Tool.Dropper, this));
			}
		}

		#endregion // IToolApplicator Members

		#region Private Members

		private Color m_selColor;
		private ToolsManager m_toolOwner;

		#endregion // Private Members
	}
}
