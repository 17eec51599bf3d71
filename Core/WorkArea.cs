using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Bradanor.SA.IO;

namespace Bradanor.SA.Core
{
	/// <summary>
	/// The canvas: holds the layers of the project and paints them bottom to top. Layers keep
	/// their rectangles in work-area (client) coordinates; the project (WorkAreaInfo, LayerInfo)
	/// keeps layer coordinates, whose origin lies at the centre of the client area moved by the
	/// scroll offsets, scaled by the zoom.
	/// </summary>
	public class WorkArea : UserControl, ILayerOwner
	{
		#region Delegates

		public delegate void ActiveLayerChangedHandler(object sender, EventArgs args);
		public delegate void LayerDisplayRectChangedHandler(object sender, LayerDisplayRectChangedEventArgs args);
		public delegate void LayerResizeHandler(object sender, LayerEventArgs args);
		public delegate void LayerInfoChangedHandler(object sender, LayerEventArgs args);
		public delegate void ScrollHandler(object sender, EventArgs e);
		public delegate void AddUndoHandler(object sender, EventArgs args);
		public delegate void SerializeHookHandler(object sender, SerializeProgressEventArgs args);

		#endregion

		#region Fields

		/// <summary>
		/// Half the size of a layer's grips.
		/// </summary>
		private const int GRIP_SIZE = 3;

		private static WorkArea m_instance;
		private static readonly WorkAreaInfo m_defaults = new WorkAreaInfo();

		private LayerCollection m_layers = new LayerCollection();
		private LayerCollection m_capturedLayers = new LayerCollection();
		private Layer m_activeLayer;
		private Layer m_baseLayer;
		// Made before the base constructor runs, which may already resize the control.
		private WorkAreaInfo m_workAreaInfo = new WorkAreaInfo();
		private Localizer m_localizer;
		private Image m_splashScreen;
		private Point m_ptCenter;

		private bool m_bLockLayers;
		private bool m_bUndoRedoEnabled = true;
		private bool m_bModified;
		private bool m_bLoading;
		private bool m_bMultiSelect;
		// Set while layers are moved as a whole (scroll, resize, levelling), so they raise no
		// per-layer events.
		private bool m_bQuiet;
		private bool m_bUndoPending;
		private RectangleF m_dragStart;

		#endregion

		public WorkArea()
		{
			m_instance = this;
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint |
				ControlStyles.DoubleBuffer | ControlStyles.ResizeRedraw, true);
			BackColor = Color.White;

			m_workAreaInfo.SerializeHook += new WorkAreaInfo.SerializeHookHandler(workAreaInfo_SerializeHook);
			m_ptCenter = new Point(XOffsetWCenter, YOffsetWCenter);
		}

		#region Events

		public event ActiveLayerChangedHandler ActiveLayerChanged;
		public event LayerDisplayRectChangedHandler LayerDisplayRectChanged;
		public event LayerResizeHandler LayerResized;
		public event LayerInfoChangedHandler LayerInfoChanged;
		public event ScrollHandler ScrollEvent;
		public event AddUndoHandler AddUndoEvent;
		public event SerializeHookHandler SerializeHook;
		public event EventHandler LayerAdded;
		public event EventHandler LayerRemoved;
		public event EventHandler BaseLayerChanged;
		public event EventHandler NewProjectCreated;
		public event EventHandler ProjectLoaded;
		public event EventHandler BeginSerialize;
		public event EventHandler EndSerialize;
		public event EventHandler AlignScrolls;
		public event EventHandler AddToSnapShotClick;
		public event EventHandler BindContextChanged;

		public virtual void OnActiveLayerChanged(EventArgs e)
		{
			if(ActiveLayerChanged != null)
				ActiveLayerChanged(this, e);
		}

		public virtual void OnLayerDisplayRectChanged(LayerDisplayRectChangedEventArgs e)
		{
			if(m_bQuiet || !m_layers.Contains(e.Layer))
				return;

			SetModifiedFlag(true);
			if(LayerDisplayRectChanged != null)
				LayerDisplayRectChanged(this, e);
		}

		public virtual void OnLayerResized(LayerEventArgs e)
		{
			if(m_bQuiet || !m_layers.Contains(e.Layer))
				return;

			if(LayerResized != null)
				LayerResized(this, e);
		}

		public virtual void OnLayerInfoChanged(LayerEventArgs e)
		{
			if(!m_layers.Contains(e.Layer))
				return;

			SetModifiedFlag(true);
			if(LayerInfoChanged != null)
				LayerInfoChanged(this, e);
			Invalidate();
		}

		public virtual void OnSideImageChanged(LayerEventArgs e)
		{
			Invalidate();
		}

		public virtual void OnScrollEvent(EventArgs e)
		{
			if(ScrollEvent != null)
				ScrollEvent(this, e);
		}

