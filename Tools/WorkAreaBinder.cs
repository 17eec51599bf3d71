/*
 * Holds two tools built on the shared work area. WorkAreaBinder lets the user drag a pair of
 * marker points for the eyes, lips or ears level: mouse down starts tracking, mouse moves update
 * the points and repaint, and mouse up passes the points to the work area's matching Modify
 * method, while the paint handler draws crosshair markers at them. BrandColorer builds a list of
 * recolored thumbnails of the active layer, one per palette color, and rebuilds it when the
 * palette, the active layer or the focused layer's info changes, reporting each rebuild to its
 * owner through ToolPropertyChanged.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;
using Bradanor.SA.Core;
using Bradanor.SA.IO;

namespace Bradanor.SA.Tools
{
	/// <summary>
	/// The tool is intended for processing of the workarea axis bindings.
	/// </summary>
	#region WorkAreaBinder
	public class WorkAreaBinder : IToolApplicator
	{
		/// <summary>
		/// The workarea.
		/// </summary>
		private WorkArea m_workArea;
		/// <summary>
		/// The current coordinate of the left side of bind.
		/// </summary>
		private PointF m_leftPoint;
		/// <summary>
		/// The current coordinate of the right side of bind.
		/// </summary>
		private PointF m_rightPoint;

		/// <summary>
		/// True between mouse down and mouse up; mouse moves change the points only while it is
		/// set.
		/// </summary>
		private bool m_bToolStarted;
		/// <summary>
		/// Backing field for CurrentBindLevel; the setter reacts only to a different value.
		/// </summary>
		private BindLevel m_curBindLevel;
		/// <summary>
		/// Owner told about level changes; it may be null, which the setter checks.
		/// </summary>
		private ToolsManager m_toolOwner;

		// constructor for this tool
		public WorkAreaBinder(ToolsManager toolsManager)
		{
			m_toolOwner = toolsManager;
			m_workArea = WorkArea.Instance;
			// Layers stay locked while this tool is active; ToolsManager.RemoveTool unlocks them.
			m_workArea.LockLayers = true;
			// Assigning through the property runs Update when the value changes, which loads the
			// eye marker points and cursor.
			CurrentBindLevel = BindLevel.Eyes;
			m_bToolStarted = false;

			m_workArea.Paint += new PaintEventHandler(WorkAreaBinderPaint);
			m_workArea.MouseUp += new MouseEventHandler(WorkAreaBinderMouseUp);
			m_workArea.MouseDown += new MouseEventHandler(WorkAreaBinderMouseDown);
			m_workArea.MouseMove += new MouseEventHandler(WorkAreaBinderMouseMove);

			m_workArea.ScrollEvent += new WorkArea.ScrollHandler(this.WorkAreaScrollEvent);

			m_workArea.Invalidate();
		}

		/// <summary>
		/// After a scroll the points are copied unrounded from the work area's stored positions for
		/// the current level, which replaces any drag not yet committed by a mouse up.
		/// </summary>
		private void WorkAreaScrollEvent(object sender, EventArgs e)
		{
			switch(CurrentBindLevel)
			{
				case BindLevel.Ears:
					m_leftPoint = m_workArea.LeftLevelEars;
					m_rightPoint = m_workArea.RightLevelEars;
					break;
				case BindLevel.Lips:
					m_leftPoint = m_workArea.LeftLevelLips;
					m_rightPoint = m_workArea.RightLevelLips;
					break;
				case BindLevel.Eyes:
					m_leftPoint = m_workArea.LeftLevelEye;
					m_rightPoint = m_workArea.RightLevelEye;
					break;
			}
		}

		// mouse event handlers
		private void WorkAreaBinderMouseDown(object sender, MouseEventArgs e)
		{
			// Calling the move handler right away means a single click already moves a point to
			// the click position.
			m_bToolStarted = true;
			WorkAreaBinderMouseMove(sender, e);
		}

		private void WorkAreaBinderMouseUp(object sender, MouseEventArgs e)
		{
			// The drag ends, and the points are written back to the work area for the current
			// level on every mouse up.
			m_bToolStarted = false;
			switch (CurrentBindLevel)
			{
				case BindLevel.Ears:
					m_workArea.ModifyEarsPosition(m_leftPoint, m_rightPoint);
					break;
				case BindLevel.Eyes:
					m_workArea.ModifyEyesPosition(m_leftPoint, m_rightPoint);
					break;
				case BindLevel.Lips:
					m_workArea.ModifyLipsPosition(m_leftPoint, m_rightPoint);
					break;
			}
		}
		
		private void WorkAreaBinderMouseMove(object sender, MouseEventArgs e)
		{
			if (m_bToolStarted)
			{
				// Left button: a point left of the right marker moves the left marker, otherwise
				// the right one moves. Right button: a point left of the left marker moves the
				// left marker, otherwise the right one. Both markers then take the cursor's y,
				// keeping the line horizontal. Example: markers at x 100 and 200 and a click at x
				// 150 move the left marker with the left button and the right marker with the
				// right button.
				switch (e.Button)
				{
					case MouseButtons.Left:
						if (e.X < m_rightPoint.X)
							m_leftPoint.X = e.X;
						else
							m_rightPoint.X = e.X;
						m_leftPoint.Y = e.Y;
						m_rightPoint.Y = e.Y;
						break;
					case MouseButtons.Right:
						if (e.X < m_leftPoint.X)
							m_leftPoint.X = e.X;
						else
							m_rightPoint.X = e.X;	
						m_leftPoint.Y = e.Y;
						m_rightPoint.Y = e.Y;
						break;
				}
				m_workArea.Invalidate();
			}
		}

		private void WorkAreaBinderPaint(object sender, PaintEventArgs e)
		{
			DrawDefiner(e.Graphics, m_leftPoint, m_rightPoint, this.CurrentBindLevel);
		}

		/// <summary>
		/// Special drawing method to draw the marker using PointF variables.
		/// </summary>
		/// <param name="g">The Graphics object.</param>
		/// <param name="left">The left point of marker.</param>
		/// <param name="right">The right point of marker.</param>
		/// <param name="levelType">The bind level.</param>
		protected void DrawDefiner(Graphics g, PointF left, PointF right, BindLevel levelType)
		{
			// Each shape is drawn first white, then black dashed 3 on and 4 off, so the marker
			// shows on both dark and light images.
			Pen penBlack = new Pen(Color.Black, 1), penWhite = new Pen(Color.White, 1);
			float[] dashValues = { 3, 4 };
			// w is the radius of the eye circles, and each line reaches 2 * w past its point: 26
			// pixels at the default of 13, 60 for ears.
			int w = 13;
			penBlack.DashStyle = System.Drawing.Drawing2D.DashStyle.Custom;
			penBlack.DashPattern = dashValues;
			if (levelType == BindLevel.Eyes)
			{
				// An eye point at (100, 80) gets a circle with a bounding box at (87, 67) of 26 by
				// 26.
				g.DrawEllipse(penWhite, left.X - w, left.Y - w, 2 * w, 2 * w);
				g.DrawEllipse(penBlack, left.X - w, left.Y - w, 2 * w, 2 * w);
				g.DrawEllipse(penWhite, right.X - w, right.Y - w, 2 * w, 2 * w);
				g.DrawEllipse(penBlack, right.X - w, right.Y - w, 2 * w, 2 * w);
			}
			// Ears widen the crosshair to w = 30; eyes and lips keep 13.
			if (levelType == BindLevel.Ears)
				w = 30;

			// horizontal line
			g.DrawLine(penWhite, left.X - 2*w, left.Y, right.X + 2*w, left.Y);
			g.DrawLine(penBlack, left.X - 2*w, left.Y, right.X + 2*w, left.Y);

			// left vertical line
			g.DrawLine(penWhite, left.X, left.Y - 2*w, left.X, left.Y + 2*w);
			g.DrawLine(penBlack, left.X, left.Y - 2*w, left.X, left.Y + 2*w);
	
			// right vertical line
			g.DrawLine(penWhite, right.X, right.Y - 2*w, right.X, right.Y + 2*w);
			g.DrawLine(penBlack, right.X, right.Y - 2*w, right.X, right.Y + 2* w);
		}

		#region IDisposable

		public void Dispose()
		{
			if (m_workArea != null)
			{
				m_workArea.Paint -= new PaintEventHandler(WorkAreaBinderPaint);
				m_workArea.MouseUp -= new MouseEventHandler(WorkAreaBinderMouseUp);
				m_workArea.MouseDown -= new MouseEventHandler(WorkAreaBinderMouseDown);
				m_workArea.MouseMove -= new MouseEventHandler(WorkAreaBinderMouseMove);
				m_workArea.ScrollEvent -= new WorkArea.ScrollHandler(WorkAreaScrollEvent);

				// Releases the layers the work area holds as captured, then repaints without the
				// markers.
				m_workArea.ResetCapturedLayers();
				m_workArea.Invalidate();
			}
		}

		#endregion

		#region modification

		/// <summary>
		/// Updates zones for the appropriate type of level.
		/// </summary>
		public void Update()
		{
			switch (this.CurrentBindLevel)
			{
				case BindLevel.Eyes:
					// Cursors load from resources named relative to this tool's type; the ears
					// level reuses the lips cursor.
					m_workArea.Cursor = new Cursor(this.GetType(), "EyeSelect.cur");
					// Point.Round snaps the stored positions to whole pixels, so (120.6, 80.4)
					// becomes (121, 80).
					m_leftPoint = Point.Round(m_workArea.LeftLevelEye);
					m_rightPoint = Point.Round(m_workArea.RightLevelEye);
					break;
				case BindLevel.Lips:
					m_workArea.Cursor = new Cursor(this.GetType(), "LipsSelect.cur");
					m_leftPoint = Point.Round(m_workArea.LeftLevelLips);
					m_rightPoint = Point.Round(m_workArea.RightLevelLips);
					break;
				case BindLevel.Ears:
					m_workArea.Cursor = new Cursor(this.GetType(), "LipsSelect.cur");
					m_leftPoint = Point.Round(m_workArea.LeftLevelEars);
					m_rightPoint = Point.Round(m_workArea.RightLevelEars);
					break;
			}
			m_workArea.Invalidate();
		}

		#endregion

		#region properties

		/// <summary>
		/// Property to set and get tool level.
		/// </summary>
		public BindLevel CurrentBindLevel
		{
			get{return m_curBindLevel;}
			set
			{
				if(m_curBindLevel!=value)
				{
					m_curBindLevel = value;
					// The owner's ToolPropertyChanged fires with this tool as the object, then
					// Update reloads the points and cursor.
					if (m_toolOwner != null)
						m_toolOwner.OnToolPropertyChangedEvent(new ToolChangedEventArgs(Tool.WorkAreaBinder, this));

					this.Update();
				}
			}
		}

		#endregion
	}
	#endregion

    #region BrandColorer
	/// <summary>
	/// The tool class that is intented for colorizing of hair parts of the character.
	/// </summary>
	public class BrandColorer : IToolApplicator
	{
		private WorkArea m_workArea;
		/// <summary>
		/// Thumbnails built one per palette color; ClearItemsList disposes them.
		/// </summary>
		private ArrayList m_colThumbs;
		private Color[] m_colPalette;
		private Size m_thumbSize;
		private ToolsManager m_toolsOwner;
		/// <summary>
		/// False when the active layer's part type is excluded from coloring or no image was
		/// available; set by MakeColourThumbs.
		/// </summary>
		private bool m_bSuccess;

		/// <summary>
		/// Main constructor for this tool.
		/// </summary>
		public BrandColorer(ToolsManager toolsManager)
		{
			m_workArea = WorkArea.Instance;
			m_colThumbs = new ArrayList();
			// A size of 130 by 170 used both for resampling and for the fallback message image.
			this.ThumbSize = new Size(130, 170);
			m_workArea.ActiveLayerChanged += new WorkArea.ActiveLayerChangedHandler(BrandActiveLayerChanged);
            m_workArea.LayerInfoChanged += new WorkArea.LayerInfoChangedHandler(workArea_LayerInfoChanged);
			m_toolsOwner = toolsManager;
		}

        /// <summary>
        /// Info changes on the focused layer rebuild the thumbnails exactly as an active layer
        /// change does; other layers are ignored.
        /// </summary>
        private void workArea_LayerInfoChanged(object sender, LayerEventArgs args)
        {
            if (args.Layer.Focused)
                BrandActiveLayerChanged(sender, EventArgs.Empty);
        }

		#region event handlers
		private void BrandActiveLayerChanged(object sender, EventArgs args)
		{
			// Nothing is rebuilt while a multi-selection is in progress.
			if ((m_workArea != null) && (!m_workArea.MultiSelectStarted))
			{
				this.ClearItemsList();
				this.Update();
				if(m_toolsOwner != null)
					m_toolsOwner.OnToolPropertyChangedEvent(new ToolChangedEventArgs(Tool.HairColor, this));
			}
		}
		#endregion

		#region Methods

		protected void ClearItemsList()
		{
			// Removes from the front and disposes each image, leaving the list empty.
			while (this.Thumbnails.Count > 0)
			{
				Image curImage = (Image)this.Thumbnails[0];
				this.Thumbnails.RemoveAt(0);
				curImage.Dispose();
				curImage = null;
			}
		}

		/// <summary>
		/// processes thubnails for palette using active layer
		/// </summary>
		protected void MakeColourThumbs()
		{
			// Any exception ends thumbnail building silently, keeping whatever thumbnails were
			// added so far.
			try
			{
				if (m_workArea.HasActiveLayer)
				{
					this.ClearItemsList();
					Image curImage = null;
					SPartInfo info = m_workArea.ActiveLayer.PartInfo;

					// Parts matched by any of these five checks get the localized placeholder
					// image instead of the layer's paint image, and Success becomes false.
					if (info.IsAccessor() || info.IsEarRing() || info.IsNecklace() || info.IsHat() || info.IsGlasses())
					{
						curImage = m_workArea.Localizer.GetImage(XmlNodes.InvalidForColorizing);
						m_bSuccess = false;
					}
					else
					{
						curImage = m_workArea.ActiveLayer.PaintImage;
						m_bSuccess = true;
					}

					// If no image is available, a thumb-sized bitmap with a centered red message
					// stands in for it.
					if (curImage == null)
					{
						curImage = new Bitmap(this.ThumbSize.Width, this.ThumbSize.Height);
						Graphics g = Graphics.FromImage(curImage);

						string str = m_workArea.Localizer.GetString(XmlNodes.ActiveLayerUndefined);
						StringFormat drawFormat = new StringFormat();

						drawFormat.LineAlignment = StringAlignment.Center;
						drawFormat.Alignment = StringAlignment.Center;
						g.DrawString(str, new Font("Tahoma", 9, FontStyle.Bold), Brushes.Red, new Rectangle(Point.Empty, this.ThumbSize), drawFormat);
						g.Dispose();

						m_bSuccess = false;
					}
						
					System.Drawing.Imaging.ColorMatrix m = new System.Drawing.Imaging.ColorMatrix();
					LayerInfo layerInfo = m_workArea.ActiveLayer.LayerInfo;
					// Channel shifts and brightness are divided by 255 and contrast by 100;
					// saturation uses (shift + 127) / 128, so 0 gives about 0.99, and hue uses
					// shift * 180 / 128, so 64 gives 90 degrees.
					m = DrawHelper.OffsetARGB(m, layerInfo.m_nShiftAlpha / 255f,
						layerInfo.m_nShiftR / 255f, layerInfo.m_nShiftG / 255f, layerInfo.m_nShiftB / 255f);
					m = DrawHelper.SetBrightness(m, layerInfo.m_nBrightness / 255f);
					m = DrawHelper.SetContrast(m, layerInfo.m_nContrast / 100f);

					m = DrawHelper.Saturate(m, (layerInfo.m_nShiftSat + 127) / 128f);
					//convert from [-127..128] to (-180deg..180deg)
					m = DrawHelper.SimpleHueRotate(m, layerInfo.m_nShiftHue * 180 / 128f);

					System.Drawing.Imaging.ImageAttributes imgAttrib = new System.Drawing.Imaging.ImageAttributes();
					imgAttrib.SetColorMatrix(m, System.Drawing.Imaging.ColorMatrixFlag.Default,
						System.Drawing.Imaging.ColorAdjustType.Bitmap);

					// The source is resampled once to thumbnail size, then cloned for each color
					// because ColorizeBitmap recolors its argument in place.
					curImage = DrawHelper.GetResampleThumb(curImage, this.ThumbSize);
					Image curItem = null;
					for (int colorIndex = 0; colorIndex < this.Palette.Length; colorIndex++)
					{
						curItem = ColorizeBitmap((Bitmap)curImage.Clone(), this.Palette[colorIndex]);
						this.Thumbnails.Add(curItem.Clone());
					}
					curItem = null;
					imgAttrib.Dispose();
					curImage.Dispose();
				}
			}
			catch { }
		}
		/// <summary>
		/// Recolors the bitmap in place and returns it, or returns null if locking or conversion
		/// throws. Pixels are read as 32-bit ARGB values; fully transparent pixels and those with
		/// all three channels at 240 or above are left as they are. Every other pixel gets the R
		/// and G fields of the target's RGBtoHSL result combined with the B field of its own
		/// result, is converted back with HSLtoRGB, and keeps its alpha byte.
		/// </summary>
		public static unsafe Bitmap ColorizeBitmap(Bitmap bmp, Color color)
		{
			try
			{
				System.Drawing.Imaging.BitmapData data = bmp.LockBits(
					new System.Drawing.Rectangle(0, 0, bmp.Width, bmp.Height), System.Drawing.Imaging.ImageLockMode.ReadWrite,
					System.Drawing.Imaging.PixelFormat.Format32bppArgb);

				byte byteR = 0, byteG = 0, byteB = 0;
				Color colorDest = ToolHelper.RGBtoHSL(color), dcol = Color.Empty;

				int imgSize = bmp.Width * bmp.Height;
				Convert.ToByte(color.GetBrightness() * 255);
				uint * pColorPix = (uint *) data.Scan0;

				for (int count = 0; count < imgSize; count++)
				{
					if ((pColorPix[count] >> 24) != 0x00)
					{
						byteR = (byte) (pColorPix[count] >> 16);
						byteG = (byte) (pColorPix[count] >> 8);
						byteB = (byte) pColorPix[count];
						if (byteR < 240 || byteG < 240 || byteB < 240)
						{
							dcol = ToolHelper.RGBtoHSL(byteR, byteG, byteB);
							dcol = ToolHelper.HSLtoRGB(colorDest.R, colorDest.G, dcol.B);
							// The mask keeps the original alpha byte and replaces the three color
							// bytes.
							pColorPix[count] = (pColorPix[count] & (0xFFu << 24)) | ((uint) dcol.R << 16) | ((uint) dcol.G << 8) | (uint) dcol.B;
						}
					}
				}
				bmp.UnlockBits(data);
				return bmp;
			}
			catch (Exception e)
			{
				System.Console.WriteLine(e.Message);
				return null;
			}
		}
		#endregion
		#region Properties

        /// <summary>
        /// Defines validity of the working palette.
        /// </summary>
        public bool PaletteExist
        {
            get { return this.Palette != null; }
        }

        /// <summary>
        /// Colorizes image with chosen colour from palette
        /// </summary>
        public Image ColorizeByIndex(Image img, int index)
        {
            // A missing palette or an out-of-range index returns the input unchanged; otherwise
            // the image must be a Bitmap, and it is recolored in place.
            if (!PaletteExist || (index < 0) || (index >= Palette.Length))
                return img;

            return ColorizeBitmap((Bitmap)img, Palette[index]);
        }

		/// <summary>
		/// Defines the result of active layer color processing
		/// </summary>
		public bool Success
		{
			get{return m_bSuccess;}
		}

		/// <summary>
		/// Working palette for color thumbs list.
		/// </summary>
		public Color[] Palette
		{
			get{return m_colPalette;}
			set
			{
				// Compares references, so assigning the same array again does not rebuild, while a
				// new array always does.
				if (m_colPalette != value)
				{
					m_colPalette = value;
					this.Update();
				}
			}
		}

		/// <summary>
		/// List of color thumbs.
		/// </summary>
		public ArrayList Thumbnails
		{
			get{return m_colThumbs;}
		}

		/// <summary>
		/// Size of image in color thumbs list.
		/// </summary>
		public Size ThumbSize
		{
			get{return m_thumbSize;}
			set{m_thumbSize = value;}
		}
		#endregion

		#region IDisposable
		public void Dispose()
		{
			// Disposes the thumbnails and resets the active layer's base image to its original
			// image before unhooking both handlers.
			ClearItemsList();
			if (m_workArea != null)
				if (m_workArea.HasActiveLayer)
					m_workArea.ActiveLayer.BaseImage = m_workArea.ActiveLayer.OriginalImage;
			m_workArea.ActiveLayerChanged -= new WorkArea.ActiveLayerChangedHandler(BrandActiveLayerChanged);
            m_workArea.LayerInfoChanged -= new WorkArea.LayerInfoChangedHandler(workArea_LayerInfoChanged);
		}
		#endregion

		public void Update()
		{
			if (m_workArea.HasActiveLayer)
				this.MakeColourThumbs();
		}
	}
	#endregion
}
