#region Using Directives

using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Bradanor.SA.IO;

#endregion

namespace Bradanor.SA.Core
{
	/// <summary>
	/// Represents a rectangle/cursor on the working area
	/// </summary>
	public partial class Layer : IDisposable
	{
		#region Fields

		private UndoRedoManager m_UndoRedoManager;
		private RectangleF m_paintRect;
		private int m_nBorderThickness;
		private Image m_paintImage;
		private Image m_sideImage;
		private Image m_originalImage;
		private Rectangle[] m_smallRects;
		private RESIZE_BORDER m_currBorder;
		private PointF m_prevClick;
		private PointF m_ptLocation;
		private SizeF m_szSize;
		private Control m_owner;
		private ILayerOwner m_layerOwner;
		private LayerInfo m_layerInfo;
		private SPartInfo m_partInfo;
		private bool m_bSeleted;
		private RectangleF m_iniRect;

		#endregion

		/// <summary>
		/// Class constructor
		/// </summary>
		public Layer()
		{
			Initialize();
		}

		/// <summary>
		/// Class constructor
		/// </summary>
		public Layer(Control parent)
		{
			Parent = parent;
			if(parent is ILayerOwner)
			{
				m_layerOwner = (ILayerOwner)parent;
			}
            
			Initialize();
		}
		
		/// <summary>
		/// Initializes the class members
		/// </summary>
		protected void Initialize()
		{
			// Layer info is created first, because the image setters below read it.
			m_layerInfo = new LayerInfo();
            
			PaintImage = null;
			OriginalImage = null;
			BaseImage = null;
			SideImage = null;
            
			BorderThickness = 0;
			Cursor = Cursors.Default;

			m_prevClick = Point.Empty;
			m_UndoRedoManager = new UndoRedoManager();

			m_partInfo = new SPartInfo(0);
            m_bSeleted = false;

            m_iniRect = Rectangle.Empty;
		}