		public virtual void OnAddUndoEvent(EventArgs e)
		{
			if(AddUndoEvent != null)
				AddUndoEvent(this, e);
		}

		private void workAreaInfo_SerializeHook(object sender, SerializeProgressEventArgs args)
		{
			if(SerializeHook != null)
				SerializeHook(this, args);
		}

		protected virtual void OnLayerAdded(EventArgs e)
		{
			if(LayerAdded != null)
				LayerAdded(this, e);
		}

		protected virtual void OnLayerRemoved(EventArgs e)
		{
			if(LayerRemoved != null)
				LayerRemoved(this, e);
		}

		protected virtual void OnBaseLayerChanged(EventArgs e)
		{
			if(BaseLayerChanged != null)
				BaseLayerChanged(this, e);
		}

		protected virtual void OnNewProjectCreated(EventArgs e)
		{
			if(NewProjectCreated != null)
				NewProjectCreated(this, e);
		}

		protected virtual void OnProjectLoaded(EventArgs e)
		{
			if(ProjectLoaded != null)
				ProjectLoaded(this, e);
		}

		protected virtual void OnBeginSerialize(EventArgs e)
		{
			if(BeginSerialize != null)
				BeginSerialize(this, e);
		}

		protected virtual void OnEndSerialize(EventArgs e)
		{
			if(EndSerialize != null)
				EndSerialize(this, e);
		}

		public virtual void OnAlignScrolls(EventArgs e)
		{
			if(AlignScrolls != null)
				AlignScrolls(this, e);
		}

		protected virtual void OnAddToSnapShotClick(EventArgs e)
		{
			if(AddToSnapShotClick != null)
				AddToSnapShotClick(this, e);
		}

		protected virtual void OnBindContextChanged(EventArgs e)
		{
			if(BindContextChanged != null)
				BindContextChanged(this, e);
		}

		#endregion

		#region Properties

		/// <summary>
		/// The work area created last.
		/// </summary>
		public static WorkArea Instance
		{
			get
			{
				return m_instance;
			}
		}

		public LayerCollection Layers
		{
			get
			{
				return m_layers;
			}
		}

		/// <summary>
		/// Layers selected together (Ctrl+click, select all).
		/// </summary>
		public LayerCollection CapturedLayers
		{
			get
			{
				return m_capturedLayers;
			}
		}

		public Layer ActiveLayer
		{
			get
			{
				return m_activeLayer;
			}
			set
			{
				if(m_activeLayer != value)
				{
					m_activeLayer = value;
					// Copying or saving focuses every selected layer (Layer.LayerInfo), so no
					// layer but the new active one stays focused.
					UnfocusInactiveLayers();
					if(value != null)
						value.Focused = true;

					OnActiveLayerChanged(EventArgs.Empty);
					Invalidate();
				}
			}
		}

		public bool HasActiveLayer
		{
			get
			{
				return m_activeLayer != null;
			}
		}

		public bool HasCapturedLayers
		{
			get
			{
				return m_capturedLayers.Count > 0;
			}
		}

		public bool HasLayers
		{
			get
			{
				return m_layers.Count > 0;
			}
		}

		/// <summary>
		/// The front photo of the face, the layer the parts are fitted to.
		/// </summary>
		public Layer BaseLayer
		{
			get
			{
				return m_baseLayer;
			}
		}

		public bool HasFrontPhoto
		{
			get
			{
				return m_baseLayer != null;
			}
		}

		/// <summary>
		/// While true (a tool is active) the layers take no mouse input.
		/// </summary>
		public bool LockLayers
		{
			get
			{
				return m_bLockLayers;
			}
			set
			{
				m_bLockLayers = value;
			}
		}

		public bool UndoRedoEnabled
		{
			get
			{
				return m_bUndoRedoEnabled;
			}
			set
			{
				m_bUndoRedoEnabled = value;
			}
		}

		public bool MultiSelectStarted
		{
			get
			{
				return m_bMultiSelect;
			}
		}

		public bool CanUndo
		{
			get
			{
				return m_bUndoRedoEnabled && HasActiveLayer && m_activeLayer.CanUndo;
			}
		}

		public bool CanRedo
		{
			get
			{
				return m_bUndoRedoEnabled && HasActiveLayer && m_activeLayer.CanRedo;
			}
		}

		/// <summary>
		/// The live project data; UpdateWorkAreaInfo refreshes its layers.
		/// </summary>
		public WorkAreaInfo WorkAreaInfo
		{
			get
			{
				return m_workAreaInfo;
			}
		}

		public string ProjectFileName
		{
			get
			{
				return m_workAreaInfo.m_strFileName == null ? string.Empty : m_workAreaInfo.m_strFileName;
			}
			set
			{
				m_workAreaInfo.m_strFileName = value == null ? string.Empty : value;
			}
		}

		public bool IsModified
		{
			get
			{
				return m_bModified;
			}
		}

