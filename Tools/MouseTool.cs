using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using Bradanor.SA.Core;

namespace Bradanor.SA.Tools
{
	/// <summary>
	/// Provide methods for handling common mouse move event.
	/// </summary>
	public partial class MouseTool : IDisposable
	{
		#region Constructors and Destructors

		/// <summary>
		/// Sets and estabilish mouse event handlers.
		/// </summary>
		public MouseTool()
		{
			// Every tool hooks the single shared work area, so Dispose must unhook the same three
			// handlers or a replaced tool keeps reacting to the mouse.
			WorkArea WA = WorkArea.Instance;
			WA.MouseDown += new MouseEventHandler(this.ToolMouseDown);
			WA.MouseUp += new MouseEventHandler(this.ToolMouseUp);
			WA.MouseMove += new MouseEventHandler(this.ToolMouseMove);
			this.m_toolCenter = Point.Empty;
			this.m_prevPoint = Point.Empty;
			// Layers stay locked while a tool is active; this constructor never unlocks them.
			WA.LockLayers = true;
		}

		#endregion // Constructors and Destructors

		#region IDisposable Members

		/// <summary>
		/// Unsubscribe from mouse event handlers.
		/// </summary>
		public void Dispose()
		{
			WorkArea WA = WorkArea.Instance;
			// Removing a freshly built delegate works because delegates compare equal by target
			// and method, so the handler added in the constructor is removed.
			WA.MouseDown -= new MouseEventHandler(this.ToolMouseDown);
			WA.MouseUp -= new MouseEventHandler(this.ToolMouseUp);
			WA.MouseMove -= new MouseEventHandler(this.ToolMouseMove);
		}

		#endregion // IDisposable Members

		#region Event Handling

		/// <summary>
		/// Resets the tool's action center and releases the mouse capture.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected virtual void ToolMouseUp(object sender, MouseEventArgs e)
		{
			// Point.Empty doubles as the "not started" marker, so a drag whose center is exactly
			// (0,0) counts as not started.
			this.m_toolCenter = Point.Empty;
			WorkArea.Instance.Capture = false;
		}

		#endregion // Event Handling

		#region Properties

		/// <summary>
		/// Gets a value indicating whether tool is currently working.
		/// </summary>
		protected bool ToolStarted
		{
			// True only between mouse down and mouse up, since mouse up resets the center to
			// Point.Empty.
			get { return !this.m_toolCenter.IsEmpty; }
		}

		#endregion // Properties

		#region Protected Members

		/// <summary>
		/// Stores current tool's action center in the active layer's image pixels.
		/// </summary>
		protected Point m_toolCenter;
		/// <summary>
		/// Stores previous tool's action center.
		/// </summary>
		protected Point m_prevPoint;

		#endregion // Protected Members
	}
}
