/*
 * Reads part files in two layouts: a header-based binary layout and a layout produced by .NET
 * binary serialization. It also finds the folders where parts are stored and converts images
 * between bitmaps, byte arrays and encodings. Open detects the layout, keeps the stream in m_File
 * and fills the part info that PartInfo exposes; LoadHMImage must come after Open, and for the
 * header layout it closes m_File when it finishes. CatalogFromPart finds a folder from
 * preferences.dat, built-in defaults, the registry through DataLocationInReg, and then folder
 * dialogs. The static image helpers share the byte-array converters and the 32-bit pixel loops.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.ComponentModel;
using System.Windows.Forms;
using System.Management;
using System.Xml;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System.Reflection;
using Microsoft.Win32;
namespace Bradanor.SA.IO
{
	//Для поддержки работы с файлами старых и новых версий 
	public class HMFilePart
	{

	
		/// <summary>
		/// Returns the part_info object held in m_FileHeader100, so it reflects whatever Open last
		/// loaded. Because Open's finally block assigns members through this property, it is a
		/// reference that callers can change in place.
		/// </summary>
		public SPartInfo PartInfo
		{
			get
			{
				return m_FileHeader100.part_info;
			}
		}
		/// <summary>
		/// Closes any stream that Open left open and that LoadHMImage did not already close.
		/// </summary>
		~HMFilePart()
		{
			if(m_File!=null)
				m_File.Close();
		}
		//Работа с реестром
		public static object DataLocationInReg
		{
			// Reads Data\preferences.dat next to the executable and takes the value attribute of
			// its HKeyLocalMachine node as the name of a subkey under HKEY_LOCAL_MACHINE. It then
			// returns that subkey's "Location" value. If the file is absent, the attribute is
			// missing, the key cannot be opened or anything throws, the getter returns null.
			get
			{
				try
				{
					object obj_xml_value = null;
					string path = System.IO.Path.GetDirectoryName(Application.ExecutablePath);
					// Trims one trailing backslash so the "\\Data\\..." suffix does not produce a
					// doubled separator.
					if(path.EndsWith("\\"))
					{
						path=path.Substring(0, path.Length-1);
					}
					if(System.IO.File.Exists(path+"\\Data\\preferences.dat"))
					{
						obj_xml_value= Localizer.GetAttributeFromXmlFile(path+"\\Data\\preferences.dat", XmlNodes.HKeyLocalMachine, XmlAttributes.Value);
					}
					if(obj_xml_value!=null)
					{
						RegistryKey skey = Registry.LocalMachine.OpenSubKey(obj_xml_value.ToString(), false);
						return skey.GetValue("Location");
					}
				}
				catch
				{
				}
				return null;
			}
			// Writes the "Location" value under the same subkey the getter resolves, opening it
			// writable. A null value is ignored, and a failure to open or write the key is
			// silently dropped.
			set
			{
				if(value!=null)
				{
					object obj_xml_value = null;
					string path = System.IO.Path.GetDirectoryName(Application.ExecutablePath);
					if(path.EndsWith("\\"))
					{
						path=path.Substring(0, path.Length-1);
					}
					if(System.IO.File.Exists(path+"\\Data\\preferences.dat"))
					{
						obj_xml_value= Localizer.GetAttributeFromXmlFile(path+"\\Data\\preferences.dat", XmlNodes.HKeyLocalMachine, XmlAttributes.Value);
					}
					if(obj_xml_value!=null)
					{
						try
						{
							RegistryKey skey = Registry.LocalMachine.OpenSubKey(obj_xml_value.ToString(), true);
							skey.SetValue("Location", value);
						}
						catch
						{
						}
					}
				}
			}
		}
		//получение пути файла из спец инфы
		public static string GetDefaultPath(SPartInfo partInfo)
		{
			// Maps the part's type, and for hair the first subtype entry, to a path relative to
			// the executable folder. Each result starts with a backslash so it can be appended
			// directly to a base folder. Types and hair subtypes that are not listed fall back to
			// "\Data\My Parts".
			string path = string.Empty;
			switch((EpiTypes)(partInfo.type))
			{
				case EpiTypes.PitHair:
				{
					// Only subtype[0] is used here, so subtype must be non-null and non-empty for
					// hair parts.
					switch((EpiSubtypes)(partInfo.subtype[0]))
					{
						case EpiSubtypes.PitFemale:
							path = @"\Data\Parts\HairsFemale";
							break;
						case EpiSubtypes.PitMale:
							path = @"\Data\Parts\HairsMale";
							break;
						case EpiSubtypes.PitChildren:
							path = @"\Data\Parts\HairsChild";
							break;
						default:
							path = @"\Data\My Parts";
							break;
					}
					break;
				}
				case EpiTypes.PitBeard:
					path = @"\Data\Parts\Beards";
					break;
				case EpiTypes.PitEarRing:
					path = @"\Data\Parts\EarRings";
					break;
				case EpiTypes.PitGlasses:
					path = @"\Data\Parts\Glasses";
					break;
				case EpiTypes.PitEyebrow:
					path = @"\Data\Parts\Eyebrow";
					break;
				case EpiTypes.PitHat:
					path = @"\Data\Parts\Hats";
					break;
				case EpiTypes.PitEyelash:
					path = @"\Data\Parts\EyeLash";
					break;
				case EpiTypes.PitLips:
					path = @"\Data\Parts\Lips";
					break;
				case EpiTypes.PitEeyeshade:
					path = @"\Data\Parts\Eyeshade";
					break;
				case EpiTypes.PitLens:
					path = @"\Data\Parts\Lens";
					break;
				case EpiTypes.PitRouge:
					path = @"\Data\Parts\Rouge";
					break;
				case EpiTypes.PitNecklace:
					path = @"\Data\Parts\NeckLaces";
					break;
				case EpiTypes.PitAccess:
					path = @"\Data\Parts\Access";
					break;
				case EpiTypes.PitUndefined:
				default:
					path = @"\Data\My Parts";
					break;
			}
			return path;
		}
		/// <summary>
		/// Resolves the folder for the part using the registry fallback, without creating anything
		/// and returning an empty string when nothing is found.
		/// </summary>
		public static string CatalogFromPart(SPartInfo partInfo)
		{
			return CatalogFromPart(partInfo, false, true);
		}
		/// <summary>
		/// Tries several sources in order. First is the Location attribute of the part's node in
		/// preferences.dat; if that is missing, GetDefaultPath supplies a default relative path.
		/// Both are checked under the executable folder, then under the registry data location when
		/// lookInReg is set. After that the user is asked for a folder, and finally the folder is
		/// created under the executable if createIfNotExist is set. For example, a beard part with
		/// no preferences entry resolves to "\Data\Parts\Beards" and returns the executable folder
		/// plus that path if it exists.
		/// </summary>
		public static string CatalogFromPart(SPartInfo partInfo, bool createIfNotExist, bool lookInReg)
		{
			string path = string.Empty;
			string workpath = System.IO.Path.GetDirectoryName(Application.ExecutablePath);
			if(workpath.EndsWith("\\"))
			{
				workpath=workpath.Substring(0, workpath.Length-1);
			}
			if(System.IO.File.Exists(workpath+"\\Data\\preferences.dat"))
			{
				XmlDocument pref_doc = new XmlDocument();
				pref_doc.XmlResolver = null;
				pref_doc.Load(workpath+"\\Data\\preferences.dat");
				// This switch has no default branch, so types it does not list keep Undefined and
				// look up an element named "Undefined".
				XmlNodes subnode = XmlNodes.Undefined;
				switch((EpiTypes)(partInfo.type))
				{
					case EpiTypes.PitHair:
					{
						switch((EpiSubtypes)(partInfo.subtype[0]))
						{
							case EpiSubtypes.PitFemale:
								subnode = XmlNodes.HairFemale;
								break;
							case EpiSubtypes.PitMale:
								subnode = XmlNodes.HairMale;
								break;
							case EpiSubtypes.PitChildren:
								subnode = XmlNodes.HairChild;
								break;
							default:
								subnode = XmlNodes.Undefined;
								break;
						}
						break;
					}
					case EpiTypes.PitBeard:
						subnode = XmlNodes.Beard;
						break;
					case EpiTypes.PitAccess:
						subnode = XmlNodes.Access;
						break;
					case EpiTypes.PitNecklace:
						subnode = XmlNodes.Necklace;
						break;
					case EpiTypes.PitEyelash:
						subnode = XmlNodes.Eyelash;
						break;
					case EpiTypes.PitEarRing:
						subnode = XmlNodes.EarRing;
						break;
					case EpiTypes.PitEyebrow:
						subnode = XmlNodes.Eyebrow;
						break;
					case EpiTypes.PitEeyeshade:
						subnode = XmlNodes.Eyeshade;
						break;
					case EpiTypes.PitGlasses:
						subnode = XmlNodes.Glasses;
						break;
					case EpiTypes.PitHat:
						subnode = XmlNodes.Hat;
						break;
					case EpiTypes.PitLens:
						subnode = XmlNodes.Lens;
						break;
					case EpiTypes.PitLips:
						subnode = XmlNodes.Lips;
						break;
					case EpiTypes.PitRouge:
						subnode = XmlNodes.Rouge;
						break;
					case EpiTypes.PitUndefined:
						subnode = XmlNodes.Undefined;
						break;
				}
				// Looks the element up by the enum member name and reads only the first match. The
				// Location attribute is prefixed with a backslash to match the form GetDefaultPath
				// returns.
				XmlNodeList node_lst = pref_doc.GetElementsByTagName(subnode.ToString());
				XmlAttribute path_atr=null;
				try
				{
					if(node_lst.Count>0)
					{
						XmlNode rootNode = node_lst[0];
						if(rootNode.Attributes!=null)
							path_atr = rootNode.Attributes[XmlAttributes.Location.ToString()];
					}
				}
				catch
				{}
				if(path_atr!=null)
				{
					path = @"\" + path_atr.Value;
				}
			}

			if(path==string.Empty)
			{
				path = GetDefaultPath(partInfo);
			}
			
			if(System.IO.Directory.Exists(workpath+path))
			{
				return workpath+path;
			}
			// The registry is read even when lookInReg is false. The value is still used later to
			// decide whether the prompt shows a path.
			object datalocation = DataLocationInReg;
			string datareqlocation = string.Empty;
			if(lookInReg && datalocation!=null)
			{
				datareqlocation = datalocation.ToString();
				if(datareqlocation.EndsWith("\\"))
				{
					datareqlocation=datareqlocation.Substring(0, datareqlocation.Length-1);
				}
			}
			
			if(lookInReg && datalocation!=null && path!=string.Empty && System.IO.Directory.Exists(datareqlocation+path))
			{
				return datareqlocation+path;
			}
			
			// Repeats until the user declines the prompt, cancels the folder browser, or picks a
			// base folder that contains the relative path. A chosen folder that fits is saved to
			// the registry through DataLocationInReg and returned.
			while(true)
			{
				string notfoundloc = Localizer.Instance.GetString(XmlNodes.PartsLocationNotFound);
				if(notfoundloc==string.Empty)
				{
					notfoundloc = "Parts location at given path {0} not found ! Press 'Yes' to point location.";
				}
				// When no registry location was ever known, the placeholder is filled with an
				// empty string. After the user picks a folder, datalocation is set, so the next
				// prompt shows the chosen folder plus the relative path.
				notfoundloc = string.Format(notfoundloc, datalocation==null?"":datareqlocation+path);

				DialogResult res = MessageBox.Show(notfoundloc, Localizer.Instance.GetString(XmlNodes.ApplicationName), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
				if(res == DialogResult.Yes)
				{										
					FolderBrowserDialog fbrowser = new FolderBrowserDialog();

					if(fbrowser.ShowDialog() == DialogResult.OK)
					{
						datareqlocation = fbrowser.SelectedPath;
						if(datareqlocation.EndsWith("\\"))
						{
							datareqlocation=datareqlocation.Substring(0, datareqlocation.Length-1);
						}

						if(System.IO.Directory.Exists(datareqlocation+path))
						{
							DataLocationInReg = datareqlocation;
							return datareqlocation+path;
						}

						datalocation = datareqlocation;
					}
					else
					{
						break;
					}
				}
				else
				{
					break;
				}
			}
			// Only reached after the user declines or cancels. The folder is then created under
			// the executable folder rather than under any chosen base.
			if(createIfNotExist)
			{
				System.IO.Directory.CreateDirectory(workpath+path);
				return workpath+path;
			}

			return string.Empty;
		}
		/// <summary>
		/// Asks WMI for the logical disks whose drive type is CD-ROM and checks each drive's name
		/// joined with relativePath. A drive name has the form "D:", so relativePath needs a
		/// leading backslash. The first drive where the folder exists is returned through cdPath.
		/// </summary>
		public static bool ExistInCDROM(string relativePath, out string cdPath)
		{
			cdPath = string.Empty;
			ConnectionOptions oConn = new ConnectionOptions(); 
			ManagementScope oMs = new ManagementScope("\\\\"+Environment.MachineName+@"\root\cimv2",oConn); 
			ManagementObjectSearcher oQuery = new ManagementObjectSearcher("SELECT * FROM Win32_LogicalDisk WHERE DriveType="+(int)DriveType.CDRom);
			ManagementObjectCollection oReturnCollection = oQuery.Get();
			foreach (ManagementObject oReturn in oReturnCollection) 
			{
				if(System.IO.Directory.Exists(oReturn["Name"].ToString()+relativePath))
				{
					cdPath = oReturn["Name"].ToString()+relativePath;
					return true;
				}
			}

			return false;
		}
		/// <summary>
		/// Builds a new 32-bit ARGB bitmap that keeps only the alpha byte of each source pixel and
		/// zeroes the colour bytes. For example, 0x80FF2010 becomes 0x80000000. Any input that is
		/// not 32bppArgb gives null.
		/// </summary>
		public static Image GetAlphaImage(Image img)
		{
			if(img==null || img.PixelFormat!=PixelFormat.Format32bppArgb)
				return null;
			unsafe
			{
				Bitmap newimg = new Bitmap(img.Width, img.Height, PixelFormat.Format32bppArgb);
				BitmapData srcdata = ((Bitmap)img).LockBits(new Rectangle(0, 0, img.Width, img.Height), ImageLockMode.ReadWrite, img.PixelFormat);
				BitmapData dstdata = newimg.LockBits(new Rectangle(0, 0, newimg.Width, newimg.Height), ImageLockMode.ReadWrite, newimg.PixelFormat);   

				uint * srcptr, dstptr;
				srcptr	= (uint *)srcdata.Scan0.ToPointer();
				dstptr	= (uint *)dstdata.Scan0.ToPointer();

				// Indexes pixels as one flat run of Height*Width uints. This relies on each row
				// being exactly Width*4 bytes, which holds for 32-bit formats.
				for(int i=0;i<srcdata.Height*srcdata.Width;i++)
				{
					uint color;

					color = srcptr[i];
					color = color & 0xff000000;
					dstptr[i] = color;
				}
         
				((Bitmap)img).UnlockBits(srcdata);
				newimg.UnlockBits(dstdata);
				return newimg;
			}
		}
		/// <summary>
		/// Decodes the bytes, extracts the alpha through GetAlphaImage and re-encodes the result as
		/// PNG. If the decoded image is not 32bppArgb, GetAlphaImage returns null and the result is
		/// an empty array.
		/// </summary>
		public static byte[] BinGetAlpha(byte[] binImage)
		{
			if(binImage==null || binImage.Length==0)
				return new byte[0];
			unsafe
			{
				Bitmap withAplha = (Bitmap)GetAlphaImage(ConvertByteArrayToImage(binImage));
				return ConvertImageToByteArray(withAplha, System.Drawing.Imaging.ImageFormat.Png);
			}
		}
		/// <summary>
		/// Decodes the bytes and re-encodes them in imgFormat. Empty or null input gives an empty
		/// array.
		/// </summary>
		public static byte[] BinChangeImageFormat(byte[] binImage, System.Drawing.Imaging.ImageFormat imgFormat)
		{
			if(binImage==null || binImage.Length==0)
				return new byte[0];
			MemoryStream stream = new MemoryStream(binImage);
			Image img = Image.FromStream(stream);
			return ConvertImageToByteArray(img, imgFormat);
		}
		/// <summary>
		/// Re-encodes the image into imgFormat and decodes the result again, so the returned image
		/// carries any loss the encoder introduced. Both memory streams stay open because the
		/// decoded image is backed by its stream.
		/// </summary>
		public static Image ChangeImageFormat(byte[] binImage, System.Drawing.Imaging.ImageFormat imgFormat)
		{
			if(binImage==null || binImage.Length==0)
				return null;
			System.IO.MemoryStream stream = new System.IO.MemoryStream(binImage);
			System.Drawing.Image img = System.Drawing.Image.FromStream(stream);
			System.IO.MemoryStream outStream = new System.IO.MemoryStream();
			img.Save(outStream, imgFormat);
			outStream.Position = 0;
			img = System.Drawing.Image.FromStream(outStream);
			return img;
		}
		
		/// <summary>
		/// Byte-array form of CombineAlpha. The original is converted to 32bppArgb if needed, each
		/// pixel's alpha is masked by the alpha image's top byte, and the result is returned as PNG
		/// bytes. If either input is null or empty, the result is an empty array.
		/// </summary>
		public static byte[] BinCombineAlpha(byte[] binOriginalImage, byte[] binAlphaImage)
		{
			byte[] newimage = new byte[0];
			if(binOriginalImage==null || binOriginalImage.Length==0 || 
				binAlphaImage==null || binAlphaImage.Length==0)
			{
				return newimage;
			}
			unsafe
			{
				Bitmap orig = (Bitmap)ConvertByteArrayToImage(binOriginalImage);
				if(orig.PixelFormat!=PixelFormat.Format32bppArgb)
					orig = (Bitmap)ChangeBpp(orig, PixelFormat.Format32bppArgb);

				Bitmap alpha = (Bitmap)ConvertByteArrayToImage(binAlphaImage);

				BitmapData origData = orig.LockBits(new Rectangle(0, 0, orig.Width, orig.Height), ImageLockMode.ReadWrite, orig.PixelFormat);
				BitmapData alphaData = alpha.LockBits(new Rectangle(0, 0, alpha.Width, alpha.Height), ImageLockMode.ReadWrite, alpha.PixelFormat);

				uint * origPtr	= (uint *)origData.Scan0.ToPointer();
				uint * alphaPtr	= (uint *)alphaData.Scan0.ToPointer();
				// The loop runs over the original's dimensions and reads the alpha image as 4
				// bytes per pixel. The alpha image must therefore be 32-bit and at least as large
				// as the original.
				for(int i=0;i<origData.Height*origData.Width;i++)
				{
					// Keeps the colour bytes and ANDs the alpha byte with the alpha image's top
					// byte. For example, 0xFF112233 with an alpha pixel of 0x80xxxxxx becomes
					// 0x80112233.
					origPtr[i] &= (0x00ffffff | alphaPtr[i]);
				}

				orig.UnlockBits(origData);
				alpha.UnlockBits(alphaData);
				return ConvertImageToByteArray(orig);
			}
		}
		/// <summary>
		/// Uses the same masking as BinCombineAlpha on Image objects. If the original is already
		/// 32bppArgb, it is changed in place and returned; otherwise a converted copy is modified
		/// and returned.
		/// </summary>
		public static Image CombineAlpha(Image originalImage, Image alphaImage)
		{
			unsafe
			{
				if(originalImage==null || alphaImage == null || originalImage.PixelFormat ==PixelFormat.DontCare)
					return null;
				Bitmap orig = (Bitmap)originalImage;
				if(orig.PixelFormat!=PixelFormat.Format32bppArgb)
					orig = (Bitmap)ChangeBpp(orig, PixelFormat.Format32bppArgb);

				Bitmap alpha = (Bitmap)alphaImage;

				BitmapData origData = orig.LockBits(new Rectangle(0, 0, orig.Width, orig.Height), ImageLockMode.ReadWrite, orig.PixelFormat);
				BitmapData alphaData = alpha.LockBits(new Rectangle(0, 0, alpha.Width, alpha.Height), ImageLockMode.ReadWrite, alpha.PixelFormat);

				uint * origPtr	= (uint *)origData.Scan0.ToPointer();
				uint * alphaPtr	= (uint *)alphaData.Scan0.ToPointer();
				for(int i=0;i<origData.Height*origData.Width;i++)
				{
					origPtr[i] &= (0x00ffffff | alphaPtr[i]);
				}

				orig.UnlockBits(origData);
				alpha.UnlockBits(alphaData);
				return orig;
			}
		}





		
		//Основные функции
		public static ImageCodecInfo FindCodecForType(string mimeType) 
		{ 
			// Scans the installed GDI+ encoders for an exact MIME match and returns null when none
			// matches.
			ImageCodecInfo[] info =	ImageCodecInfo.GetImageEncoders(); 
			for (int i=0; i<info.GetLength(0); i++) 
			{ 
				if (info[i].MimeType == mimeType) 
					return info[i]; 
			} 
			return null; 
		}
		/// <summary>
		/// Supports only JPEG, GIF, BMP, TIFF and PNG, and throws ArgumentException for any other
		/// format.
		/// </summary>
		public static string MimeTypeFromImageFormat(System.Drawing.Imaging.ImageFormat format)
		{
			if (format.Equals(System.Drawing.Imaging.ImageFormat.Jpeg))
			{
				return MIME_JPEG;
			}
			if (format.Equals(System.Drawing.Imaging.ImageFormat.Gif))
			{
				return MIME_GIF;
			}
			if (format.Equals(System.Drawing.Imaging.ImageFormat.Bmp))
			{
				return MIME_BMP;
			}
			if (format.Equals(System.Drawing.Imaging.ImageFormat.Tiff))
			{
				return MIME_TIFF;
			}
			if (format.Equals(System.Drawing.Imaging.ImageFormat.Png))
			{
				return MIME_PNG;
			}
			throw new ArgumentException ("Unsupported  image format '" + format + "'", "format");
		}
		/// <summary>
		/// Encodes the image as JPEG with the given quality encoder parameter and decodes the
		/// result from a memory stream. The stream is left open because the returned image depends
		/// on it.
		/// </summary>
		public static System.Drawing.Image ToJpegFromat(System.Drawing.Image originalImage, int quality)
		{
			if(originalImage == null)
				return null;
			Bitmap bitmap = originalImage as Bitmap;

			System.IO.MemoryStream ms = new System.IO.MemoryStream();
			// Get an ImageCodecInfo object that represents the JPEG codec.
			ImageCodecInfo imageCodecInfo = HMFilePart.FindCodecForType(HMFilePart.MimeTypeFromImageFormat(System.Drawing.Imaging.ImageFormat.Jpeg));

			if (imageCodecInfo == null) 
			{
				throw new ArgumentException ("The requested format " +  HMFilePart.MimeTypeFromImageFormat(System.Drawing.Imaging.ImageFormat.Jpeg) + " does not have an available codec installed", "destFormat");
			}
			
					EncoderParameters encoderParameters = new EncoderParameters(1);
					System.Drawing.Imaging.EncoderParameter myEncoderParameter = new System.Drawing.Imaging.EncoderParameter(
						System.Drawing.Imaging.Encoder.Quality, quality);
				encoderParameters.Param[0] = myEncoderParameter;
					bitmap.Save(ms, imageCodecInfo, encoderParameters);
			ms.Position = 0;

			return System.Drawing.Image.FromStream(ms);
			}
		/// <summary>
		/// Byte-array counterpart of ToJpegFromat. It copies the decoded image into a new Bitmap,
		/// encodes it with the JPEG codec at the given quality and returns the encoded bytes.
		/// </summary>
		public static byte[] BinToJpegFromat(byte[] binOriginalImage, int quality)
		{
			if(binOriginalImage==null || binOriginalImage.Length==0)
				return new byte[0];
			Bitmap bitmap = new Bitmap(ConvertByteArrayToImage(binOriginalImage));
							System.IO.MemoryStream ms = new System.IO.MemoryStream();
							// Get an ImageCodecInfo object that represents the JPEG codec.
							ImageCodecInfo imageCodecInfo = HMFilePart.FindCodecForType(HMFilePart.MimeTypeFromImageFormat(System.Drawing.Imaging.ImageFormat.Jpeg));

							if (imageCodecInfo == null) 
							{
								throw new ArgumentException ("The requested format " +  HMFilePart.MimeTypeFromImageFormat(System.Drawing.Imaging.ImageFormat.Jpeg) + " does not have an available codec installed", "destFormat");
							}
			
							EncoderParameters encoderParameters = new EncoderParameters(1);
							System.Drawing.Imaging.EncoderParameter myEncoderParameter = new System.Drawing.Imaging.EncoderParameter(
								System.Drawing.Imaging.Encoder.Quality, quality);
							encoderParameters.Param[0] = myEncoderParameter;
						bitmap.Save(ms, imageCodecInfo, encoderParameters);
						return ms.ToArray();
					}
		
		/// <summary>
		/// Encodes as PNG. A null image gives an empty array instead of throwing.
		/// </summary>
		public static byte[] ConvertImageToByteArray(Image image)
		{
			{
				if(image==null)
					return new byte[0];
				System.IO.MemoryStream stream = new System.IO.MemoryStream();
				image.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
				return stream.ToArray();
			}
		}
		/// <summary>
		/// Encodes in the requested format. A null image gives an empty array.
		/// </summary>
		public static byte[] ConvertImageToByteArray(Image image, System.Drawing.Imaging.ImageFormat imgFormat)
		{
			{
				if(image==null)
					return new byte[0];
				System.IO.MemoryStream stream = new System.IO.MemoryStream();
				image.Save(stream, imgFormat);
				return stream.ToArray();
			}
		}
		
		
		/// <summary>
		/// An empty array gives null. The memory stream is not disposed because the returned image
		/// reads from it.
		/// </summary>
		public static Image ConvertByteArrayToImage(byte[] bytes) 
		{
			if(bytes.Length==0)
				return null;
			System.IO.MemoryStream stream = new System.IO.MemoryStream(bytes);
			return System.Drawing.Image.FromStream(stream);
		}
		
		//Общие функции
		public void Close()
		{
			if(m_File!=null)
			{
				m_File.Close();
			}
		}
		/// <summary>
		/// Compares the extension in lower case, so "a.HMP" and "a.hmp" both return true.
		/// </summary>
		public static bool IsHMPFile(string pathToFile)
		{
			FileInfo info = new FileInfo(pathToFile);
			return (info.Extension.ToLower()==".hmp");
		}
		/// <summary>
		/// Detects the file layout and fills the part info. It first tries the binary header: the
		/// title must match, and version 100 or 101 marks the file as the old layout. Anything
		/// else, including an exception while reading the header, falls through to binary
		/// deserialization, which marks the file as the new layout. The finally block always
		/// rewinds m_File, and for old-layout files it widens the stored levels.
		/// </summary>
		public bool Open(string filePart, bool female)
		{
			try
			{
				m_layerInfo = null;
				if(!System.IO.File.Exists(filePart))
				{
					return false;
				}
				if(m_File!=null)
				{
					m_File.Close();
				}
				{
					try
					{
						m_File = new FileStream(filePart, FileMode.Open, FileAccess.Read);		 
						// Version 100 files have no second header, so the additional-images offset
						// is zeroed. LoadHMImage then takes the alpha image as running to the end
						// of the file.
						if(m_FileHeader100.LoadFromStream(m_File) && new string(m_FileHeader100.szTitle)==HM_FILE_PART_TITLE)
						{
							if(m_FileHeader100.nVersion==HM_FILE_PART_VERSION_100)
							{
								m_FileHeader101.nAdditionalImagesOffset =0;
								m_eVersionInfo=VersionInfo.OldVersion;
								return true;
							}
							else if(m_FileHeader100.nVersion == HM_FILE_PART_VERSION_101)
							{
								m_FileHeader101.LoadFromStream(m_File);
								m_eVersionInfo=VersionInfo.OldVersion;
								return true;
							}
						}
					}
					catch
					{
						m_File.Close();
					}
					
					// The surrogate registered for SPartInfo lets the deserializer route part info
					// into the LayerPreviewInfo object, which is read below. VersioningBinder
					// resolves the serialized type names.
					BinaryFormatter b = new BinaryFormatter();
					FileStream st = new FileStream(filePart, FileMode.Open, FileAccess.Read, FileShare.Read);
					
					System.Runtime.Serialization.SurrogateSelector surs = new System.Runtime.Serialization.SurrogateSelector();
					
					LayerPreviewInfo info = new LayerPreviewInfo();
					
					surs.AddSurrogate(typeof(SPartInfo), b.Context, info);

					b.SurrogateSelector = surs;
					
					b.Binder = new VersioningBinder();
				
					object layerInfo;
					layerInfo = b.Deserialize(st);
					if(st!=null)
					{
						st.Flush();
						st.Close();
					}
					if(layerInfo is LayerInfo)
					{
						m_eVersionInfo = VersionInfo.NewVersion;
						
						// The x3 to x6 levels are fixed offsets minus the layer rectangle's left
						// edge, with one set of constants for female parts and another for the
						// rest. For example, a female part with Left = 10 gets x3 = -63, x4 = 37,
						// x5 = -52 and x6 = 30.
						if(female)
						{
							info.PartInfo.level_x3 = -53 - ((LayerInfo)layerInfo).m_Rect.Left;
							info.PartInfo.level_x4 = 47 - ((LayerInfo)layerInfo).m_Rect.Left;
							info.PartInfo.level_x5 = -42 - ((LayerInfo)layerInfo).m_Rect.Left;
							info.PartInfo.level_x6 = 40 - ((LayerInfo)layerInfo).m_Rect.Left;
						}
						else
						{
							info.PartInfo.level_x3 = -55 - ((LayerInfo)layerInfo).m_Rect.Left;
							info.PartInfo.level_x4 = 52 - ((LayerInfo)layerInfo).m_Rect.Left;
							info.PartInfo.level_x5 = -46 - ((LayerInfo)layerInfo).m_Rect.Left;
							info.PartInfo.level_x6 = 43 - ((LayerInfo)layerInfo).m_Rect.Left;
						}

						m_FileHeader100.part_info = info.PartInfo;
						return true;
					}
				
					// Handles any other deserialized object by reading its m_PartInfo field and
					// that field's members through reflection by name. Each of these fields must
					// exist, or the lookup throws and the catch below reports a bad version.
					if(layerInfo!=null)
					{
						System.Type tp = layerInfo.GetType();
						FieldInfo reflectionPartInfo = tp.GetField("m_PartInfo");
						object refPartInfo = reflectionPartInfo.GetValue(layerInfo);
				
						if(refPartInfo!=null)
						{
							System.Type stp = refPartInfo.GetType();
							
							int type = (int)stp.GetField("type").GetValue(refPartInfo);
							int[] subtype = (int[])stp.GetField("subtype").GetValue(refPartInfo);
							int level_type = (int)stp.GetField("level_type").GetValue(refPartInfo);
							int level_y = (int)stp.GetField("level_y").GetValue(refPartInfo);
							int level_x1 = (int)stp.GetField("level_x1").GetValue(refPartInfo);
							int level_x2 = (int)stp.GetField("level_x2").GetValue(refPartInfo);
							m_FileHeader100.part_info.subtype = subtype;
							m_FileHeader100.part_info.level_type = level_type;
							m_FileHeader100.part_info.type = type;
							// Builds a vertical band from the single level_y and widens x. For
							// example, PilFirst with level_y = 200, x1 = 100 and x2 = 300 gives y1
							// = 200, y2 = 305, x1 = 5 and x2 = 395. PilSecond with level_y = 300
							// gives y2 = 300, y1 = 200, x1 = x1 - 120 and x2 = x2 + 105.
							if(level_type==(int)EpiOriginLevels.PilFirst)
							{
                                m_FileHeader100.part_info.level_y1 = level_y;
                                m_FileHeader100.part_info.level_y2 = level_y + 105;
                                m_FileHeader100.part_info.level_x1 = level_x1 - 95;
                                m_FileHeader100.part_info.level_x2 = level_x2 + 95;

							}
							else if(level_type==(int)EpiOriginLevels.PilSecond)
							{
                                m_FileHeader100.part_info.level_y2 = level_y;
								m_FileHeader100.part_info.level_y1 = level_y - 100;
								m_FileHeader100.part_info.level_x1 = level_x1 - 120;
								m_FileHeader100.part_info.level_x2 = level_x2 + 105;

							}
						}
						m_eVersionInfo = VersionInfo.NewVersion;
						return true;
					}
					m_eVersionInfo = VersionInfo.BadVersion;
					return false;
				}
			}
			catch(Exception e)
			{
				System.Console.WriteLine(e.Message);
				m_eVersionInfo = VersionInfo.BadVersion;
				return false;
			}
			finally
			{
				// Rewinding here lets LoadHMImage seek from a known position after any partial
				// header read.
				if(m_File!=null && m_File.CanSeek)
				{
					m_File.Seek(0, SeekOrigin.Begin);
				}
				//Если старая верися
				if(m_eVersionInfo==VersionInfo.OldVersion)
				{
					// This runs whenever the version field holds OldVersion, including on an early
					// return, because m_eVersionInfo is not reset at the start of Open. For
					// example, PilFirst with y1 = 200, x1 = 100 and x2 = 300 becomes y2 = 295, x1
					// = 20 and x2 = 380.
					if(this.PartInfo.level_type == (int)EpiOriginLevels.PilFirst)
					{
						PartInfo.level_y2 = PartInfo.level_y1 + 95;
						PartInfo.level_x1 -= 80;
						PartInfo.level_x2 += 80;
					}
					else if(this.PartInfo.level_type == (int)EpiOriginLevels.PilSecond)
					{
						PartInfo.level_y1 = PartInfo.level_y2 - 95;
						PartInfo.level_x1 -= 110;
						PartInfo.level_x2 += 110;
					}
				}
			}
		}
		/// <summary>
		/// Wraps LoadHMImage(out Image) and returns null on failure.
		/// </summary>
		public Image LoadHMImage()
		{
			Image img = null;
			if(this.LoadHMImage(out img))
				return img;
			return null;
		}
		/// <summary>
		/// Requires a successful Open, since m_File is read first. New-layout files return the
		/// cached m_layerInfo image if there is one, or else deserialize the file again by its
		/// name. Old-layout files read the colour image and a separate alpha image from the header
		/// offsets and merge them. That path closes m_File when done, so a second load needs
		/// another Open.
		/// </summary>
		public bool LoadHMImage(out Image img)
		{
			img = null;
			if(!m_File.CanRead)
			{
				return false;
			}
			
			if(m_eVersionInfo == VersionInfo.NewVersion)
			{
				bool bRes = true;
				if(m_layerInfo!=null && m_layerInfo.m_pPaintImage!=null)
					img = m_layerInfo.m_pPaintImage;
				else
				{
					System.Runtime.Serialization.IFormatter formatter = new BinaryFormatter();
					
					try
					{
						if(m_File!=null)
						{
							using(FileStream fs = File.OpenRead(m_File.Name))
							{
								formatter.Binder = new VersioningBinder();
					
								object layerInfo;
								layerInfo = formatter.Deserialize(fs);
						
								if(layerInfo is LayerInfo)
								{
									img = ((LayerInfo)layerInfo).m_pPaintImage;
								}
								else if(layerInfo!=null)
								{
									System.Type tp = layerInfo.GetType();
									FieldInfo reflectionPaintImage = tp.GetField("m_pPaintImage");
									img = (Image)reflectionPaintImage.GetValue(layerInfo);
								}
								
								fs.Flush();
								fs.Close();
							}
						}
						else
						{
							bRes = false;
						}
					}

					catch(Exception exc)
					{
						System.Console.WriteLine(exc.Message);
						bRes = false;
					}
				}
				return bRes;
			}
			//Если Old-версия
			else if(m_eVersionInfo==VersionInfo.OldVersion)
			{
				if(m_File!=null && m_File.CanRead)
				{
					try
					{
						// The colour image occupies the bytes from nRGBImageOffset up to
						// nAImageOffset.
						int size = m_FileHeader100.nAImageOffset-m_FileHeader100.nRGBImageOffset;

						//Если размер нулевой - значит аппроксимированного изображения нет!)))
						if(size <=0)
							return false;
						m_File.Seek(m_FileHeader100.nRGBImageOffset, SeekOrigin.Begin);
						byte [] rxRGBImage;

						BinaryReader reader = new BinaryReader(m_File);
						rxRGBImage = reader.ReadBytes(size);
						img = ConvertByteArrayToImage(rxRGBImage);

						//Если дополнительное изображение RGBImageEx 
						//присутствует, то ищем размер как разницу между его началом и 
						//концом аппроксимированного изображения иначе 
						//размер RGBImageEx равен Fl.nRGBImageOffset-Fl.nAImageOffset, 
						//т.е. он находится в конце файла
						if(m_FileHeader101.nAdditionalImagesOffset>0)
						{
							size = m_FileHeader101.nAdditionalImagesOffset-m_FileHeader100.nAImageOffset;
						}
						else
						{
							size = (int)m_File.Length-m_FileHeader100.nAImageOffset;
						}
						if(size <=0)
							return false;
						m_File.Seek(m_FileHeader100.nAImageOffset, SeekOrigin.Begin);
						m_File.Seek(m_FileHeader100.nAImageOffset, SeekOrigin.Begin);

						rxRGBImage = reader.ReadBytes(size);
						Image alpha = ConvertByteArrayToImage(rxRGBImage);
						// The alpha image is redrawn as 32bppRgb and the colour image as
						// 32bppArgb, so both can be walked as 4-byte pixels of the same layout.
						alpha = ChangeBpp(alpha, PixelFormat.Format32bppRgb);

						img = ChangeBpp(img, PixelFormat.Format32bppArgb);

						{
							unsafe
							{
								BitmapData origData = ((Bitmap)img).LockBits(new Rectangle(0, 0, img.Width, img.Height), ImageLockMode.ReadWrite, img.PixelFormat);
								BitmapData alphaData = ((Bitmap)alpha).LockBits(new Rectangle(0, 0, alpha.Width, alpha.Height), ImageLockMode.ReadOnly, alpha.PixelFormat);

								int * origPtr	= (int *)origData.Scan0.ToPointer();
								int * alphaPtr	= (int *)alphaData.Scan0.ToPointer();
								for(int i=0;i<origData.Height*origData.Width;i++)
								{
									// Moves the alpha image's lowest byte into the top byte and
									// keeps the colour bytes. For example, a colour pixel
									// 0xFF112233 with an alpha pixel ending in 0xC8 becomes
									// 0xC8112233. The loop uses the colour image's size, so the
									// alpha image must be at least as large.
									origPtr[i] = (origPtr[i]&0xFFFFFF)|(alphaPtr[i] << 24);
								}

								((Bitmap)img).UnlockBits(origData);
								((Bitmap)alpha).UnlockBits(alphaData);
							}
						}
						alpha.Dispose();
						return true;
					}
					catch
					{
						return false;
					}
					finally
					{
						// Runs on success, failure and the early size checks, so m_File is always
						// closed after an old-layout load attempt.
						m_File.Close();
					}
				}
				return false;
			}
			
			return false;
		}

		// Changes the bits/pixel of an Image to the specified PixelFormat.
		public static Image ChangeBpp( Image img, PixelFormat pxlf)
		{
			// Create a new bitmap.
			Image bmp = new Bitmap(img.Width, img.Height, pxlf);

			// Get a graphics object from the new image.
			using (Graphics gfx = System.Drawing.Graphics.FromImage(bmp))
			{
				// Draw the given image onto the new bitmap.
				gfx.DrawImage (img, new System.Drawing.Rectangle (0, 0, img.Width, img.Height));
			}
			// Return the bitmap.
			return bmp;
		}

		
		
		private const string MIME_JPEG = "image/jpeg";
		private const string MIME_PJPEG = "image/pjpeg";
		private const string MIME_GIF = "image/gif";
		private const string MIME_BMP = "image/bmp";
		private const string MIME_TIFF = "image/tiff";
		private const string MIME_PNG = "image/x-png";
		
		/// <summary>
		/// The title read from the header is converted to a string and compared with this value,
		/// including the trailing null character.
		/// </summary>
		private const string HM_FILE_PART_TITLE = "HMFP\0";

        private const int HM_FILE_PART_VERSION_100 = 100;
        private const int HM_FILE_PART_VERSION_101 = 101;
		/// <summary>
		/// Shared between Open, the PartInfo property and LoadHMImage. It holds the title, version,
		/// image offsets and the part info that Open adjusts.
		/// </summary>
		private SHMFPHeader100				m_FileHeader100 = new SHMFPHeader100(0);
		/// <summary>
		/// Only read from the file for version 101. Open zeroes its additional-images offset for
		/// version 100.
		/// </summary>
		private SHMFPHeader101				m_FileHeader101;

		/// <summary>
		/// Opened by Open and reused by LoadHMImage. It is closed by Close, by the finalizer, or at
		/// the end of an old-layout image load.
		/// </summary>
		private System.IO.FileStream				m_File;
		private VersionInfo			m_eVersionInfo;
		/// <summary>
		/// Cleared by every Open. When it holds a paint image, LoadHMImage returns that image
		/// instead of reading the file.
		/// </summary>
		private LayerInfo		m_layerInfo;

		
	}
}