		public bool IsLoading
		{
			get
			{
				return m_bLoading;
			}
		}

		public Localizer Localizer
		{
			get
			{
				return m_localizer != null ? m_localizer : Localizer.Instance;
			}
		}

		/// <summary>
		/// Image shown in the middle of the work area (start screen), or null.
		/// </summary>
		public Image SplashScreen
		{
			get
			{
				return m_splashScreen;
			}
			set
			{
				m_splashScreen = value;
				Invalidate();
			}
		}

		public double Zoom
		{
			get
			{
				return m_workAreaInfo.m_dZoom;
			}
			set
			{
				m_workAreaInfo.m_dZoom = value;
				Invalidate();
			}
		}

		/// <summary>
		/// Work-area x of the layer-coordinate origin.
		/// </summary>
		public int XOffsetWCenter
		{
			get
			{
				return ClientRectangle.Width / 2 + m_workAreaInfo.m_nXOffset;
			}
		}

		public int YOffsetWCenter
		{
			get
			{
				return ClientRectangle.Height / 2 + m_workAreaInfo.m_nYOffset;
			}
		}

		/// <summary>
		/// Union of the layers' rectangles, empty without layers.
		/// </summary>
		public Rectangle DrawBoundaries
		{
			get
			{
				return GetBounds(false);
			}
		}

		public PointF LeftLevelEye
		{
			get
			{
				return LayerToWorkArea(new PointF(m_workAreaInfo.m_nXLEyes, m_workAreaInfo.m_nYEyes));
			}
		}

		public PointF RightLevelEye
		{
			get
			{
				return LayerToWorkArea(new PointF(m_workAreaInfo.m_nXREyes, m_workAreaInfo.m_nYEyes));
			}
		}

		public PointF LeftLevelLips
		{
			get
			{
				return LayerToWorkArea(new PointF(m_workAreaInfo.m_nXLLips, m_workAreaInfo.m_nYLips));
			}
		}

		public PointF RightLevelLips
		{
			get
			{
				return LayerToWorkArea(new PointF(m_workAreaInfo.m_nXRLips, m_workAreaInfo.m_nYLips));
			}
		}

		public PointF LeftLevelEars
		{
			get
			{
				return LayerToWorkArea(m_workAreaInfo.m_ptLEar);
			}
		}

		public PointF RightLevelEars
		{
			get
			{
				return LayerToWorkArea(m_workAreaInfo.m_ptREar);
			}
		}

		/// <summary>
		/// A level counts as changed when it is no longer where a new project puts it.
		/// </summary>
		public bool IsEyesPositionChanged
		{
			get
			{
				return m_workAreaInfo.m_nXLEyes != m_defaults.m_nXLEyes ||
					m_workAreaInfo.m_nXREyes != m_defaults.m_nXREyes ||
					m_workAreaInfo.m_nYEyes != m_defaults.m_nYEyes;
			}
		}

		public bool IsLipsPositionChanged
		{
			get
			{
				return m_workAreaInfo.m_nXLLips != m_defaults.m_nXLLips ||
					m_workAreaInfo.m_nXRLips != m_defaults.m_nXRLips ||
					m_workAreaInfo.m_nYLips != m_defaults.m_nYLips;
			}
		}

		public bool IsEarsPositionChanged
		{
			get
			{
				return m_workAreaInfo.m_ptLEar != m_defaults.m_ptLEar ||
					m_workAreaInfo.m_ptREar != m_defaults.m_ptREar;
			}
		}

		#endregion

		#region Layers

		/// <summary>
		/// Adds a photo or a part file (.hmp) as a new layer in the middle of the work area. A part
		/// is fitted to the eyes, lips or ears level when level is true. A photo becomes the front
		/// photo when there is none.
		/// </summary>
		public bool AddLayer(string fileName, bool level)
		{
			return AddLayer(fileName, level, true);
		}

		public bool AddLayer(string fileName, bool level, bool female)
		{
			Layer layer = new Layer(this);
			if(!layer.Load(fileName, female))
			{
				layer.Dispose();
				return false;
			}

			// Load centred the layer on the origin in layer coordinates, at the image's size,
			// which is what Level measures in.
			if(level)
				LevelInLayerSpace(layer);

			AddLayer(layer);
			if(!HMFilePart.IsHMPFile(fileName))
				SetBaseLayer(layer);
			return true;
		}

		/// <summary>
		/// Adds an image (a scan) as a new layer in the middle of the work area.
		/// </summary>
		public void AddLayer(Image image)
		{
			Layer layer = new Layer(this);
			layer.DisplayRectangle = new RectangleF(image.Width / -2, image.Height / -2, image.Width, image.Height);
			Image img = HMFilePart.ChangeBpp(image, PixelFormat.Format32bppArgb);
			layer.OriginalImage = img;
			layer.BaseImage = img.Clone() as Image;
			AddLayer(layer);
			SetBaseLayer(layer);
		}

