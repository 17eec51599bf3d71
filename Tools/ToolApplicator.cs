/*
 * Defines the event arguments for tool changes and a component that keeps a single current editing
 * tool. Setting CurrentTool disposes the previous tool object through RemoveTool, builds the
 * object for the new value and raises ToolChanged with both. Tools handed the manager raise
 * ToolPropertyChanged through it. The most recently constructed manager is kept in a static field,
 * and the manager listens for layer removal on the shared work area so it can fall back to no tool
 * once the last layer is gone.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Bradanor.SA.Core;
using Bradanor.SA.IO;

namespace Bradanor.SA.Tools
{
	/// <summary>
	/// The class intented for using in toolschangedhandler.
	/// </summary>
	public class ToolChangedEventArgs : EventArgs
	{
		/// <summary>
		/// The tool value that was chosen, paired with the object created for it; ToolObject is
		/// null for Tool.None.
		/// </summary>
		public readonly Tool Tool;
		public readonly IToolApplicator ToolObject;

		public ToolChangedEventArgs(Tool tool, IToolApplicator toolObject)
		{
			this.Tool = tool;
			this.ToolObject = toolObject;
		}
	}

	/// <summary>
	/// The main component for this app.
	/// </summary>
	public class ToolsManager : System.ComponentModel.Component
	{
		private System.ComponentModel.Container components = null;

		#region members
		/// <summary>
		/// Current tool.
		/// </summary>
		private Tool m_eCurrentTool;
		/// <summary>
		/// The reference to the tool class.
		/// </summary>
		private IToolApplicator m_toolObject;
		/// <summary>
		/// The current chosen color.
		/// </summary>
		private Color m_curColor;
		#endregion

		#region delegates
		public delegate void ToolChangedHandler(object sender, ToolChangedEventArgs args);
		public delegate void ToolPropertyChangedHandler(object sender, ToolChangedEventArgs args);
		#endregion

		#region events
		private event ToolChangedHandler toolChangedEvent;
		private event ToolPropertyChangedHandler toolPropertyChangedEvent;
		#endregion

		#region create_destroy
		public ToolsManager(System.ComponentModel.IContainer container)
		{
			// Each constructor overwrites the static instance, so Instance returns whichever
			// manager was built last.
			ToolsManager.instance = this;
			container.Add(this);
			InitializeComponent();
			this.m_eCurrentTool = Tool.None;
			this.m_toolObject = null;

			this.SelectedColor = Color.White;
		}

		public ToolsManager()
		{
			ToolsManager.instance = this;
			InitializeComponent();
			this.m_eCurrentTool = Tool.None;
			this.m_toolObject = null;

			this.SelectedColor = Color.White;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}

				// Uses the same condition under which InitializeComponent subscribed, so the
				// handler is removed only where it was added.
				if (!this.DesignMode && WorkArea.Instance != null)
				{
					WorkArea.Instance.LayerRemoved -= new EventHandler(this.workArea_LayerRemoved);
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Creates the component container and hooks layer removal when a work area exists outside
		/// design mode.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();

			if (!this.DesignMode && WorkArea.Instance != null)
			{
				WorkArea.Instance.LayerRemoved += new EventHandler(this.workArea_LayerRemoved);
			}
		}
		#endregion

		/// <summary>
		/// Singleton implementation
		/// </summary>
		private static ToolsManager instance = null;
		/// <summary>
		/// Settable, so callers can replace or clear the shared manager; both constructors also
		/// assign it.
		/// </summary>
		public static ToolsManager Instance
		{
			get
			{
				return instance;
			}
			set
			{
				instance = value;
			}
		}

		#region properties & operations
		/// <summary>
		/// Hidden from the property grid; it holds the object built for CurrentTool, or null.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public IToolApplicator ToolObject
		{
			get
			{
				return this.m_toolObject;
			}
		}

		[System.ComponentModel.DefaultValue(Tool.None)]
		public Tool CurrentTool
		{
			get
			{
				return this.m_eCurrentTool;
			}
			set
			{
				// A change is applied only when the value differs, a work area exists, and either
				// layers exist or the request is Tool.None; choosing Zoom with no layers is
				// ignored and no event fires.
				if (this.m_eCurrentTool != value && WorkArea.Instance != null &&
					(WorkArea.Instance.HasLayers || value == Tool.None))
				{
					// The old tool is disposed before the new one is built, so its event handlers
					// are detached before the new tool subscribes.
					this.RemoveTool();
					this.m_eCurrentTool = value;

					// Each case builds a new tool object, whose constructor subscribes to work
					// area events itself; None, or any value not listed, leaves ToolObject null.
					switch (this.CurrentTool)
					{
						case Tool.Rotator:
							this.m_toolObject = new Bradanor.SA.Tools.Rotator();
							break;
						case Tool.Zoom:
							this.m_toolObject = new Bradanor.SA.Tools.Zoomer();
							break;
						case Tool.LayerBind:
							this.m_toolObject = new LayerBinder();
							break;
						case Tool.HairColor:
							this.m_toolObject = new BrandColorer(this);
							break;
						case Tool.Color:
							this.m_toolObject = new Bradanor.SA.Tools.Colourer(this);
							break;
						case Tool.Cleaner:
							this.m_toolObject = new Bradanor.SA.Tools.Cleaner();
							break;
						case Tool.Dyer:
							this.m_toolObject = new Bradanor.SA.Tools.Dyer();
							break;
						case Tool.Brush:
							this.m_toolObject = new Bradanor.SA.Tools.Brush();
							break;
						case Tool.Diffuser:
							this.m_toolObject = new Bradanor.SA.Tools.Diffuser();
							break;
						case Tool.FreeFormer:
							this.m_toolObject = new Bradanor.SA.Tools.FreeFormer();
							break;
						case Tool.Comb:
							this.m_toolObject = new Bradanor.SA.Tools.Comb();
							break;
						case Tool.Scissors:
							this.m_toolObject = new Bradanor.SA.Tools.Scissor();
							break;
						case Tool.WorkAreaBinder:
							this.m_toolObject = new Bradanor.SA.Tools.WorkAreaBinder(this);
							break;
						case Tool.Shiner:
							this.m_toolObject = new Bradanor.SA.Tools.Shiner();
							break;
						case Tool.Colorizer:
							this.m_toolObject = new Bradanor.SA.Tools.Colorizer();
							break;
						case Tool.Dropper:
							this.m_toolObject = new Bradanor.SA.Tools.Dropper(this);
							break;
						case Tool.None:
							break;
					}
					// Raised after the new object exists, so handlers can read it from the
					// arguments.
					this.OnToolChangedEvent(new ToolChangedEventArgs(value, this.m_toolObject));
				}
			}
		}

		public Color SelectedColor
		{
			get{return m_curColor;}
			set{m_curColor = value;}
		}
		#endregion

		#region events
		public event ToolChangedHandler ToolChanged
		{
			add
			{
				// Subscription changes are serialized on this instance's lock.
				lock(this)
				{
					toolChangedEvent += value;
				}
			}
			remove
			{
				lock(this)
				{
					toolChangedEvent -= value;
				}
			}
		}

		public virtual void OnToolChangedEvent(ToolChangedEventArgs args)
		{
			// Handlers run only if at least one is subscribed.
			if (toolChangedEvent != null)
			{
				toolChangedEvent(this, args);
			}
		}

		public event ToolPropertyChangedHandler ToolPropertyChanged
		{
			add
			{
				lock(this)
				{
					toolPropertyChangedEvent += value;
				}
			}
			remove
			{
				lock(this)
				{
					toolPropertyChangedEvent -= value;
				}
			}
		}

		public virtual void OnToolPropertyChangedEvent(ToolChangedEventArgs args)
		{
			if (toolPropertyChangedEvent != null)
			{
				toolPropertyChangedEvent(this, args);
			}
		}
		#endregion

		#region event handlers

		#region layer event handlers

		/// <summary>
		/// Runs on every layer removal; only removing the last layer switches the tool to None,
		/// which also disposes the active tool object.
		/// </summary>
		private void workArea_LayerRemoved(object sender, EventArgs e)
		{
			if (!WorkArea.Instance.HasLayers)
				this.CurrentTool = Tool.None;
		}

		#endregion

		#endregion

		#region remove tool
		protected void RemoveTool()
		{
			if (this.m_toolObject != null)
			{
				this.m_toolObject.Dispose();
				this.m_toolObject = null;
				WorkArea.Instance.Invalidate();
			}
			// Layer locking and the cursor are reset even when no tool object existed;
			// WorkAreaBinder, for one, sets LockLayers to true.
			WorkArea.Instance.LockLayers = false;
			WorkArea.Instance.Cursor = Cursors.Default;
		}
		#endregion
	}
}
