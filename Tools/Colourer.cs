/*
 * Holds eight colour adjustments (RGB shifts, brightness, contrast, hue, saturation and alpha) and
 * keeps them in step with the work area's layers. On construction it subscribes to
 * ActiveLayerChanged and loads the active layer's LayerInfo values into its fields, then notifies
 * the tools manager. Each property setter records which kind of adjustment changed and calls
 * Update, which adds an undo step and writes all eight values into the LayerInfo of every selected
 * or focused layer that has an original image. Transform applies the same adjustments directly to
 * a bitmap's pixels. Dispose removes the event subscription.
 */
using System;
using System.Drawing;

namespace Bradanor.SA.Tools
{
	/// <summary>
	/// Descr.
	/// </summary>
	public class Colourer : IToolApplicator
	{
		#region Enumerations
		/// <summary>
		/// 
		/// </summary>
		internal enum TransformType : int
		{
			None			= 0,
			Brightness		= 1,
			Contrast		= 2,
			RGB				= 3,
			Hue				= 4,
			Saturation		= 5,
			Transparency	= 6
		}
		#endregion
		#region Variables
		/// <summary>
		/// 
		/// </summary>
		private Bradanor.SA.Core.WorkArea m_workArea = null;
		/// <summary>
		/// 
		/// </summary>
		const float RLUM = 0.3086f;
		/// <summary>
		/// 
		/// </summary>
		const float GLUM = 0.6094f;
		/// <summary>
		/// 
		/// </summary>
		const float BLUM = 0.0820f;
		/// <summary>
		/// 
		/// </summary>
		private int m_nShiftR;
		/// <summary>
		/// 
		/// </summary>
		private int m_nShiftG;
		/// <summary>
		/// 
		/// </summary>
		private int m_nShiftB;
		/// <summary>
		/// 
		/// </summary>
		private int m_nBrightness;
		/// <summary>
		/// 
		/// </summary>
		private int m_nContrast;
		/// <summary>
		/// 
		/// </summary>
		private int m_nShiftHue;
		/// <summary>
		/// 
		/// </summary>
		private int m_nShiftSat;
		/// <summary>
		/// 
		/// </summary>
		private int m_nShiftAlpha;
		/// <summary>
		/// 
		/// </summary>
		private TransformType m_eValidTransform = TransformType.None;
		/// <summary>
		/// 
		/// </summary>
		private ToolsManager m_toolsOwner;
		#endregion
		#region Constructors
		/// <summary>
		/// 
		/// </summary>
		public Colourer(ToolsManager toolsManager)
		{
			// The work area is cached so Dispose can unsubscribe from the same instance.
			m_workArea = Bradanor.SA.Core.WorkArea.Instance;
			Bradanor.SA.Core.WorkArea.Instance.ActiveLayerChanged += new Bradanor.SA.Core.WorkArea.ActiveLayerChangedHandler(ColourerActiveLayerChanged);
			m_toolsOwner = toolsManager;
			// Loads the active layer's current settings at once, so the tool starts with that
			// layer's values.
			ActiveLayerChanged();
		}
		#endregion
		#region Properties
		/// <summary>
		/// 
		/// </summary>
		public int ShiftRed
		{
			get
			{
				return m_nShiftR;
			}
			set
			{
				// An unchanged value does nothing. Each real change calls Update, which adds an
				// undo step, so ten successive changes add ten undo steps.
				if (m_nShiftR != value)
				{
					m_nShiftR = value;
					m_eValidTransform = TransformType.RGB;
					Update();
				}
			}
		}
		/// <summary>
		/// 
		/// </summary>
		public int ShiftGreen
		{
			get
			{
				return m_nShiftG;
			}
			set
			{
				if (m_nShiftG != value)
				{
					m_nShiftG = value;
					m_eValidTransform = TransformType.RGB;
					Update();
				}
			}
		}
		/// <summary>
		/// 
		/// </summary>
		public int ShiftBlue
		{
			get
			{
				return m_nShiftB;
			}
			set
			{
				if (m_nShiftB != value)
				{
					m_nShiftB = value;
					m_eValidTransform = TransformType.RGB;
					Update();
				}
			}
		}
		/// <summary>
		/// 
		/// </summary>
		public int ShiftHue
		{
			get
			{
				return m_nShiftHue;
			}
			set
			{
				if (m_nShiftHue != value)
				{
					m_nShiftHue = value;
					m_eValidTransform = TransformType.Hue;
					Update();
				}
			}
		}
		/// <summary>
		/// 
		/// </summary>
		public int ShiftSat
		{
			get
			{
				return m_nShiftSat;
			}
			set
			{
				if (m_nShiftSat != value)
				{
					m_nShiftSat = value;
					m_eValidTransform = TransformType.Saturation;
					Update();
				}
			}
		}
		/// <summary>
		/// 
		/// </summary>
		public int ShiftAlpha
		{
			get
			{
				return m_nShiftAlpha;
			}
			set
			{
				if (m_nShiftAlpha != value)
				{
					m_nShiftAlpha = value;
					m_eValidTransform = TransformType.Transparency;
					Update();
				}
			}
		}
		/// <summary>
		/// 
		/// </summary>
		public int Contrast
		{
			get
			{
				return m_nContrast;
			}
			set
			{
				if (m_nContrast != value)
				{
					m_nContrast = value;
					m_eValidTransform = TransformType.Contrast;
					Update();
				}
			}
		}
		/// <summary>
		/// 
		/// </summary>
		public int Brightness
		{
			get
			{
				return m_nBrightness;
			}
			set
			{
				if (m_nBrightness != value)
				{
					m_nBrightness = value;
					m_eValidTransform = TransformType.Brightness;
					Update();
				}
			}
		}
		#endregion
		#region Methods
		/// <summary>
		/// 
		/// </summary>
		public void Update()
		{
			// The undo step is recorded before any layer's settings are overwritten.
			m_workArea.AddUndo();
			foreach (Bradanor.SA.Core.Layer l in m_workArea.Layers)
			{
				if (l.OriginalImage != null)
				{
					if (l.Selected || l.Focused)
					{
						// LayerInfo is read, changed and assigned back as a whole, and all eight
						// values are written, so every target layer ends up with the tool's full
						// set, not only the value that changed.
						Bradanor.SA.IO.LayerInfo lInfo = l.LayerInfo;

						lInfo.m_nShiftR = ShiftRed;
						lInfo.m_nShiftG = ShiftGreen;
						lInfo.m_nShiftB = ShiftBlue;
						lInfo.m_nBrightness = Brightness;
						lInfo.m_nContrast = Contrast;
						lInfo.m_nShiftAlpha = ShiftAlpha;
						lInfo.m_nShiftHue = ShiftHue;
						lInfo.m_nShiftSat = ShiftSat;
						

						l.LayerInfo = lInfo;
						// Captures are reset after the new settings are stored, and the whole work
						// area is redrawn after the loop.
						l.ResetCapture();
					}
				}
			}
			m_workArea.Invalidate();
		}