		/// <summary>
		/// Adds a layer whose rectangle is in layer coordinates (Layer.FromLayerInfo, Load) on top
		/// and makes it the active layer.
		/// </summary>
		public void AddLayer(Layer layer)
		{
			if(layer == null)
				return;

			AddLayerCore(layer);
			ActiveLayer = layer;
			SetModifiedFlag(true);
			OnLayerAdded(EventArgs.Empty);
			Invalidate();
		}

		private void AddLayerCore(Layer layer)
		{
			layer.Parent = this;
			layer.BorderThickness = GRIP_SIZE;
			layer.DisplayRectangle = LayerToWorkArea(layer.DisplayRectangle);
			// Rebuilds the displayed image at the work-area size with the layer's colour options.
			layer.ResetCapture();
			m_layers.Add(layer);
		}

		private void SetBaseLayer(Layer layer)
		{
			if(m_baseLayer == null)
			{
				m_baseLayer = layer;
				OnBaseLayerChanged(EventArgs.Empty);
			}
		}

		public void RemoveLayer(Layer layer)
		{
			RemoveLayer(layer, true);
		}

		/// <summary>
		/// Removes and disposes the layer. With notify false LayerRemoved is not raised, for
		/// callers that put other layers in its place at once.
		/// </summary>
		public void RemoveLayer(Layer layer, bool notify)
		{
			if(layer == null || !m_layers.Contains(layer))
				return;

			m_layers.Remove(layer);
			m_capturedLayers.Remove(layer);
			if(layer == m_activeLayer)
				ActiveLayer = null;
			if(layer == m_baseLayer)
				RemoveBaseLayer();

			layer.Dispose();
			SetModifiedFlag(true);
			if(notify)
				OnLayerRemoved(EventArgs.Empty);
			Invalidate();
		}

		/// <summary>
		/// Removes every layer.
		/// </summary>
		public void RemoveLayers()
		{
			if(!HasLayers)
				return;

			ClearLayers();
			SetModifiedFlag(true);
			OnLayerRemoved(EventArgs.Empty);
			Invalidate();
		}

		private void ClearLayers()
		{
			m_capturedLayers.Clear();
			ActiveLayer = null;
			RemoveBaseLayer();
			ArrayList layers = new ArrayList(m_layers);
			m_layers.Clear();
			foreach(Layer layer in layers)
			{
				layer.Dispose();
			}
		}

		/// <summary>
		/// The front photo stops being the front photo; the layer itself stays.
		/// </summary>
		public void RemoveBaseLayer()
		{
			if(m_baseLayer != null)
			{
				m_baseLayer = null;
				OnBaseLayerChanged(EventArgs.Empty);
			}
		}

		/// <summary>
		/// The topmost layer with a visible pixel (or, when focused, a grip) at the point.
		/// </summary>
		public Layer LayerFromPoint(int x, int y)
		{
			for(int i = m_layers.Count - 1; i >= 0; i--)
			{
				if(m_layers[i].HitTest(x, y))
					return m_layers[i];
			}
			return null;
		}

		public Layer LayerFromPoint(Point pt)
		{
			return LayerFromPoint(pt.X, pt.Y);
		}

		public void BringToFront(Layer layer)
		{
			MoveLayer(layer, m_layers.Count - 1);
		}

		public void SendToBack(Layer layer)
		{
			MoveLayer(layer, 0);
		}

		public void BringToFrontOnePosition(Layer layer)
		{
			MoveLayer(layer, m_layers.IndexOf(layer) + 1);
		}

		public void SendToBackOnePosition(Layer layer)
		{
			MoveLayer(layer, m_layers.IndexOf(layer) - 1);
		}

		private void MoveLayer(Layer layer, int index)
		{
			int current = m_layers.IndexOf(layer);
			if(current < 0 || index < 0 || index >= m_layers.Count || index == current)
				return;

			m_layers.Move(layer, index);
			SetModifiedFlag(true);
			Invalidate();
		}

		/// <summary>
		/// Scrolls so that the layers as a whole are in the middle of the work area.
		/// </summary>
		public void CenterLayers()
		{
			Rectangle bound = DrawBoundaries;
			if(bound.IsEmpty)
				return;

			Scroll(false, m_workAreaInfo.m_nXOffset + ClientRectangle.Width / 2 - (bound.Left + bound.Width / 2));
			Scroll(true, m_workAreaInfo.m_nYOffset + ClientRectangle.Height / 2 - (bound.Top + bound.Height / 2));
			OnAlignScrolls(EventArgs.Empty);
		}

		/// <summary>
		/// Called by a layer whose selection or focus changed.
		/// </summary>
		public void SelectedBoundChanged(bool notify)
		{
			Invalidate();
			if(notify)
				OnActiveLayerChanged(EventArgs.Empty);
		}