		/// <summary>
		/// Releases the images and helpers held by the layer.
		/// </summary>
		public void Dispose()
		{
			if(PaintImage != null)
			{
				PaintImage.Dispose();
				PaintImage = null;
			}

			if(OriginalImage != null)
			{
				OriginalImage.Dispose();
				OriginalImage = null;
			}

			if(SideImage != null)
			{
				SideImage.Dispose();
				SideImage = null;
			}

			if(m_layerInfo != null)
			{
				m_layerInfo.Dispose();
				m_layerInfo = null;
			}

			if(m_UndoRedoManager != null)
			{
				m_UndoRedoManager.Dispose();
				m_UndoRedoManager = null;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the layer is selected.
		/// </summary>
		public bool Selected
		{
			get
			{
				return m_bSeleted;
			}

			set
			{
				if(m_bSeleted != value)
				{
					// The work area is notified only on an actual change.
					m_bSeleted = value;
					((WorkArea)m_owner).SelectedBoundChanged(false);
				}
			}
		}

		/// <summary>
		/// Gets a value indicating wheather the undo-redo manager can redo an action.
		/// </summary>
		public bool CanRedo
		{
			get
			{
				if(m_UndoRedoManager == null)
					return false;

				return m_UndoRedoManager.CanRedo;
			}
		}

		/// <summary>
		/// Gets a value indicating wheather the undo-redo manager can undo an action.
		/// </summary>
		public bool CanUndo
		{
			get
			{
				if(m_UndoRedoManager == null)
					return false;

				return m_UndoRedoManager.CanUndo;
			}
		}
        
		/// <summary>
		/// Gets or sets the angle 
		/// </summary>
		public float Angle
		{
			get
			{
				return m_layerInfo.m_fAngle;
			}
            
			set
			{
				if(m_layerInfo.m_fAngle != value)
				{
					m_layerInfo.m_fAngle =  value;
				}
			}
		}

		/// <summary>
		/// Gets or sets part information (as in SPartInfo)
		/// </summary>
		public SPartInfo PartInfo
		{
			get
			{
				return m_partInfo;
			}

			set
			{
				m_partInfo = value;
			}
		}

		/// <summary>
		/// Gets or sets grip size.
		/// </summary>
		public int BorderThickness
		{
			get
			{
				return m_nBorderThickness;
			}
            
			set
			{
				if(value != m_nBorderThickness)
				{
					// Values below 2 are stored as 2; for example, setting 1 stores 2.
					m_nBorderThickness = value < 2 ? 2 : value;
					LayerChanged();
					InvalidateEx();
				}
			}
		}

		/// <summary>
		/// Gets or sets the pInitialImage member of m_layerInfo.
        /// Careful using it!
		/// </summary>
		public Image InitialImage
		{
			get
			{
				if(m_layerInfo != null && m_layerInfo.m_pInitialImage != null)
				{
					return m_layerInfo.m_pInitialImage;
				}
				else
				{
					return null;
				}
			}
            
			set
			{
				if(m_layerInfo != null)
				{
					// The old image is disposed only when it is replaced, including by null, and
					// is not also the original image.
					if(m_layerInfo.m_pInitialImage != null && 
                        !m_layerInfo.m_pInitialImage.Equals(value))
					{
						if(!m_layerInfo.m_pInitialImage.Equals(OriginalImage))
						{
							m_layerInfo.m_pInitialImage.Dispose();
							m_layerInfo.m_pInitialImage = null;
						}
					}
                    
					m_layerInfo.m_pInitialImage = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets the pBaseImage member of m_layerInfo.
		/// </summary>
		public Image BaseImage
		{
			get
			{
				if(m_layerInfo != null && m_layerInfo.m_pBaseImage != null)
				{
					return m_layerInfo.m_pBaseImage;
				}
				else
				{
					return null;
				}
			}
            
			set
			{
				if(m_layerInfo != null)
				{
					// Same ownership rule as InitialImage: the old base image is disposed unless
					// it is shared with OriginalImage.
					if(m_layerInfo.m_pBaseImage != null && 
                        !m_layerInfo.m_pBaseImage.Equals(value))
					{
						if(!m_layerInfo.m_pBaseImage.Equals(OriginalImage))
						{
							m_layerInfo.m_pBaseImage.Dispose();
							m_layerInfo.m_pBaseImage = null;
						}
					}
                    
					m_layerInfo.m_pBaseImage = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets the displayed image.
		/// </summary>
		public Image PaintImage
		{
			get
			{
				return m_paintImage;
			}
            
			set
			{
				if(m_paintImage != value)
				{
					m_paintImage = value;
					InvalidateEx(Rectangle.Round(DisplayRectangle));				
				}
			}
		}

		/// <summary>
		/// Gets or sets the side image.
		/// </summary>
		public Image SideImage
		{
			get
			{
				return m_sideImage;
			}
            
			set
			{
				// Only clearing to null disposes the current side image. Replacing it hands the
				// old one back to whoever holds it.
				if(m_sideImage != null && value == null)
				{
					m_sideImage.Dispose();
					m_sideImage = null;
				}
                
				if(m_sideImage != value)
				{
					m_sideImage = value;
					((WorkArea)m_owner).OnSideImageChanged(new LayerEventArgs(this));
				}
			}
		}

		/// <summary>
		/// Gets or sets the original image.
		/// </summary>
		public Image OriginalImage
		{
			get
			{
				return m_originalImage;
			}
            
			set
			{
				// The old image is disposed unless it is also the base image.
				if(m_originalImage != null && !m_originalImage.Equals(value))
				{
					if(!m_originalImage.Equals(BaseImage))
					{
						m_originalImage.Dispose();
						m_originalImage = null;
					}
				}
                
				m_originalImage = value;
                
				// A new image rebuilds the colour-adjusted thumbnail at the current rounded
				// display size. Null leaves PaintImage as it is.
				if(value != null)
				{
					PaintImage = GetThumb(value, Rectangle.Round(DisplayRectangle).Size);
				}
			}
		}

		/// <summary>
		/// Gets or sets the Location of the layer.
		/// </summary>
		public PointF Location
		{
			get
			{
				return m_ptLocation;
			}
            
			set
			{
				if(m_ptLocation != value)
				{
                   
					// The offset is passed on so listeners can shift by it.
					PointF dxdy = new PointF(value.X - m_ptLocation.X,
						value.Y - m_ptLocation.Y);

					m_ptLocation = value;
                    
					OnLocationChanged(dxdy);
				}
			}
		}

		/// <summary>
		/// Gets or sets the Size of the layer.
		/// </summary>
		public SizeF Size
		{
			get
			{
				return m_szSize;
			}
            
			set
			{
				if(m_szSize != value)
				{
                    
					// The old size is read before the field is overwritten, so listeners receive
					// both.
					SizeF oldSz = this.Size;
					m_szSize = value;
					OnSizeChanged(oldSz, this.Size);
					InvalidateEx();
				}
			}
		}
        
		/// <summary>
		/// Gets or sets the parent control of the layer.
		/// </summary>
		public Control Parent
		{
			get
			{
				return m_owner;
			}
            
			set
			{
				m_owner = value;
			}
		}

		/// <summary>
		/// Gets or sets the width of the rectangle.
		/// </summary>
		public float Width
		{
			get
			{
				return m_szSize.Width;
			}
			set
			{
				if(m_szSize.Width != value)
				{
					SizeF oldSz = this.Size;
					m_szSize.Width = value;
					OnSizeChanged(oldSz, this.Size);
				}
			}
		}

		/// <summary>
		/// Gets or sets the height of the rectangle.
		/// </summary>
		public float Height
		{
			get
			{
				return m_szSize.Height;
			}
			set
			{
				if(m_szSize.Height != value)
				{
					SizeF oldSz = this.Size;
					m_szSize.Height = value;
					OnSizeChanged(oldSz, this.Size);
				}
			}
		}
		
		/// <summary>
		/// Gets a value indicating wheather the control is being resized.
		/// </summary>
		internal bool IsResizing
		{
			get
			{
				// Resizing means captured with a handle border, not a move or no border.
				return this.IsCaptured && 
					(m_currBorder != RESIZE_BORDER.RB_MOVE) &&
					(m_currBorder != RESIZE_BORDER.RB_NONE);
			}
		}	
        
		/// <summary>
		/// Gets information of the current border (left or top).
		/// </summary>
		internal RESIZE_BORDER CurrentBurder
		{
			get
			{
				return m_currBorder;
			}
            
			set
			{
				m_currBorder = value;
			}
		}

		/// <summary>
		/// Gets or sets the displayed rectangle (Location + Size).
		/// </summary>
		public RectangleF DisplayRectangle
		{
			get
			{
				return new RectangleF(this.Location, this.Size);
			}
            
			set
			{
				RectangleF oldRect = new RectangleF(this.Location, this.Size);

				if(oldRect.Left != value.Left ||
					oldRect.Top != value.Top ||
					oldRect.Width != value.Width ||
					oldRect.Height != value.Height)
				{
					// Location is applied before Size, and each raises its own change
					// notification.
					this.Location = value.Location;
					this.Size = value.Size;
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating wheather the layer is focused.
		/// </summary>
		public bool Focused
		{
			get
			{
				if(m_layerInfo == null)
					return false;

				return m_layerInfo.m_bActive;
			}
            
			set
			{
				if(m_layerInfo != null && m_layerInfo.m_bActive != value)
				{
					m_layerInfo.m_bActive = value;
					((WorkArea)m_owner).SelectedBoundChanged(false);
					InvalidateEx();
				}
			}
		}
        
		/// <summary>
		/// Gets or sets the Top of the layer/rectangle.
		/// </summary>
		public float Top
		{
			get
			{
				return this.Location.Y;
			}
            
			set
			{
				if(this.Location.Y != value)
				{
					float dy = value - this.Location.Y;
                    
					m_ptLocation = new PointF(this.Location.X, value);
					this.OnLocationChanged(new PointF(0, dy));
				}
			}
		}

		/// <summary>
		/// Gets or sets the Left of the layer/rectangle.
		/// </summary>
		public float Left
		{
			get
			{
				return this.Location.X;
			}
            
			set
			{
				if(this.Location.X != value)
				{
					float dx = value - this.Location.X;
					m_ptLocation = new PointF(value, this.Location.Y);
					this.OnLocationChanged(new PointF(dx, 0));
				}
			}
		}

		/// <summary>
		/// Gets or sets the cursor of the layer.
		/// </summary>
		public Cursor Cursor
		{
			get
			{
                
				// Without a parent there is no cursor.
				if(Parent != null)
				{
					return Parent.Cursor;
				}
				else
				{
					return null;
				}
			}
            
			set
			{
				if(Parent != null && Parent.Cursor != null)
					if(value != Parent.Cursor)
					{
						Parent.Cursor = value;
					}
			}
		}
        
		/// <summary>
		/// Gets the rectangle which contains the displayed image of the layer.
		/// </summary>
		public Rectangle PaintRectangle
		{
			get
			{
				return Rectangle.Round(m_paintRect);
			}
		}
        
		/// <summary>
		/// Gets a value indicating wheather the layer receives all of the mouse
		/// messages (mouse down is raised).
		/// </summary>
		public bool IsCaptured
		{
			get
			{
				// Mirrors the parent control's mouse capture, so all layers on the same parent
				// report the same value.
				return m_owner.Capture;
			}
		}

		/// <summary>
		/// Gets or sets layer information (as in LayerInfo) pertaining to the layer state.
		/// </summary>
		public LayerInfo LayerInfo
		{
			get
			{
				if(m_layerInfo != null)
				{
					// Refreshes the snapshot from live state before returning it, with the
					// rectangle converted to layer coordinates.
					m_layerInfo.m_bActive = this.Focused || this.Selected;
					// convert workarea to layer
					m_layerInfo.m_Rect = m_layerOwner.WorkAreaToLayer(this.DisplayRectangle);
                    
					// we won't save the color-adjusted images!
					m_layerInfo.m_pPaintImage = OriginalImage;
					// The side image is stored alongside the unadjusted original.
					m_layerInfo.m_pSideImage = SideImage;

					// part info
					m_layerInfo.m_PartInfo = PartInfo;
                    
				}
				return m_layerInfo;
			}
            
			set
			{
				if(value != null)
				{
					// Size is applied before OriginalImage, so the thumbnail built by the
					// OriginalImage setter matches the restored rectangle.
					m_layerInfo = value;
					
					// convert layer rect to work area
					Size =  m_layerOwner.LayerToWorkArea(new SizeF(value.m_Rect.Width,
						value.m_Rect.Height));
					
					Location = m_layerOwner.LayerToWorkArea(new PointF(value.m_Rect.Left,
						value.m_Rect.Top));

					Focused = value.m_bActive;
					OriginalImage = value.m_pPaintImage;

					BaseImage = value.m_pBaseImage;
					((WorkArea)m_owner).OnLayerInfoChanged(new LayerEventArgs(this));					
				}
			}
		}		
	
		/// <summary>
		/// Loads a layer from a file.
		/// </summary>
		/// <param name="strFileName">the file name of the part file (bmp, jpg, png, hmp)</param>
		/// <param name="female">whether the image is female.</param>
		public bool Load(string strFileName, bool female)
		{
			Image img = null;
			
			if(HMFilePart.IsHMPFile(strFileName))
			{
				HMFilePart hmp = new HMFilePart();
				if(hmp.Open(strFileName, female))
				{
					this.PartInfo = hmp.PartInfo;
					img = hmp.LoadHMImage();
					hmp.Close();
				}
			}
			else
			{
				try
				{
                    
					// Part info is reset before loading, so a failed load still leaves the
					// previous part info cleared.
					this.PartInfo = new SPartInfo(0);
					img = HMImageLoader.ImageFromFile(strFileName);
				}
				catch
				{
					MessageShower.ShowError(WorkArea.Instance.Localizer.GetString(XmlNodes.e_OpenBadImage));
				}
			}
            
			// A null image (failed part open or image load) returns false and leaves the layer as
			// it was, apart from the part info.
			if(img != null)
			{
				// automatically move the part to the center
				int nLeft = img.Width / -2;
				int nTop = img.Height / -2;
				int nRight = nLeft + img.Width;
				int nBottom = nTop + img.Height;

				// The rectangle is set before OriginalImage, so the thumbnail built by the
				// OriginalImage setter has the image's own size.
				DisplayRectangle = Rectangle.FromLTRB(nLeft, nTop, nRight, nBottom);
				img = HMFilePart.ChangeBpp(img, PixelFormat.Format32bppArgb);
               
				OriginalImage = img;
				// A separate copy, so disposing one image in the setters never disposes the other.
				BaseImage = img.Clone() as Image;

				m_layerInfo.m_strFileName = strFileName;
				return true;
			}
			else
			{
				return false;
			}
            
		}

		/// <summary>
		/// Calculates a rectangle from points.
		/// </summary>
		/// <param name="x1">X1</param>
		/// <param name="x2">X2</param>
		/// <param name="y1">Y1</param>
		/// <param name="y2">Y2</param>
		/// <returns>a RectangleF instance.</returns>
		private RectangleF LevelRect(float x1, float x2, float y1, float y2)
		{
			// Maps the part's two reference points onto the two target points, scaling each axis
			// on its own. Example: level_x1 = 10, level_x2 = 30, x1 = 100, x2 = 140 gives fMulX =
			// 2, fx1 = 100 - 10 * 2 = 80, and for a 50 pixel wide image fx2 = 80 + 100 = 180.
			// Equal reference coordinates divide by zero and give infinite or NaN bounds.
			float fMulX = (x2 - x1) / (PartInfo.level_x2 - PartInfo.level_x1);
			float fMulY = (y2 - y1) / (PartInfo.level_y2 - PartInfo.level_y1);

			float fx1 = x1 - 
				PartInfo.level_x1 * fMulX;
			
			float fx2 = fx1 +
				PaintImage.Width * fMulX;

			float fy1 = y1 -
				PartInfo.level_y1 * fMulY;

			float fy2 = fy1 +
				PaintImage.Height * fMulY;
			
			return RectangleF.FromLTRB(fx1, fy1, fx2, fy2);
		}
        
		/// <summary>
		/// Levels the current layer.
		/// </summary>
		/// <param name="x1">X1</param>
		/// <param name="x2">X2</param>
		/// <param name="x3">X3</param>
		/// <param name="x4">X4</param>
		/// <param name="x5">X5</param>
		/// <param name="x6">X6</param>
		/// <param name="y1">Y1</param>
		/// <param name="y2">Y2</param>
		/// <returns>true of false.</returns>
		public bool Level(float x1, float x2, float x3, float x4, float x5, float x6,
			float y1, float y2)
		{
			// Parts without reference points are not moved, and false tells the caller so.
			if(PartInfo.level_type == LevelType.NONE)
				return false;
			
			// Hats, accessories, hair, rouge and earrings stretch on x and y separately from x1/x2
			// and y1/y2. All other parts use one factor for both axes.
			if(PartInfo.IsHat() || PartInfo.IsAccessor() || PartInfo.IsHair()
				|| PartInfo.IsRouge() || PartInfo.IsEarRing())
			{
				if(PartInfo.level_type == LevelType.A || PartInfo.level_type == LevelType.B)
				{
					DisplayRectangle = LevelRect(x1, x2, y1, y2);
					return true;
				}
				else
				{
					return false;
				}
			}
			else
			{
				// One factor from a horizontal pair scales both axes, keeping the aspect ratio;
				// the y value only anchors the top. Example for A: level_x3 = 20, level_x4 = 60,
				// x3 = 200, x4 = 280 gives mul = 2, lx3 = 200 - 40 = 160, and for a 100 pixel wide
				// image lx4 = 360. Results are truncated to whole pixels.
				double mul = 0;
				switch(PartInfo.level_type)
				{
					case LevelType.A:
						mul = (double)(x4 - x3) / (double)(PartInfo.level_x4 - PartInfo.level_x3);
						int lx3 = (int)(x3 - (float)(PartInfo.level_x3 * mul));
						int lx4 = (int)(lx3 + (double)PaintImage.Width * mul);
                        
						int ly1 = (int)(y1 - (float)(PartInfo.level_y1 * mul));
						int ly2 = (int)(ly1 + (double)PaintImage.Height * mul);

						DisplayRectangle = Rectangle.FromLTRB(lx3, ly1, lx4, ly2);

						break;

					case LevelType.B:
						mul = (double)(x6 - x5) / (double)(PartInfo.level_x6 - PartInfo.level_x5); 
						int lx5 = (int)(x5 - (float)(PartInfo.level_x5 * mul));
						int lx6 = (int)(lx5 + (double)PaintImage.Width * mul);
                        
						int ly12 = (int)(y2 - (float)(PartInfo.level_y2 * mul));
						int ly22 = (int)(ly12 + (double)PaintImage.Height * mul);

						DisplayRectangle = Rectangle.FromLTRB(lx5, ly12, lx6, ly22);
						break;
				}
				// Returns true in this branch even for level types other than A and B, which leave
				// the rectangle unchanged.
				return true;
			}
		}

		/// <summary>
		/// Do a translation on the x axis to the left.
		/// </summary>
		/// <param name="dx">dx</param>
		/// <param name="redraw">false or true</param>
		public void MoveLeft(int dx, bool redraw)
		{
			RectangleF rPrev = this.DisplayRectangle;
			this.Location = new PointF(this.Location.X - dx,
				this.Location.Y);
            
			// Invalidates the union of the old and new rectangles, grown by 4 on each side, so the
			// border drawn at both positions is repainted.
			rPrev = RectangleF.Union(rPrev, this.DisplayRectangle);
			rPrev.Inflate(4, 4);
            
			// With redraw false, repainting is left to the caller.
			if(redraw)
			{
				InvalidateEx(Rectangle.Round(rPrev));
			}
		}

		/// <summary>
		/// Do a translation on the x axis to the right.
		/// </summary>
		/// <param name="dx">dx</param>
		/// <param name="redraw">false or true</param>
		public void MoveRight(int dx, bool redraw)
		{
			RectangleF rPrev = this.DisplayRectangle;
			this.Location = new PointF(this.Location.X + dx,
				this.Location.Y);
            
			rPrev = RectangleF.Union(rPrev, this.DisplayRectangle);
			rPrev.Inflate(4, 4);
            
			if(redraw)
			{
				InvalidateEx(Rectangle.Round(rPrev));
			}
		}

		/// <summary>
		/// Do a translation on the y axis upwards.
		/// </summary>
		/// <param name="dy">dy</param>
		/// <param name="redraw">false or true</param>
		public void MoveUp(int dy, bool redraw)
		{
			RectangleF rPrev = this.DisplayRectangle;
			this.Location = new PointF(this.Location.X,
				this.Location.Y - dy);
            
			rPrev = RectangleF.Union(rPrev, this.DisplayRectangle);
			rPrev.Inflate(4, 4);
            
			if(redraw)
			{
				InvalidateEx(Rectangle.Round(rPrev));
			}
		}

		/// <summary>
		///  Do a translation on the y axis downwards
		/// </summary>
		/// <param name="dy">dy</param>
		/// <param name="redraw">false or true</param>
		public void MoveDown(int dy, bool redraw)
		{
			RectangleF rPrev = this.DisplayRectangle;
			this.Location = new PointF(this.Location.X,
				this.Location.Y + dy);
            
			rPrev = RectangleF.Union(rPrev, this.DisplayRectangle);
			rPrev.Inflate(4, 4);
            
			if(redraw)
			{
				InvalidateEx(Rectangle.Round(rPrev));
			}
		}

		/// <summary>
		/// Adds an undo to the undo stack.
		/// </summary>
		public void AddUndo()
		{
			if(m_UndoRedoManager != null && m_layerOwner.UndoRedoEnabled)
			{
				UndoRedoCommand undo =
					new UndoRedoCommand(this);
        
				// Each entry captures this layer. A new entry clears the redo list, so a redo
				// cannot replay an abandoned branch.
				m_UndoRedoManager.AddUndo(undo);
				m_UndoRedoManager.ClearRedoList();
			}
		}

		/// <summary>
		/// Undoes the last action
		/// </summary>
		public void Undo()
		{
			// Does nothing while the owner has undo and redo disabled.
			if(m_UndoRedoManager != null && m_layerOwner.UndoRedoEnabled)
			{
				m_UndoRedoManager.Undo();
			}
		}

		/// <summary>
		/// Redoes the last action
		/// </summary>
		public void Redo()
		{
			if(m_UndoRedoManager != null && m_layerOwner.UndoRedoEnabled)
			{
				m_UndoRedoManager.Redo();
			}
		}

		/// <summary>
		/// Creates a layer instance from a provided LayerInfo instance.
		/// </summary>
		/// <param name="workArea">the workarea to assign to parent.</param>
		/// <param name="layInfo">the LayerInfo class to get information from.</param>
		/// <returns>a Layer instance.</returns>
		public static Layer FromLayerInfo(WorkArea workArea, LayerInfo layInfo)
		{
			// A missing argument yields null rather than an exception.
			if(layInfo == null || workArea == null)			
				return null;
            
			Layer layer = new Layer(workArea);
			layer.Size = new SizeF(layInfo.m_Rect.Width,
				layInfo.m_Rect.Height);
            
			layer.Location = new PointF(layInfo.m_Rect.Left,
				layInfo.m_Rect.Top);
            
			layer.Focused = layInfo.m_bActive;
            
			layer.OriginalImage = layInfo.m_pPaintImage;
			layer.SideImage = layInfo.m_pSideImage;

			if(layer.OriginalImage.PixelFormat != PixelFormat.Format32bppArgb)
			{
				layer.OriginalImage = HMFilePart.ChangeBpp(
					layer.OriginalImage,  PixelFormat.Format32bppRgb);
			}

			// The supplied info replaces the one the constructor created only after the images are
			// set. From here on, state and colour options come from layInfo.
			layer.m_layerInfo = layInfo;
			layer.m_partInfo = layInfo.m_PartInfo;

			return layer;
		}

        
		/// <summary>
		/// Should be called when the parent's size changes.
		/// </summary>
		public void OnParentResized()
		{
			this.LayerChanged();
		}

		/// <summary>
		/// Invalidates the parent control's contents within the specialized rectangle only.
		/// </summary>
		/// <param name="rect">invalidate region</param>
		public void InvalidateEx(Rectangle rect)
		{
			if(m_owner != null)
				m_owner.Invalidate(rect);
		}

		/// <summary>
		/// Invalidates the parent control's contents.
		/// </summary>
		public void InvalidateEx()
		{
			if(m_owner != null)
				m_owner.Invalidate();
		}
        
		/// <summary>
		/// Draws the border of the layer.
		/// </summary>
		/// <param name="g">the Graphics variable</param>
		/// <param name="clipRect">the clipping rectangle</param>
		protected void DrawBorder(Graphics g, Rectangle clipRect)
		{
			RectangleF rect = clipRect; 
			if(!Selected)
			{
				g.FillRectangles(Brushes.White, m_smallRects);
				g.DrawRectangles(Pens.Black, m_smallRects);
			}

			rect = new RectangleF(BorderThickness,
				BorderThickness,
				rect.Width - BorderThickness * 2 - 1,
				rect.Height - BorderThickness * 2 - 1);

			rect.Offset(Location);

			g.DrawRectangle(new Pen(new HatchBrush(HatchStyle.Percent25,
				Color.Blue), 1),
				rect.Left, rect.Top, rect.Width, rect.Height);

			rect = new RectangleF(rect.X + 1, rect.Y + 1,
				rect.Width - 1, rect.Height - 1);
            
			if(!IsCaptured)
			{
				ControlPaint.DrawFocusRectangle(g, Rectangle.Round(rect));
			}         
		}

		/// <summary>
		/// Draws the border with another method.
		/// </summary>
		/// <param name="pe">the PaintEventArgs</param>
		protected void DrawBorder(PaintEventArgs pe)
		{
			RectangleF rect = this.DisplayRectangle;
            
			if(pe.Graphics.IsClipEmpty)
			{
				rect = pe.ClipRectangle;
			}

			// remove the resizer area
			rect = new RectangleF(BorderThickness,
				BorderThickness,
				rect.Width  - BorderThickness * 2,
				rect.Height - BorderThickness * 2);

			rect.Offset(this.Location);

			if(this.IsCaptured)
			{
				Pen pen = new Pen(Color.Black);
				pen.DashStyle = DashStyle.DashDot;

				pe.Graphics.DrawRectangle(pen,
					rect.Left, rect.Top, rect.Width, rect.Height);
                
				pen.Dispose();
			}
			else
			{
				ControlPaint.DrawFocusRectangle(pe.Graphics, Rectangle.Round(rect));
			}
		}
        
		/// <summary>
		/// Whether the Image Options are default.
		/// </summary>
		public bool IsDefaultOptions
		{
			get
			{
				// Must match the values written by SetDefaultOptions, or a reset would still
				// report non-default options.
				return (m_layerInfo.m_nShiftAlpha == 255 &&
					m_layerInfo.m_nShiftR == 0 &&
					m_layerInfo.m_nShiftG == 0 &&
					m_layerInfo.m_nShiftB == 0 &&
					m_layerInfo.m_nBrightness == 0 &&
					m_layerInfo.m_nContrast == 100 &&
					m_layerInfo.m_nShiftSat == 0 &&
					m_layerInfo.m_nShiftHue == 0);
			}
		}

		/// <summary>
		/// Sets default Image Options.
		/// </summary>
		public void SetDefaultOptions()
		{
			// Captured before the reset, so the change event fires only when something actually
			// changed.
			bool bLastOptionsWereDefault = IsDefaultOptions;
            
			m_layerInfo.m_nShiftAlpha = 255;
			m_layerInfo.m_nShiftR = 0;
			m_layerInfo.m_nShiftG = 0;
			m_layerInfo.m_nShiftB = 0;
			m_layerInfo.m_nBrightness = 0;
			m_layerInfo.m_nContrast = 100;
			m_layerInfo.m_nShiftSat = 0;
			m_layerInfo.m_nShiftHue = 0;
            
			if(!bLastOptionsWereDefault)
			{
				// call event. We are no default any more
				((WorkArea)Parent).OnLayerInfoChanged(new LayerEventArgs(this));
			}
		}

		/// <summary>
		/// Gets thumbnail image.
		/// </summary>
		/// <param name="originalImage">original image</param>
		/// <param name="sz">size of the image</param>
		/// <returns></returns>
		protected System.Drawing.Image GetThumb(Image originalImage, Size sz)
		{
			// Zero width or height yields no thumbnail, while negative sizes are raised to 1
			// pixel.
			if(sz.Height == 0 || sz.Width == 0 ||
				originalImage.PixelFormat == 0)
				return null;
            
			if(sz.Height < 0)
			{
				sz.Height = 1;
			}
            
			if(sz.Width < 0)
			{
				sz.Width = 1;
			}
            
			// Always 32bpp ARGB, so the thumbnail keeps per-pixel alpha for hit testing and
			// transparent saving.
			Image ret = new Bitmap(sz.Width, sz.Height, PixelFormat.Format32bppArgb);
			using(Graphics g = Graphics.FromImage(ret))
			{
                
				g.InterpolationMode = 
					InterpolationMode.HighQualityBicubic;
                
				ImageAttributes ia = new ImageAttributes();
            
				ColorMatrix matrix = new ColorMatrix();
            
				// adjust all
				matrix = DrawHelper.OffsetARGB(
					matrix, m_layerInfo.m_nShiftAlpha / 255.0f,
					m_layerInfo.m_nShiftR / 255.0f,
					m_layerInfo.m_nShiftG / 255.0f,
					m_layerInfo.m_nShiftB / 255.0f);
            
				matrix = DrawHelper.SetBrightness(matrix,
					m_layerInfo.m_nBrightness / 255.0f);
            
				matrix = DrawHelper.SetContrast(matrix,
					m_layerInfo.m_nContrast / 100.0f);
            
				// Saturation 0 gives (0 + 128) / 128 = 1, unchanged. Hue 128 gives 180 degrees.
				matrix = DrawHelper.Saturate(matrix,
					(m_layerInfo.m_nShiftSat + 128.0f) / 128.0f);
                
				matrix = DrawHelper.SimpleHueRotate(matrix,
					m_layerInfo.m_nShiftHue * 180.0f / 128.0f);

				ia.SetColorMatrix(matrix,
					ColorMatrixFlag.Default,
					ColorAdjustType.Bitmap);

				// draw the current image, through destination points: libgdiplus does not scale in
				// the destination-rectangle overload when one side keeps its size
				g.DrawImage(originalImage,
					new Point[] { Point.Empty, new Point(ret.Width, 0), new Point(0, ret.Height) },
					new Rectangle(0, 0,
					originalImage.Width,
					originalImage.Height), GraphicsUnit.Pixel,
					ia);
			}
            
			return ret;
		}

		/// <summary>
		/// May normalizes resizing.
		/// </summary>
		/// <param name="dx">Width</param>
		/// <param name="dy">Height</param>		
		protected bool NormalizeResize(ref float dx, ref float dy)
		{
			// optionally normalize resizing
			if(m_currBorder == RESIZE_BORDER.RB_BOTTOMRIGHT || 
				m_currBorder == RESIZE_BORDER.RB_TOPLEFT) 
			{
				// Corner handles keep the aspect ratio, with the longer side following the shorter
				// side's delta. Example: 200 x 100 (ratio 2) dragged by dx = 10 gives dy = 5; 100
				// x 200 (ratio 0.5) dragged by dy = 20 gives dx = 10. A zero dx returns false and
				// leaves both deltas unchanged.
				if(Math.Abs(dx) > 0)
				{
					float ratio = this.Width / this.Height;
					if(this.Width < this.Height)
					{
						dx = dy;
						dx = dx * ratio;
					}
					else
					{
						dy = dx;
						dy = dy / ratio;
					}
				}
				else
					return false;
			}

			// optionally normalize resizing
			if(m_currBorder == RESIZE_BORDER.RB_BOTTOMLEFT || 
				m_currBorder == RESIZE_BORDER.RB_TOPRIGHT) 
			{
				// On these corners one axis grows while the other shrinks in screen coordinates,
				// so the delta is negated before scaling.
				if(Math.Abs(dx) > 0)
				{
					float ratio = this.Width / this.Height;
					if(this.Width < this.Height)
					{
						dx = -dy;
						dx = dx * ratio;
					}
					else
					{
						dy = -dx;
						dy = dy / ratio;
					}
				}
				else
					return false;
			}

			// Edge handles and moves are never normalized and always return true.
			return true;
		}
		
		/// <summary>
		/// Creates a region out of image.
		/// </summary>
		/// <param name="bmp">Bitmap.</param>
		/// <returns></returns>
		protected System.Drawing.Region MakeRegion(Bitmap bmp)
		{
			GraphicsPath gp = new GraphicsPath();
			Color color = Color.Empty;

			if(Parent != null)
			{
				color = Color.FromArgb(0, 0, 0, 0);
			}
			
			for (int y = 0; y < bmp.Height; y++)
				for (int x = 0; x < bmp.Width; x++)
				{
					// Only pixels whose ARGB is exactly zero are left out. With no parent the
					// comparison is against Color.Empty, which a read pixel never equals, so every
					// pixel is included. This takes one GetPixel call and one 1x1 rectangle per
					// pixel.
					if(bmp.GetPixel(x, y) != color)
					{
						gp.AddRectangle(new Rectangle(x, y, 1, 1));
					}
				}

			return new Region(gp);
		}

		/// <summary>
		/// Overriden from Object.Equals
		/// </summary>
		/// <param name="obj"></param>
		/// <returns>whether they are equal</returns>
		public override bool Equals(object obj)
		{
			if(obj == null)
				return false;

			return obj is Layer && ((Layer)obj == this);
		}

		/// <summary>
		/// Overriden from Object.GetHashCode
		/// </summary>
		/// <returns>the hash code</returns>
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>
		/// Resets capture clicks
		/// </summary>
		public void ResetCapture()
		{
			m_prevClick = Point.Empty;			
			// Rebuilds the thumbnail at the current rounded size, for example after a resize ends.
			if(OriginalImage != null)
				PaintImage = GetThumb(OriginalImage,
					Rectangle.Round(DisplayRectangle).Size);
		}

		/// <summary>
		/// Paints the layer, triggers the PaintEvent.
		/// </summary>
		/// <param name="g">the graphics</param>
		/// <param name="clipRect">the clipping rectangle.</param>
		public void Paint(Graphics g, Rectangle clipRect)
		{
			PaintEventArgs pe = new PaintEventArgs(g, clipRect);
			this.OnPaint(pe);
		}

		/// <summary>
		/// Resets image to original size/appearance.
		/// </summary>
		public void ResetToOriginal()
		{
			// Does nothing until SaveOriginalState has recorded an initial image.
			if(InitialImage != null)
			{
				// revert back image
				this.BaseImage = InitialImage.Clone() as Image;
                
				// Options are reset before OriginalImage is assigned, so the rebuilt thumbnail
				// uses default colours.
				this.SetDefaultOptions();
                
				this.OriginalImage = this.BaseImage.Clone() as Image;
				// Size is restored to the saved one while the current position is kept.
				this.DisplayRectangle = new RectangleF(this.DisplayRectangle.Location,
					m_iniRect.Size);

				// invalidate
				this.InvalidateEx(Rectangle.Round(this.DisplayRectangle));
			}
		}

		/// <summary>
		/// Saves original state of image.
		/// </summary>
		public void SaveOriginalState()
		{
			if(InitialImage == null)
			{
				// Only the first call records a snapshot; later calls keep it, so a reset returns
				// to the earliest saved state.
				InitialImage = BaseImage.Clone() as Image;

				m_iniRect = DisplayRectangle;
			}
		}

		/// <summary>
		/// Saves the layer as an image.
		/// </summary>
		/// <param name="strFileName">File name to save</param>
		/// <param name="imgFormat">image format</param>
		public void SaveAsImage(string strFileName, ImageFormat imgFormat)
		{
			if(PaintImage != null)
			{
				if(File.Exists(strFileName))
					File.Delete(strFileName);
				
				// PNG and TIFF keep alpha, so the colour-adjusted display image is written as it
				// is.
				if(imgFormat == ImageFormat.Png ||
					imgFormat == ImageFormat.Tiff)
				{
					PaintImage.Save(strFileName, imgFormat);
				}
				else
				{
					// Other formats are flattened onto white, so transparent areas come out white.
					Image img = new Bitmap(this.PaintImage.Width, this.PaintImage.Height);
					Graphics g = Graphics.FromImage(img);

					// changed to white
					g.FillRectangle(Brushes.White, 0, 0, img.Width, img.Height);
					g.DrawImage(this.PaintImage, 0, 0);
					
					img.Save(strFileName, imgFormat);
                    
					g.Dispose();
					img.Dispose();
					g = null;
					img = null;
				}
			}
		}

		/// <summary>
		/// Saves the layer as a part file.
		/// </summary>
		/// <param name="strFileName">the filename to save</param>
		/// <returns>true or false</returns>
		public bool SaveAsPart(string strFileName)
		{
			bool bRet = true;
			
			try
			{
				IFormatter serializer = new BinaryFormatter();
                
				// Check whether the file already exists
				if(File.Exists(strFileName))
					File.Delete(strFileName);
                
				using(Stream stream = File.Create(strFileName))
				{
                
					// do not modify the original image since we don't want to
					// get it mixed up with the view
					LayerInfo infoToSave = new LayerInfo();
                
					infoToSave.m_bActive = Focused;
					// convert workarea to layer
					infoToSave.m_Rect = m_layerOwner.WorkAreaToLayer(DisplayRectangle);
                
					// The colour adjustments are baked in at the layer-coordinate size. Initial
					// and base images are not stored.
					Image img = GetThumb(OriginalImage,
						Rectangle.Round(infoToSave.m_Rect).Size);                   

					infoToSave.m_pPaintImage = img;
					infoToSave.m_PartInfo = this.PartInfo;
					
					infoToSave.m_pInitialImage = null;
					infoToSave.m_pBaseImage = null;
					
					infoToSave.Flags = SerializationFlags.Part;
					infoToSave.m_strFileName = strFileName;

					// treat it as a part file for mainlayers
					serializer.Serialize(stream, infoToSave);
                    
					// The file name is updated only after serialization succeeds. On any exception
					// a warning is shown and false is returned.
					m_layerInfo.m_strFileName = strFileName;
                    
					stream.Flush();
				}
			}
			catch(Exception ex)
			{
				MessageShower.ShowWarningOK(ex.Message);
				bRet = false;
			}

			return bRet;
		}
        
		/// <summary>
		/// Performs a hit test at a specialized coordinates.
		/// </summary>
		/// <param name="x">x</param>
		/// <param name="y">y</param>
		/// <returns>whether this layer contains this point or not.</returns>
		public bool HitTest(int x, int y)
		{
			return HitTest(new Point(x, y));
		}

		/// <summary>
		/// Performs a hit test at a specialized coordinates.
		/// </summary>
		/// <param name="pt">pt</param>
		/// <returns>whether this layer contains this point or not.</returns>
		public bool HitTest(Point pt)
		{
			// for performance reasons, we won't check image format
			if(PaintImage == null)
				return false;
            
			// check image points
			Bitmap bmp = this.PaintImage as Bitmap;

			// Click position in image pixels; the location is truncated to whole pixels before
			// subtracting.
			int dx = pt.X - (int)this.Location.X;
			int dy = pt.Y - (int)this.Location.Y;
            
			// Only points strictly inside the image qualify, leaving out the first and last row
			// and column, because the 2x2 block below also reads dx + 1 and dy + 1. For a 100
			// pixel wide image dx may run from 1 to 98.
			if(dx > 0 && dy > 0 && dx < bmp.Width - 1 && dy < bmp.Height - 1)
			{
				Color color1;
				Color color2;
				Color color3;
				Color color4;
                
				color1 = bmp.GetPixel(dx, dy);
				color2 = bmp.GetPixel(dx + 1, dy);
				color3 = bmp.GetPixel(dx, dy + 1);
				color4 = bmp.GetPixel(dx + 1, dy + 1);
                
                
				// A hit if any of the four pixels has non-zero alpha, so a click about one pixel
				// off an opaque edge still selects the layer.
				if(color1.A != 0 || color2.A != 0 || color3.A != 0 ||
                    color4.A != 0)
				{	
					return true;
				}
			}
            
			// check rectangle
			if(this.Focused)
			{
				// Resize handles count as hits only while the layer is focused, even over
				// transparent pixels.
				foreach(Rectangle rc in m_smallRects)
				{
					RectangleF rcf = (RectangleF)rc;
					if(rcf.Contains(pt.X, pt.Y))
					{
						return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Paints a preview of this layer.
		/// </summary>
		/// <param name="g">Graphics</param>
		/// <param name="rect">Intended area for painting</param>
		public void PaintPreview(Graphics g, Rectangle rect)
		{
            
			PaintPreview(g, this.PaintImage, rect);
		}

		/// <summary>
		/// Paints a preview of this layer.
		/// </summary>
		/// <param name="g">Graphics</param>
		/// <param name="img">an image to paint (may be solid color mask for shadows)</param>
		/// <param name="rect">Intended area for painting</param>
		public void PaintPreview(Graphics g, Image img, Rectangle rect)
		{	
			if(!rect.IsEmpty)
			{
				// 2, 2 for the white border around the images
				Rectangle rc = new Rectangle((int)m_paintRect.X - rect.Left,
					(int)m_paintRect.Y - rect.Top,
					(int)m_paintRect.Width - 2, (int)m_paintRect.Height - 2);

				if(img != null)
				{
					g.DrawImage(img, rc);
				}

			}
		}

		#region Events
		
		
		/// <summary>
		/// The OnPaint implementation.
		/// </summary>
		/// <param name="e">PaintEventArgs</param>
		protected void OnPaint(PaintEventArgs e)
		{
			// just to be on the safe side
			if(!e.Graphics.IsClipEmpty)
			{
				e.Graphics.DrawImage(PaintImage, m_paintRect);
			}
            
			// try to paint our border even if it is out of the control
			if(Focused || Selected)
			{
				// The border is drawn for focused or selected layers, even outside the painted
				// image.
				DrawBorder(e);
			}
		}

		/// <summary>
		/// OnLocationChanged implementation.
		/// </summary>
		protected void OnLocationChanged(PointF dxdy)
		{
			// During a drag (captured) the work area is not told about each step.
			if(m_layerOwner != null && 
				!IsCaptured)
			{
				WorkArea workArea = m_layerOwner as WorkArea;
				// Only the position moved, so the current size is passed as both old and new.
				workArea.OnLayerDisplayRectChanged(new LayerDisplayRectChangedEventArgs(this,
					dxdy, Size, Size));
			}
            
			this.LayerChanged();
		}

		/// <summary>
		/// OnSizeChanged implementation.
		/// </summary>
		/// <param name="oldSize">Old size</param>
		/// <param name="newSize">New Size</param>
		protected void OnSizeChanged(SizeF oldSize, SizeF newSize)
		{
			if(m_layerOwner != null)
			{
				WorkArea workArea = m_layerOwner as WorkArea;
				
				if(!IsCaptured)
				{
					workArea.OnLayerDisplayRectChanged(new LayerDisplayRectChangedEventArgs(this,
						PointF.Empty, oldSize, newSize));
				}
				
				// Resize notification fires even during capture, unlike the display-rect
				// notification.
				workArea.OnLayerResized(new LayerEventArgs(this));
			}
            
			this.LayerChanged();
		}

		/// <summary>
		/// OnMouse.Down implementation.
		/// </summary>
		/// <param name="e">MouseEventArgs</param>
		public void OnMouseDown(MouseEventArgs e)
		{
			// left click
			if(e.Button == MouseButtons.Left)
			{
				// Only the left button records a click. Point.Empty marks the state of having no
				// click.
				m_prevClick = new Point(e.X, e.Y);
			}            
		}

		/// <summary>
		/// OnMouse.Up implementation.
		/// </summary>
		/// <param name="e">MouseEventArgs</param>
		public void OnMouseUp(MouseEventArgs e)
		{
			if(e.Button == MouseButtons.Left)
			{
				m_prevClick = Point.Empty;
				InvalidateEx(Rectangle.Round(this.DisplayRectangle));
			}
		}

		/// <summary>
		/// The OnLostFocus implementation.
		/// </summary>
		/// <param name="e">EventArgs</param>
		protected void OnLostFocus(EventArgs e)
		{
			InvalidateEx(Rectangle.Round(DisplayRectangle));
			m_prevClick = Point.Empty;
		}

		/// <summary>
		/// The OnMouseLeave implementation.
		/// </summary>
		/// <param name="e">EventArgs</param>
		public void OnMouseLeave(EventArgs e)
		{
			m_prevClick = Point.Empty;
			InvalidateEx(Rectangle.Round(DisplayRectangle));
		}
        
		/// <summary>
		/// The OnMouseMove implementation.
		/// </summary>
		/// <param name="e">MouseEventArgs</param>
		public void OnMouseMove(MouseEventArgs e)
		{
			// Check if the mouse messages are redirected to our control
			if(IsCaptured)
			{
				// While captured, every move goes to the drag, skipping handle detection, so the
				// border chosen at mouse down stays fixed.
				MoveResizeIfPossible(e);
				return;
			}

			Point pt = new Point(e.X, e.Y);

			// the smallest rectangle wouldn't tell us when is the mouse leaving
			if(DisplayRectangle.Contains(pt))
			{
				// check hit test of body
				if(!m_paintRect.Contains(pt))
				{
					OnMouseLeave(new EventArgs());
				}
			}

			// check regions
			if(m_smallRects[0].Contains(pt))
			{
				m_currBorder = RESIZE_BORDER.RB_TOPLEFT;
			}
			else if(m_smallRects[1].Contains(pt))
			{
				m_currBorder = RESIZE_BORDER.RB_TOP;
			}
			else if(m_smallRects[2].Contains(pt))
			{
				m_currBorder = RESIZE_BORDER.RB_TOPRIGHT;
			}
			else if(m_smallRects[3].Contains(pt))
			{
				m_currBorder = RESIZE_BORDER.RB_RIGHT;
			}
			else if(m_smallRects[4].Contains(pt))
			{
				m_currBorder = RESIZE_BORDER.RB_BOTTOMRIGHT;
			}
			else if(m_smallRects[5].Contains(pt))
			{
				m_currBorder = RESIZE_BORDER.RB_BOTTOM;
			}
			else if(m_smallRects[6].Contains(pt))
			{
				m_currBorder = RESIZE_BORDER.RB_BOTTOMLEFT;
			}
			else if(m_smallRects[7].Contains(pt))
			{
				m_currBorder = RESIZE_BORDER.RB_LEFT;
			}
			else
			{
				// Outside the handles the border is always RB_MOVE, but the move cursor shows only
				// over an opaque pixel of a focused layer.
				if(HitTest(e.X, e.Y) && Focused)
				{
					this.Cursor = Cursors.SizeAll;
				}
				else
				{
					this.Cursor = Cursors.Default;
				}
                
				m_currBorder = RESIZE_BORDER.RB_MOVE;
			}
		}

		#endregion // events
	}

}