		/// <summary>
		/// 
		/// </summary>
		public void Dispose()
		{
			if (m_workArea != null)
			{
				// Removes the handler added in the constructor.
				m_workArea.ActiveLayerChanged -= new Bradanor.SA.Core.WorkArea.ActiveLayerChangedHandler(ColourerActiveLayerChanged);
			}
		}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="args"></param>
		private void ColourerActiveLayerChanged(object sender, EventArgs args)
		{
			ActiveLayerChanged();
		}
		/// <summary>
		/// 
		/// </summary>
		protected void ActiveLayerChanged()
		{
			if (m_workArea != null)
			{
				if (m_workArea.HasActiveLayer)
				{
					Bradanor.SA.IO.LayerInfo lInfo = m_workArea.ActiveLayer.LayerInfo;

					// Fields are written directly, not through the properties, because the setters
					// would call Update, adding an undo step and writing these values back to the
					// selected layers.
					m_nShiftR = lInfo.m_nShiftR;
					m_nShiftG = lInfo.m_nShiftG;
					m_nShiftB = lInfo.m_nShiftB;
					m_nBrightness = lInfo.m_nBrightness;
					m_nContrast = lInfo.m_nContrast;
					m_nShiftHue = lInfo.m_nShiftHue;
					m_nShiftAlpha = lInfo.m_nShiftAlpha;
					m_nShiftSat = lInfo.m_nShiftSat;

					if (m_toolsOwner != null)
					{
						// The tools manager is told that the colour tool's properties changed.
						m_toolsOwner.OnToolPropertyChangedEvent(new ToolChangedEventArgs(Tool.Color, this));
					}
				}
			}
		}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="bmp"></param>
		/// <param name="red"></param>
		/// <param name="green"></param>
		/// <param name="blue"></param>
		/// <param name="brightness"></param>
		/// <param name="contrast"></param>
		/// <param name="alpha"></param>
		/// <param name="hue"></param>
		/// <param name="sat"></param>
		/// <returns></returns>
		protected unsafe Bitmap Transform(Bitmap bmp, int red, int green, int blue, int brightness,
			int contrast, int alpha, int hue, int sat)
		{
			// Brightness is clamped to -255 to 255 and alpha to 0 to 255.
			if (brightness < -255)
				brightness = -255;
			if (brightness > 255)
				brightness = 255;
			if (alpha < 0)
				alpha = 0;
			if (alpha > 255)
				alpha = 255;


			// Laundry list of variables... sorry.
			try
			{
				if (bmp.PixelFormat != System.Drawing.Imaging.PixelFormat.Format32bppArgb)
				{
					// After conversion, bmp refers to the converted bitmap, which is the one
					// locked and returned, so callers must use the return value.
					bmp = (Bitmap)Bradanor.SA.IO.HMFilePart.ChangeBpp(
						bmp,
						System.Drawing.Imaging.PixelFormat.Format32bppArgb);
				}

				// Lock the image
				System.Drawing.Imaging.BitmapData data = bmp.LockBits(
					new Rectangle(0, 0, bmp.Width, bmp.Height),
					System.Drawing.Imaging.ImageLockMode.ReadWrite,
					bmp.PixelFormat);
		
				byte origAlpha = 0;
				byte newRed = 0;
				byte newGreen = 0;
				byte newBlue = 0;
				Color newColor = Color.Empty;
                int tmp = 0;

				// Contrast is a percentage around 128: with 50, a channel of 200 and brightness 10
				// gives (200 - 128) * 0.5 + 128 + 10 = 174; 100 leaves distance from 128
				// unchanged.
				float contrastFactor = contrast / 100.0f;


				// Alpha and RGB are in two different byte groups of pixel datas.
				uint* pPixel = ((uint*)data.Scan0); 

				// Width times Height 32-bit values are walked from Scan0 as one run.
				for (int index = 0; index < bmp.Height * bmp.Width; index++)
				{
					// Pixels with alpha 0 are left untouched.
					origAlpha = (byte)((pPixel[index] & 0xff000000) >> 24);

					// Want to avoid changing the transparent parts.
					if (origAlpha != 0)
					{
						// Grab colors. 
						newRed = (byte)((pPixel[index] & 0x00ff0000) >> 16);
						newGreen = (byte)((pPixel[index] & 0x0000ff00) >> 8);
						newBlue = (byte)(pPixel[index] & 0x000000ff);


						// RGB change.
						newRed = (byte)System.Math.Max(0, System.Math.Min(255, (newRed + red)));
						// Each channel shift is added and clamped to 0 to 255, so 250 with a shift
						// of 20 gives 255.
						newGreen = (byte)System.Math.Max(0, System.Math.Min(255, (newGreen + green)));
						newBlue = (byte)System.Math.Max(0, System.Math.Min(255, (newBlue + blue)));

						// brightness change.
						newRed = (byte)System.Math.Max(0, System.Math.Min(255, ((float)(newRed - 128) * contrastFactor + 128 + brightness)));
						newGreen = (byte)System.Math.Max(0, System.Math.Min(255, ((float)(newGreen - 128) * contrastFactor + 128 + brightness)));
						newBlue = (byte)System.Math.Max(0, System.Math.Min(255, ((float)(newBlue - 128) * contrastFactor + 128 + brightness)));

						// Wanna do some HSL shiftin'?
						newColor = ToolHelper.RGBtoHSL(newRed, newGreen, newBlue);

						// Hue wraps instead of clamping: 250 plus 20 gives 14, and 5 minus 10
						// gives 251.
						tmp = newColor.R + hue;
						
						for (; tmp>255; tmp-=256){}
						for (; tmp<0; tmp+=256) {}
						
						newRed = (byte)tmp;

						// Saturation is clamped, not wrapped.
						tmp = newColor.G + sat;

						if (tmp > 255)
							tmp = 255;
						else if (tmp < 0)
							tmp = 0;

						newGreen = (byte)tmp;

						// Lightness passes through unchanged from the contrast and brightness
						// step.
						newColor = ToolHelper.HSLtoRGB(newRed, newGreen, newColor.B);

						// alpha change.
						tmp = origAlpha - (255 - alpha);
						// New alpha is the original minus (255 - alpha), never below 0: alpha 255
						// changes nothing, and alpha 200 turns 255 into 200 and 40 into 0. Alpha
						// is never raised.
						if (tmp < 0)
							tmp = 0;

						// Write changes.
						pPixel[index] = ((uint)tmp << 24) | ((uint)newColor.R << 16) | ((uint)newColor.G << 8) | ((uint)newColor.B);
					}
				}
				// Clean up
				bmp.UnlockBits(data);

				return bmp;
			}
			catch (Exception e)
			{
				// On any exception the message is printed and null is returned.
				System.Console.WriteLine(e.Message);
			}
			return null;
		}
		#endregion
	}
}