		public void SelectAllLayers()
		{
			if(!HasLayers)
				return;

			m_bMultiSelect = true;
			m_capturedLayers.Clear();
			foreach(Layer layer in m_layers)
			{
				layer.Selected = true;
				m_capturedLayers.Add(layer);
			}
			m_bMultiSelect = false;
			OnActiveLayerChanged(EventArgs.Empty);
			Invalidate();
		}

		/// <summary>
		/// Ends a multiple selection; the active layer stays active.
		/// </summary>
		public void ResetCapturedLayers()
		{
			foreach(Layer layer in m_capturedLayers)
			{
				layer.Selected = false;
			}
			m_capturedLayers.Clear();
			UnfocusInactiveLayers();
			Invalidate();
		}

		private void UnfocusInactiveLayers()
		{
			foreach(Layer layer in m_layers)
			{
				if(layer != m_activeLayer)
					layer.Focused = false;
			}
		}

		#endregion

		#region Undo/redo

		/// <summary>
		/// Records the active layer's state before a change.
		/// </summary>
		public void AddUndo()
		{
			if(HasActiveLayer)
			{
				m_activeLayer.AddUndo();
				OnAddUndoEvent(EventArgs.Empty);
			}
		}

		public void Undo()
		{
			if(CanUndo)
			{
				m_activeLayer.Undo();
				SetModifiedFlag(true);
				OnAddUndoEvent(EventArgs.Empty);
				Invalidate();
			}
		}

		public void Redo()
		{
			if(CanRedo)
			{
				m_activeLayer.Redo();
				SetModifiedFlag(true);
				OnAddUndoEvent(EventArgs.Empty);
				Invalidate();
			}
		}

		#endregion

		#region Levels

		public void ModifyEyesPosition(PointF left, PointF right)
		{
			PointF l = WorkAreaToLayer(left);
			PointF r = WorkAreaToLayer(right);
			m_workAreaInfo.m_nXLEyes = l.X;
			m_workAreaInfo.m_nXREyes = r.X;
			m_workAreaInfo.m_nYEyes = l.Y;
			LevelsChanged();
		}

		public void ModifyLipsPosition(PointF left, PointF right)
		{
			PointF l = WorkAreaToLayer(left);
			PointF r = WorkAreaToLayer(right);
			m_workAreaInfo.m_nXLLips = l.X;
			m_workAreaInfo.m_nXRLips = r.X;
			m_workAreaInfo.m_nYLips = l.Y;
			LevelsChanged();
		}

		public void ModifyEarsPosition(PointF left, PointF right)
		{
			m_workAreaInfo.m_ptLEar = WorkAreaToLayer(left);
			m_workAreaInfo.m_ptREar = WorkAreaToLayer(right);
			LevelsChanged();
		}

		/// <summary>
		/// Fits every part bound to a level to the new levels.
		/// </summary>
		private void LevelsChanged()
		{
			foreach(Layer layer in m_layers)
			{
				if(layer.PartInfo.level_type != LevelType.NONE && layer.OriginalImage != null &&
					layer.PaintImage != null)
				{
					Image paint = layer.PaintImage;
					m_bQuiet = true;
					layer.DisplayRectangle = WorkAreaToLayer(layer.DisplayRectangle);
					layer.PaintImage = layer.OriginalImage;
					LevelInLayerSpace(layer);
					m_bQuiet = false;
					layer.DisplayRectangle = LayerToWorkArea(layer.DisplayRectangle);
					layer.PaintImage = paint;
					layer.ResetCapture();
					paint.Dispose();
				}
			}
			SetModifiedFlag(true);
			OnBindContextChanged(EventArgs.Empty);
			Invalidate();
		}

		/// <summary>
		/// Layer.Level with the levels in layer coordinates, for a layer whose rectangle and
		/// displayed image are in layer coordinates and pixels.
		/// </summary>
		private bool LevelInLayerSpace(Layer layer)
		{
			WorkAreaInfo info = m_workAreaInfo;
			return layer.Level(info.m_ptLEar.X, info.m_ptREar.X, info.m_nXLEyes, info.m_nXREyes,
				info.m_nXLLips, info.m_nXRLips, info.m_nYEyes, info.m_nYLips);
		}

		#endregion

		#region Project

		public void SetModifiedFlag(bool modified)
		{
			if(!m_bLoading)
				m_bModified = modified;
		}

		public void NewProject()
		{
			bool hadLayers = HasLayers;
			ClearLayers();
			m_workAreaInfo.Load(new WorkAreaInfo());
			m_ptCenter = new Point(XOffsetWCenter, YOffsetWCenter);
			m_bModified = false;

			OnNewProjectCreated(EventArgs.Empty);
			if(hadLayers)
				OnLayerRemoved(EventArgs.Empty);
			OnBindContextChanged(EventArgs.Empty);
			Invalidate();
		}

