/*
 * Decides by file extension whether and how to load an image from disk. IsValidExtension screens
 * the extension, then ImageFromFile sends .hmp files to HMFilePart, .hpr files to the project
 * preview, .tga files to TgaCodec, and any other accepted extension to GDI+. Missing files,
 * rejected extensions, .hmp files that fail to open and GDI+ load errors all give null.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace Bradanor.SA.IO
{
	/// <summary>
	/// Provides functions for image loadig with several types support.
	/// </summary>
	public class HMImageLoader
	{
		/// <summary>
		/// The extension is trimmed and upper-cased before the comparisons, so " .jpg" and ".JPG"
		/// both pass; the dot is required, because FileInfo.Extension includes it.
		/// </summary>
		public static bool IsValidExtension(string ext)
		{
			ext = ext.Trim().ToUpper();
			bool val = false;
			
			val |= ext == ".HMP";
			val |= ext == ".HPR";

			val |= ext == ".JFIF";
			val |= ext == ".JPE";
			val |= ext == ".JPG";
			val |= ext == ".JPEG";

			val |= ext == ".PNG";

			val |= ext == ".TIFF";
			val |= ext == ".GIF";
			val |= ext == ".BMP";
			val |= ext == ".DIB";

			val |= ext == ".WMF";
			val |= ext == ".EMF";
            val |= ext == ".TGA";
            
			return val;
		}

		/// <summary>
		/// Return preview image from .hpr project
		/// </summary>
		public static Image GetProjectPreview(string strFileName)
		{
			return ProjectPreviewInfo.GetProjectPreview(strFileName);
		}

		/// <summary>
		/// Loads .hmp, .hpr or other image format files
		/// </summary>
		/// <param name="path">file to load</param>
		/// <returns>Requested Image</returns>
		public static Image ImageFromFile(string path)
		{

			FileInfo sysFile = new FileInfo(path);
			if (!sysFile.Exists || !IsValidExtension(sysFile.Extension))
			{
				return null;
			}

			Image img = null;
			// The extension is lower-cased here while IsValidExtension upper-cases it, so
			// "PIC.HMP" still reaches the .hmp case.
			switch (sysFile.Extension.ToLower())
			{
				case ".hmp":
					{
						HMFilePart hmPart = new HMFilePart();
						if (hmPart.Open(path, true))
						{
							img = hmPart.LoadHMImage();
							hmPart.Close();
						}
						else
							img = null;
					}
					break;
				case ".hpr":
					img = GetProjectPreview(path);
					break;
                case ".tga":
                    img = TgaCodec.LoadImage(path);
                    break;
				default:
					try
					{
						// The stream stays open after loading, because a GDI+ Image built from a
						// stream reads from that stream for as long as the Image lives.
						System.IO.Stream stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
						img = Image.FromStream(stream, true);
					}
					catch
					{
						img = null;
					}
					break;
			}
			return img;
		}


	}
}
