/*
 * Holds one layer's four images (initial, base, paint and side), its display rectangle, its colour
 * adjustments and its SPartInfo, and moves them in and out of storage in two ways.
 * OldLoadFromProjectFile reads a fixed-order binary record from a project stream and rebuilds each
 * image with OldPrjFileLoadImage from separate colour and alpha byte blocks. GetObjectData and the
 * protected constructor handle .NET serialization. Flags chooses whether images are stored whole
 * or as JPEG colour plus a separate alpha image, and the constructor merges back any alpha it
 * finds. LayerPreviewInfo is a serialization surrogate that reads only the part-info keys.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Xml.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace Bradanor.SA.IO
{
	[Serializable, XmlRoot("LayerInfo", IsNullable = false)]
	public class LayerInfo : IDisposable, ISerializable, ICloneable
	{
		/// <summary>
		/// Not serialized; it only steers how GetObjectData encodes the images.
		/// </summary>
		[NonSerialized]
		SerializationFlags m_eFlags;


		#region Serialization & clone support

		private const int LAYER_INFO_VERSION = 0x66;


		/// <summary>
		/// Contrast starts at 100 and ShiftAlpha at 255, while the other shifts and the brightness
		/// start at 0. Flags is not set here.
		/// </summary>
		public LayerInfo()
		{
			m_strFileName = string.Empty;
			m_PartInfo = new SPartInfo(0);

			m_pInitialImage = null;
			m_pBaseImage = null;
			m_pPaintImage = null;
			m_pSideImage = null;

			m_bPaintToBaseImage = false;
			m_Rect = new RectangleF();
			m_bActive = false;
			m_nShiftR = 0;
			m_nShiftG = 0;
			m_nShiftB = 0;
			m_nBrightness = 0;
			m_nContrast = 100;
			m_nShiftHue = 0;
			m_nShiftSat = 0;
			m_nShiftAlpha = 255;
            m_fAngle = 0.0f;
			m_nVersion = LAYER_INFO_VERSION;
		}

		/// <summary>
		/// Each image is nulled after disposal, so a second call does nothing.
		/// </summary>
		public void Dispose()
		{
            if (null != this.m_pPaintImage)
            {
                this.m_pPaintImage.Dispose();
                this.m_pPaintImage = null; 
            }
            if (null != this.m_pInitialImage)
            {
                this.m_pInitialImage.Dispose();
                this.m_pInitialImage = null; 
            }
            if (null != this.m_pBaseImage)
            {
                this.m_pBaseImage.Dispose();
                this.m_pBaseImage = null; 
            }
            if (null != this.m_pSideImage)
            {
                this.m_pSideImage.Dispose();
                this.m_pSideImage = null; 
            }
		}

		#region Stream serialization

		/// <summary>
		/// Field order must match the writer exactly: part info, the paint-to-base flag, four Int32
		/// rectangle edges, the active flag, eight Int32 adjustments, then three image records. An
		/// exception closes the stream, but a plain false from an image record leaves it open.
		/// </summary>
		public bool OldLoadFromProjectFile(FileStream fs)
		{
			try
			{
				if (!fs.CanRead)
					return false;
				BinaryReader br = new BinaryReader(fs);

				m_PartInfo.OldLoadFromStream(fs);
				
				m_bPaintToBaseImage = br.ReadBoolean();

				int left = br.ReadInt32();
				int top = br.ReadInt32();
				int right = br.ReadInt32();
				int bottom = br.ReadInt32();
				// The edges are stored as left, top, right and bottom; for example 10, 20, 110, 70
				// becomes Rectangle(10, 20, 100, 50), which is widened to RectangleF.
				m_Rect = new Rectangle(left, top, right - left, bottom - top);

				m_bActive = br.ReadBoolean();
				m_nShiftR = br.ReadInt32();
				m_nShiftG = br.ReadInt32();
				m_nShiftB = br.ReadInt32();
				m_nBrightness = br.ReadInt32();
				m_nContrast = br.ReadInt32();
				m_nShiftHue = br.ReadInt32();
				m_nShiftSat = br.ReadInt32();
				m_nShiftAlpha = br.ReadInt32();

				// && stops at the first image that fails, so the later out fields stay null. The
				// side image is never read from this format.
				bool bhr = OldPrjFileLoadImage(fs, out m_pInitialImage)
					&& OldPrjFileLoadImage(fs, out m_pBaseImage)
					&& OldPrjFileLoadImage(fs, out m_pPaintImage);

				return bhr;
			}
			catch
			{
				fs.Close();
				return false;
			}

		}


		/// <summary>
		/// A record is an Int32 size and the colour bytes, then an Int32 size and the alpha bytes.
		/// The method returns true only when both sizes are positive and both blocks decode. If the
		/// alpha size is 0, it returns false but img keeps the decoded colour image.
		/// </summary>
		public unsafe bool OldPrjFileLoadImage(FileStream fs, out Image img)
		{
			img = null;
			try
			{
				if (!fs.CanRead)
					return false;

				BinaryReader br = new BinaryReader(fs);

				// chit image
				int size = br.ReadInt32();

				if (size > 0)
				{
					byte[] buffer = br.ReadBytes(size);
					img = HMFilePart.ConvertByteArrayToImage(buffer);
					if (img == null)
						return false;

					// alph image
					size = br.ReadInt32();
					if (size > 0)
					{
						buffer = br.ReadBytes(size);
						Image alpha = HMFilePart.ConvertByteArrayToImage(buffer);
						if (alpha == null)
							return false;

						// An image that is not already 32bppArgb becomes 32bppRgb, so every pixel
						// is one int.
						if (img.PixelFormat != PixelFormat.Format32bppArgb)
						{
							img = HMFilePart.ChangeBpp(img, PixelFormat.Format32bppRgb);
						}

						// For type 0 the alpha block is read but never merged.
						if (m_PartInfo.type == 0)	// if background
							return true;

												
						// Both bitmaps are made 32 bits per pixel so that the two int pointers
						// advance in step.
						alpha = HMFilePart.ChangeBpp(alpha, PixelFormat.Format32bppRgb);
						img = HMFilePart.ChangeBpp(img, PixelFormat.Format32bppArgb);

						// On a size mismatch, false is returned and img keeps the unmerged
						// 32bppArgb image.
						if (alpha.Width != img.Width || alpha.Height != img.Height)
						{
							alpha.Dispose();
							return false;
						}

						BitmapData bmd = ((Bitmap)img).LockBits(new Rectangle(0, 0, img.Width, img.Height),
							ImageLockMode.ReadWrite,
							img.PixelFormat);

						BitmapData amd = ((Bitmap)alpha).LockBits(new Rectangle(0, 0, alpha.Width, alpha.Height),
							ImageLockMode.ReadOnly,
							alpha.PixelFormat);

						int* pImg = (int*)bmd.Scan0.ToPointer();
						int* pAlpha = (int*)amd.Scan0.ToPointer();

						// The pixels are walked as one flat run of Width*Height ints.
						for (int y = 0; y < bmd.Height * bmd.Width; y++)
						{
							// The colour's low 24 bits are kept, and the alpha pixel is shifted
							// left 24, so only its lowest byte survives. For example, colour
							// 0xFF102030 with alpha pixel 0xFF808080 gives 0x80102030.
							pImg[y] = ((pImg[y] & 0x00ffffff) | ((pAlpha[y]) << 24));
						}

						((Bitmap)img).UnlockBits(bmd);
						((Bitmap)alpha).UnlockBits(amd);

						alpha.Dispose();

						return true;
					}
				}
				return false;
			}
			catch (Exception err)
			{
				// Any read or decode error is written to the console, and the method returns
				// false.
				System.Console.WriteLine(err.Message);
				return false;
			}
		}
		#endregion

		#region Serializing support
		/// <summary>
		/// The alpha is taken from the original image before it is replaced by a quality-85 JPEG,
		/// because JPEG carries no alpha channel.
		/// </summary>
		protected void SerializeWithAlpha(SerializationInfo info, string imageAttr, string alphaAttr, Image image)
		{
			Image alphaImage = HMFilePart.GetAlphaImage(image);

			image = HMFilePart.ToJpegFromat(image, 85);
			info.AddValue(imageAttr, image, typeof(Image));
			info.AddValue(alphaAttr, alphaImage, typeof(Image));
		}

		/// <summary>
		/// The same split as the Image overload, done on encoded byte arrays.
		/// </summary>
		protected void SerializeWithAlpha(SerializationInfo info, string imageAttr, string alphaAttr, byte[] binImage)
		{
			byte[] binAlphaImage = HMFilePart.BinGetAlpha(binImage);

			binImage = HMFilePart.BinToJpegFromat(binImage, 85);

			info.AddValue(imageAttr, binImage);
			info.AddValue(alphaAttr, binAlphaImage);
		}
		#endregion

		/// <summary>
		/// Scans every entry by name, so that optional keys such as "StyleName" can be tested
		/// before a getter that throws on a missing key is used.
		/// </summary>
		protected bool FindValueFromInfo(SerializationInfo info, string valueName)
		{
			SerializationInfoEnumerator enumImagesInfo = info.GetEnumerator();
			while (enumImagesInfo.MoveNext())
			{
				if (enumImagesInfo.Name == valueName)
					return true;
			}

			return false;
		}

		/// <summary>
		/// This function is called when this object is serialized.
		/// </summary>
		/// <param name="info">The SerializationInfo to populate with data.</param>
		/// <param name="context">The destination for this serialization.</param>
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("Version", m_nVersion);
			info.AddValue("Active", m_bActive);
			info.AddValue("ShowLevel", m_bShowLevel);

			info.AddValue("DisplayRectangle", m_Rect);
			info.AddValue("Brightness", m_nBrightness);
			info.AddValue("Contrast", m_nContrast);
			info.AddValue("ShiftAlpha", m_nShiftAlpha);
			info.AddValue("ShiftR", m_nShiftR);
			info.AddValue("ShiftG", m_nShiftG);
			info.AddValue("ShiftB", m_nShiftB);
			info.AddValue("ShiftSat", m_nShiftSat);
			info.AddValue("ShiftHue", m_nShiftHue);

			info.AddValue("PartInfo", m_PartInfo);
			// Only the file name is stored; for example "dir\a.sty" becomes "a.sty".
			info.AddValue("StyleName", Path.GetFileName(m_strFileName));

			// m_bPaintToBaseImage and m_fAngle are not written. A flag value not listed here adds
			// no image entries.
			switch (Flags)
			{

				case SerializationFlags.Snapshot:
				case SerializationFlags.None:
					info.AddValue("InitialImage", m_pInitialImage, typeof(Image));
					// The alpha keys are written as null so that the deserializing constructor
					// finds every key and skips CombineAlpha.
					info.AddValue("InitialAlphaImage", null, typeof(Image));
					info.AddValue("BaseImage", m_pBaseImage, typeof(Image));
					info.AddValue("BaseAlphaImage", null, typeof(Image));
					info.AddValue("PaintImage", m_pPaintImage, typeof(Image));
					info.AddValue("PaintAlphaImage", null, typeof(Image));
					info.AddValue("SideImage", m_pSideImage, typeof(Image));
					info.AddValue("SideAlphaImage", null, typeof(Image));
					break;
				case SerializationFlags.Layer:
				case SerializationFlags.WorkArea:
				case SerializationFlags.Part:
					// Layer, WorkArea and Part store each image as JPEG colour plus a separate
					// alpha image.
					SerializeWithAlpha(info, "InitialImage", "InitialAlphaImage", m_pInitialImage);
					SerializeWithAlpha(info, "BaseImage", "BaseAlphaImage", m_pBaseImage);
					SerializeWithAlpha(info, "PaintImage", "PaintAlphaImage", m_pPaintImage);
					SerializeWithAlpha(info, "SideImage", "SideAlphaImage", m_pSideImage);
					break;
			}


		}

		protected LayerInfo(SerializationInfo info, StreamingContext context)
		{
			m_nVersion = info.GetInt32("Version");
			m_bActive = info.GetBoolean("Active");
			m_bShowLevel = info.GetBoolean("ShowLevel");
			
			// RectangleF is tried first. If the stored value is a Rectangle, the cast fails and
			// the fallback reads it as a Rectangle and widens it.
			try
			{
				m_Rect = (RectangleF)info.GetValue("DisplayRectangle", typeof(RectangleF));
			}
			catch
			{
				m_Rect = (Rectangle)info.GetValue("DisplayRectangle", typeof(Rectangle));
			}

			
			m_nBrightness = info.GetInt32("Brightness");
			m_nContrast = info.GetInt32("Contrast");
			m_nShiftAlpha = info.GetInt32("ShiftAlpha");
			m_nShiftR = info.GetInt32("ShiftR");
			m_nShiftG = info.GetInt32("ShiftG");
			m_nShiftB = info.GetInt32("ShiftB");
			m_nShiftSat = info.GetInt32("ShiftSat");
			m_nShiftHue = info.GetInt32("ShiftHue");
			
			if (FindValueFromInfo(info, "StyleName"))
				m_strFileName = info.GetString("StyleName");

			m_PartInfo = (SPartInfo)info.GetValue("PartInfo", typeof(Bradanor.SA.IO.SPartInfo));

			// The stored level_x3 to level_x6 are replaced by offsets from the rectangle's left
			// edge; for example, with Left = 100 they become -154, -53, -142 and -60.
			m_PartInfo.level_x3 = 0 - 54 - m_Rect.Left;
			m_PartInfo.level_x4 = 47 - m_Rect.Left;
			m_PartInfo.level_x5 = 0 - 42 - m_Rect.Left;
			m_PartInfo.level_x6 = 40 - m_Rect.Left;

			// With a null subtype, the constructor returns here and all four images stay null.
			if (m_PartInfo.subtype == null)
				return;

			m_pInitialImage = (Image)info.GetValue("InitialImage", typeof(System.Drawing.Image));
			Image alpha = (Image)info.GetValue("InitialAlphaImage", typeof(System.Drawing.Image));
			// Alpha is non-null only for the JPEG-plus-alpha flags; in that case CombineAlpha
			// merges it back into the colour image.
			if (alpha != null)
				m_pInitialImage = HMFilePart.CombineAlpha(m_pInitialImage, alpha);

			m_pBaseImage = (Image)info.GetValue("BaseImage", typeof(System.Drawing.Image));
			alpha = (Image)info.GetValue("BaseAlphaImage", typeof(System.Drawing.Image));
			if (alpha != null)
				m_pBaseImage = HMFilePart.CombineAlpha(m_pBaseImage, alpha);

			m_pPaintImage = (Image)info.GetValue("PaintImage", typeof(System.Drawing.Image));
			alpha = (Image)info.GetValue("PaintAlphaImage", typeof(System.Drawing.Image));
			if (alpha != null)
				m_pPaintImage = HMFilePart.CombineAlpha(m_pPaintImage, alpha);

			m_pSideImage = (Image)info.GetValue("SideImage", typeof(System.Drawing.Image));
			alpha = (Image)info.GetValue("SideAlphaImage", typeof(System.Drawing.Image));
			if (alpha != null)
				m_pSideImage = HMFilePart.CombineAlpha(m_pSideImage, alpha);
		}
		/// <summary>
		/// Deep copy
		/// </summary>
		/// <returns></returns>
		public object Clone()
		{
			// The scalar fields and m_PartInfo are assigned directly. Flags is not copied, so the
			// clone keeps its default.
			LayerInfo val = new LayerInfo();

			val.m_bActive = m_bActive;
			val.m_bPaintToBaseImage = m_bPaintToBaseImage;
			val.m_bShowLevel = m_bShowLevel;
			val.m_nBrightness = m_nBrightness;
			val.m_nContrast = m_nContrast;
			val.m_nShiftHue = m_nShiftHue;
			val.m_nShiftSat = m_nShiftSat;
			val.m_nShiftAlpha = m_nShiftAlpha;
			val.m_nShiftR = m_nShiftR;
			val.m_nShiftG = m_nShiftG;
			val.m_nShiftB = m_nShiftB;
			val.m_nVersion = m_nVersion;
			val.m_PartInfo = m_PartInfo;
			val.m_Rect = m_Rect;
			val.m_strFileName = m_strFileName;
			val.m_fAngle = m_fAngle;

			// An image is cloned only when it is non-null and its PixelFormat is defined;
			// otherwise the clone's field stays null.
			if (m_pBaseImage != null && m_pBaseImage.PixelFormat != PixelFormat.Undefined)
				val.m_pBaseImage = (Image)m_pBaseImage.Clone();
			if (m_pPaintImage != null && m_pPaintImage.PixelFormat != PixelFormat.Undefined)
				val.m_pPaintImage = (Image)m_pPaintImage.Clone();
			if (m_pInitialImage != null && m_pInitialImage.PixelFormat != PixelFormat.Undefined)
				val.m_pInitialImage = (Image)m_pInitialImage.Clone();
			if (m_pSideImage != null && m_pSideImage.PixelFormat != PixelFormat.Undefined)
				val.m_pSideImage = (Image)m_pSideImage.Clone();

			return val;
		}

		#endregion
		#region Public vars
		/// <summary>
		/// The DefaultValue attribute does not set m_eFlags; it only informs designers and
		/// serializers.
		/// </summary>
		[System.ComponentModel.DefaultValue(SerializationFlags.Snapshot)]
		public SerializationFlags Flags
		{
			get
			{
				return m_eFlags;
			}
			set
			{
				m_eFlags = value;
			}
		}

		/// <summary>
		/// Stores last loaded file name
		/// </summary>
		[NonSerialized]
		public string m_strFileName;

		/// <summary>
		/// Part Info (see file HMTypes.h at the far)
		/// </summary>
		public SPartInfo m_PartInfo;

		[XmlElement("InitialImage", typeof(Image), DataType = "base64Binary")]
		public Image m_pInitialImage;

		/// <summary>
		/// Unmodified Initial Layer Image, used in Reset operation
		/// </summary>
		[XmlElement("BaseImage", typeof(Image), DataType = "base64Binary")]
		public Image m_pBaseImage;

		/// <summary>
		/// Output Image for View
		/// </summary>
		[XmlElement("PaintImage", typeof(Image), DataType = "base64Binary")]
		public Image m_pPaintImage;

		/// <summary>
		/// Side Image
		/// </summary>
		[XmlElement("SideImage", typeof(Image), DataType = "base64Binary")]
		public Image m_pSideImage;

		/// <summary>
		/// Read from old project files and copied by Clone, but not written by GetObjectData.
		/// </summary>
		public bool m_bPaintToBaseImage;

		/// <summary>
		/// Layer Rect in Widget coordinate position
		/// </summary>
		public System.Drawing.RectangleF m_Rect;

		/// <summary>
		/// Active flag
		/// </summary>
		public bool m_bActive;

		/// <summary>
		/// level (inside/outside)
		/// </summary>
		public bool m_bShowLevel;

		/// <summary>
		/// Shift coefficients
		/// </summary>
		public int m_nShiftR;

		/// <summary>
		/// Shift coefficients
		/// </summary>
		public int m_nShiftG;

		/// <summary>
		/// Shift coefficients
		/// </summary>
		public int m_nShiftB;

		/// <summary>
		/// Shift coefficients
		/// </summary>
		public int m_nBrightness;

		/// <summary>
		/// Shift coefficients
		/// </summary>
		public int m_nContrast;

		/// <summary>
		/// Shift coefficients
		/// </summary>
		public int m_nShiftHue;

		/// <summary>
		/// Shift coefficients
		/// </summary>
		public int m_nShiftSat;

		/// <summary>
		/// Shift coefficients
		/// </summary>
		public int m_nShiftAlpha;
        
        /// <summary>
        /// Copied by Clone but neither read from old project files nor written by GetObjectData.
        /// </summary>
        public float m_fAngle;

		/// <summary>
		/// Chunk of data for file save/loads
		/// </summary>
		public int m_nVersion;
		#endregion

	}

	/// <summary>
	/// As a surrogate, its GetObjectData writes nothing. SetObjectData fills this surrogate's own
	/// m_PartInfo and returns obj unchanged, so the result is read through PartInfo.
	/// </summary>
	[Serializable(), XmlRoot("LayerPreviewInfo", IsNullable = false)]
	public class LayerPreviewInfo : ISerializationSurrogate
	{
		public void GetObjectData(object obj, SerializationInfo info, StreamingContext context)
		{
		}

		public object SetObjectData(object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector)
		{
			// For a null obj, nothing is read and m_PartInfo keeps its previous value.
			if (obj != null)
			{
				m_PartInfo = new SPartInfo(0);
				m_PartInfo.type = info.GetInt32("type");
				m_PartInfo.subtype = (int[])info.GetValue("subtype", typeof(int[]));
				m_PartInfo.level_type = info.GetInt32("level_type");
				m_PartInfo.level_x1 = info.GetSingle("level_x1");
				m_PartInfo.level_x2 = info.GetSingle("level_x2");
				m_PartInfo.reserved0 = info.GetInt32("reserved0");
				m_PartInfo.reserved1 = info.GetInt32("reserved1");
				m_PartInfo.reserved2 = info.GetInt32("reserved2");
				// These fixed values work out to 238, 339, 251 and 332.
				m_PartInfo.level_x3 = 0 - 54 + 292;
				m_PartInfo.level_x4 = 47 + 292;
				m_PartInfo.level_x5 = 0 - 42 + 293;
				m_PartInfo.level_x6 = 40 + 292;

				// Streams that have float level_y1 and level_y2 use them directly. Otherwise the
				// single Int32 "level_y" is read, reserved2 is set to 1, and the range is derived
				// from level_type. If "level_y" is also missing, the exception propagates.
				try
				{
					m_PartInfo.level_y1 = info.GetSingle("level_y1");
					m_PartInfo.level_y2 = info.GetSingle("level_y2");
				}
				catch
				{
					int level_y = info.GetInt32("level_y");
					m_PartInfo.reserved2 = 1;

					if (m_PartInfo.level_type == (int)EpiOriginLevels.PilFirst)
					{
						// For PilFirst with level_y = 200, y1 = 200 and y2 = 305, and the x range
						// widens by 95 on each side.
						m_PartInfo.level_y1 = level_y;
						m_PartInfo.level_y2 = level_y + 105;

						m_PartInfo.level_x1 -= 95;
						m_PartInfo.level_x2 += 95;
					}
					else if (m_PartInfo.level_type == (int)EpiOriginLevels.PilSecond)
					{
						// For PilSecond with level_y = 200, y2 = 200 and y1 = 100, and x1 moves
						// left by 120 while x2 moves right by 105. Other level types keep the y
						// values set by SPartInfo(0).
						m_PartInfo.level_y2 = level_y;
						m_PartInfo.level_y1 = level_y - 100;

						m_PartInfo.level_x1 -= 120;
						m_PartInfo.level_x2 += 105;
					}
				}
			}
			return obj;
		}

		private SPartInfo m_PartInfo = new SPartInfo(0);
		public SPartInfo PartInfo
		{
			get
			{
				return m_PartInfo;
			}
		}
	}
}