		/// <summary>
		/// Stores the layers' current state (and, with preview, a 256 px picture of the whole work
		/// area) into WorkAreaInfo.
		/// </summary>
		public void UpdateWorkAreaInfo()
		{
			UpdateWorkAreaInfo(true);
		}

		public void UpdateWorkAreaInfo(bool preview)
		{
			ArrayList infos = new ArrayList();
			foreach(Layer layer in m_layers)
			{
				LayerInfo info = layer.LayerInfo;
				// The container passes its flags to its layers only when they change.
				info.Flags = m_workAreaInfo.Flags;
				infos.Add(info);
			}
			m_workAreaInfo.m_arrLayInfos = infos;

			if(preview)
			{
				Image flat = CreateFlatImage();
				m_workAreaInfo.m_previewImage = flat == null ? null : DrawHelper.GetResampleThumb(flat, 256, 256);
				if(flat != null)
					flat.Dispose();
			}
		}

		/// <summary>
		/// Saves the project; the snapshots are saved too when withSnapshots is true (the
		/// BeginSerialize handlers put them into WorkAreaInfo, EndSerialize takes them out).
		/// </summary>
		public bool SaveProject(string fileName, bool withSnapshots)
		{
			UpdateWorkAreaInfo(true);
			ProjectFileName = fileName;

			if(withSnapshots)
				OnBeginSerialize(EventArgs.Empty);

			bool saved = m_workAreaInfo.SaveProject102(fileName);
			OnEndSerialize(EventArgs.Empty);

			if(saved)
				SetModifiedFlag(false);
			return saved;
		}

		/// <summary>
		/// Opens a project file (current or old format). A file that is not a project leaves the
		/// work area as it is and returns false.
		/// </summary>
		public bool LoadProject(string fileName)
		{
			WorkAreaInfo info = new WorkAreaInfo();
			m_bLoading = true;
			bool loaded;
			try
			{
				loaded = info.LoadProject102(fileName) || info.LoadProject100(fileName);
			}
			finally
			{
				m_bLoading = false;
			}

			if(!loaded)
				return false;

			LoadFromWorkAreaInfo(info, true);
			ProjectFileName = fileName;
			return true;
		}

		/// <summary>
		/// Replaces the layers, levels and view with those of info: a loaded project (project true,
		/// which brings its snapshots and raises ProjectLoaded) or a snapshot.
		/// </summary>
		public void LoadFromWorkAreaInfo(WorkAreaInfo info, bool project)
		{
			m_bLoading = true;
			try
			{
				ClearLayers();

				ArrayList snapShots = m_workAreaInfo.m_arrSnapShots;
				m_workAreaInfo.Load(info);
				if(!project)
					m_workAreaInfo.m_arrSnapShots = snapShots;

				ArrayList infos = m_workAreaInfo.m_arrLayInfos;
				m_workAreaInfo.m_arrLayInfos = new ArrayList();
				m_ptCenter = new Point(XOffsetWCenter, YOffsetWCenter);

				foreach(LayerInfo li in infos)
				{
					if(li.m_pPaintImage == null)
						continue;

					Layer layer = Layer.FromLayerInfo(this, (LayerInfo)li.Clone());
					layer.Focused = false;
					AddLayerCore(layer);
					if(layer.PartInfo.IsUndefined() && m_baseLayer == null)
						m_baseLayer = layer;
				}
			}
			finally
			{
				m_bLoading = false;
			}

			m_bModified = !project;
			if(m_baseLayer != null)
				OnBaseLayerChanged(EventArgs.Empty);
			if(project)
				OnProjectLoaded(EventArgs.Empty);
			OnLayerAdded(EventArgs.Empty);
			OnBindContextChanged(EventArgs.Empty);
			OnActiveLayerChanged(EventArgs.Empty);
			OnAlignScrolls(EventArgs.Empty);
			Invalidate();
		}

		#endregion

		#region Images

		public Image CreateFlatImage()
		{
			return Flatten(false);
		}

		/// <summary>
		/// Flattens the selected and focused layers, null when there are none.
		/// </summary>
		public Image CreateFlatImageFromSelectedLayers()
		{
			return Flatten(true);
		}

		private Rectangle GetBounds(bool selectedOnly)
		{
			Rectangle bound = Rectangle.Empty;
			foreach(Layer layer in m_layers)
			{
				if(!selectedOnly || layer.Selected || layer.Focused)
				{
					Rectangle r = Rectangle.Round(layer.DisplayRectangle);
					bound = bound.IsEmpty ? r : Rectangle.Union(bound, r);
				}
			}
			return bound;
		}

		/// <summary>
		/// The layers as they are shown, drawn bottom to top onto one transparent bitmap as big as
		/// their union.
		/// </summary>
		private Bitmap Flatten(bool selectedOnly)
		{
			Rectangle bound = GetBounds(selectedOnly);
			if(bound.Width <= 0 || bound.Height <= 0)
				return null;

			Bitmap bmp = new Bitmap(bound.Width, bound.Height, PixelFormat.Format32bppArgb);
			using(Graphics g = Graphics.FromImage(bmp))
			{
				foreach(Layer layer in m_layers)
				{
					if(layer.PaintImage != null && (!selectedOnly || layer.Selected || layer.Focused))
					{
						RectangleF r = layer.DisplayRectangle;
						r.Offset(-bound.Left, -bound.Top);
						g.DrawImage(layer.PaintImage, r);
					}
				}
			}
			return bmp;
		}

		public void Localize(Localizer localizer)
		{
			m_localizer = localizer;
			Invalidate();
		}

		#endregion

		#region Coordinates

		/// <summary>
		/// Scrolls to an absolute offset of the layer-coordinate origin from the middle of the work
		/// area (vertical or horizontal), moving the layers with it.
		/// </summary>
		public new void Scroll(bool vertical, int offset)
		{
			if(vertical)
				m_workAreaInfo.m_nYOffset = offset;
			else
				m_workAreaInfo.m_nXOffset = offset;

			MoveLayersWithCenter();
			OnScrollEvent(EventArgs.Empty);
			Invalidate();
		}

		/// <summary>
		/// Moves the layers by as much as the layer-coordinate origin moved.
		/// </summary>
		private void MoveLayersWithCenter()
		{
			Point center = new Point(XOffsetWCenter, YOffsetWCenter);
			int dx = center.X - m_ptCenter.X;
			int dy = center.Y - m_ptCenter.Y;
			m_ptCenter = center;
			if(dx == 0 && dy == 0)
				return;

			m_bQuiet = true;
			foreach(Layer layer in m_layers)
			{
				layer.Location = new PointF(layer.Location.X + dx, layer.Location.Y + dy);
			}
			m_bQuiet = false;
		}

		public PointF LayerToWorkArea(PointF pt)
		{
			return new PointF((float)(pt.X * Zoom) + XOffsetWCenter, (float)(pt.Y * Zoom) + YOffsetWCenter);
		}

		public PointF WorkAreaToLayer(PointF pt)
		{
			return new PointF((float)((pt.X - XOffsetWCenter) / Zoom), (float)((pt.Y - YOffsetWCenter) / Zoom));
		}

		public SizeF LayerToWorkArea(SizeF sz)
		{
			return new SizeF((float)(sz.Width * Zoom), (float)(sz.Height * Zoom));
		}

		public SizeF WorkAreaToLayer(SizeF sz)
		{
			return new SizeF((float)(sz.Width / Zoom), (float)(sz.Height / Zoom));
		}

		public RectangleF LayerToWorkArea(RectangleF rect)
		{
			return new RectangleF(LayerToWorkArea(rect.Location), LayerToWorkArea(rect.Size));
		}

		public RectangleF WorkAreaToLayer(RectangleF rect)
		{
			return new RectangleF(WorkAreaToLayer(rect.Location), WorkAreaToLayer(rect.Size));
		}

		public Point LayerToWorkArea(Point pt)
		{
			return Point.Round(LayerToWorkArea((PointF)pt));
		}

		public Point WorkAreaToLayer(Point pt)
		{
			return Point.Round(WorkAreaToLayer((PointF)pt));
		}

		public Size LayerToWorkArea(Size sz)
		{
			return Size.Round(LayerToWorkArea((SizeF)sz));
		}

		public Size WorkAreaToLayer(Size sz)
		{
			return Size.Round(WorkAreaToLayer((SizeF)sz));
		}

		public Rectangle LayerToWorkArea(Rectangle rect)
		{
			return Rectangle.Round(LayerToWorkArea((RectangleF)rect));
		}

		public Rectangle WorkAreaToLayer(Rectangle rect)
		{
			return Rectangle.Round(WorkAreaToLayer((RectangleF)rect));
		}

		#endregion

		#region Control overrides

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			// The origin stays in the middle, so the layers follow it.
			MoveLayersWithCenter();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			if(m_splashScreen != null)
			{
				e.Graphics.DrawImage(m_splashScreen,
					(ClientRectangle.Width - m_splashScreen.Width) / 2,
					(ClientRectangle.Height - m_splashScreen.Height) / 2,
					m_splashScreen.Width, m_splashScreen.Height);
			}

			foreach(Layer layer in m_layers)
			{
				if(layer.PaintImage != null)
					layer.Paint(e.Graphics, e.ClipRectangle);
			}

			// The Paint event (tool markers) comes over the layers.
			base.OnPaint(e);
		}

		/// <summary>
		/// A click picks the topmost layer under the mouse; with Ctrl it is added to the
		/// selection. A left button press starts moving or resizing the active layer.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			Focus();
			if(!m_bLockLayers)
			{
				Layer layer = LayerFromPoint(e.X, e.Y);
				if((Control.ModifierKeys & Keys.Control) == Keys.Control && layer != null)
				{
					m_bMultiSelect = true;
					if(m_activeLayer != null && m_activeLayer != layer)
					{
						m_activeLayer.Selected = true;
						if(!m_capturedLayers.Contains(m_activeLayer))
							m_capturedLayers.Add(m_activeLayer);
					}
					layer.Selected = true;
					if(!m_capturedLayers.Contains(layer))
						m_capturedLayers.Add(layer);
					ActiveLayer = layer;
					m_bMultiSelect = false;
					OnActiveLayerChanged(EventArgs.Empty);
				}
				else
				{
					if(layer == null || !m_capturedLayers.Contains(layer))
						ResetCapturedLayers();
					ActiveLayer = layer;
				}

				if(layer != null && e.Button == MouseButtons.Left)
				{
					// The grip under the mouse is found before the capture starts.
					Capture = false;
					layer.OnMouseMove(e);
					Capture = true;
					layer.OnMouseDown(e);
					m_dragStart = layer.DisplayRectangle;
					m_bUndoPending = true;
				}
			}
			base.OnMouseDown(e);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			if(!m_bLockLayers && m_activeLayer != null)
			{
				if(Capture && e.Button == MouseButtons.Left)
				{
					if(m_bUndoPending)
					{
						m_bUndoPending = false;
						AddUndo();
					}

					PointF before = m_activeLayer.Location;
					bool moving = m_activeLayer.CurrentBurder == RESIZE_BORDER.RB_MOVE;
					m_activeLayer.OnMouseMove(e);

					// The other selected layers move along.
					if(moving)
					{
						float dx = m_activeLayer.Location.X - before.X;
						float dy = m_activeLayer.Location.Y - before.Y;
						foreach(Layer layer in m_capturedLayers)
						{
							if(layer != m_activeLayer)
								layer.Location = new PointF(layer.Location.X + dx, layer.Location.Y + dy);
						}
					}
				}
				else
				{
					m_activeLayer.OnMouseMove(e);
				}
			}
			base.OnMouseMove(e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			if(!m_bLockLayers && m_activeLayer != null && e.Button == MouseButtons.Left)
			{
				Layer layer = m_activeLayer;
				Capture = false;
				layer.OnMouseUp(e);
				if(!m_bUndoPending)
				{
					layer.ResetCapture();

					// While captured the layer told nobody; now the whole move is reported.
					RectangleF r = layer.DisplayRectangle;
					OnLayerDisplayRectChanged(new LayerDisplayRectChangedEventArgs(layer,
						new PointF(r.X - m_dragStart.X, r.Y - m_dragStart.Y), m_dragStart.Size, r.Size));
					if(r.Size != m_dragStart.Size)
						OnLayerResized(new LayerEventArgs(layer));
				}
			}
			m_bUndoPending = false;
			base.OnMouseUp(e);
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			if(!m_bLockLayers && m_activeLayer != null && !Capture)
				m_activeLayer.OnMouseLeave(e);
			base.OnMouseLeave(e);
		}

		/// <summary>
		/// A double click on the empty work area adds the work area to the snapshots.
		/// </summary>
		protected override void OnMouseDoubleClick(MouseEventArgs e)
		{
			base.OnMouseDoubleClick(e);
			if(!m_bLockLayers && HasLayers && e.Button == MouseButtons.Left && LayerFromPoint(e.X, e.Y) == null)
				OnAddToSnapShotClick(EventArgs.Empty);
		}

		protected override bool IsInputKey(Keys keyData)
		{
			switch(keyData & Keys.KeyCode)
			{
				case Keys.Left:
				case Keys.Right:
				case Keys.Up:
				case Keys.Down:
					return true;
			}
			return base.IsInputKey(keyData);
		}

		/// <summary>
		/// The arrow keys move the active layer by one pixel.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			if(!m_bLockLayers && m_activeLayer != null)
			{
				switch(e.KeyCode)
				{
					case Keys.Left:
						AddUndo();
						m_activeLayer.MoveLeft(1, true);
						break;
					case Keys.Right:
						AddUndo();
						m_activeLayer.MoveRight(1, true);
						break;
					case Keys.Up:
						AddUndo();
						m_activeLayer.MoveUp(1, true);
						break;
					case Keys.Down:
						AddUndo();
						m_activeLayer.MoveDown(1, true);
						break;
				}
			}
			base.OnKeyDown(e);
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				foreach(Layer layer in m_layers)
				{
					layer.Dispose();
				}
				m_layers.Clear();
				if(m_instance == this)
					m_instance = null;
			}
			base.Dispose(disposing);
		}

		#endregion
	}
}
