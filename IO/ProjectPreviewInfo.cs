using System;
using System.Drawing;
using System.IO;

namespace Bradanor.SA.IO
{
	/// <summary>
	/// Reads the head of a project file (.hpr): title, version and preview image.
	/// </summary>
	public class ProjectPreviewInfo
	{
		private const string HM_FILE_PRJ_TITLE		= "HMPRJ\0";
		private const int	 HM_FILE_PRJ_VERSION100	= 100;
		private const int	 HM_FILE_PRJ_VERSION102	= 102;

		/// <summary>
		/// Reads title and version from the stream's position and leaves it just after them.
		/// </summary>
		/// <param name="fs">Project file stream</param>
		/// <param name="closeStream">Close the stream once read</param>
		public static VersionInfo GetVersionInfo(FileStream fs, bool closeStream)
		{
			VersionInfo vInfo = VersionInfo.BadVersion;
			try
			{
				BinaryReader br = new BinaryReader(fs);
				if (new string(br.ReadChars(HM_FILE_PRJ_TITLE.Length)) == HM_FILE_PRJ_TITLE)
				{
					int version = br.ReadInt32();
					if (version == HM_FILE_PRJ_VERSION102)
						vInfo = VersionInfo.NewVersion;
					else if (version == HM_FILE_PRJ_VERSION100)
						vInfo = VersionInfo.OldVersion;
				}
			}
			catch (Exception e)
			{
				Console.WriteLine(e.Message);
			}
			if (closeStream)
				fs.Close();
			return vInfo;
		}

		/// <summary>
		/// Preview image stored after the version, or null when the file is missing or no project.
		/// </summary>
		public static Image GetProjectPreview(string strFileName)
		{
			if (!File.Exists(strFileName))
				return null;
			using (FileStream fs = new FileStream(strFileName, FileMode.Open, FileAccess.Read, FileShare.Read))
			{
				if (GetVersionInfo(fs, false) == VersionInfo.BadVersion)
					return null;
				BinaryReader br = new BinaryReader(fs);
				int size = br.ReadInt32();
				if (size <= 0)
					return null;
				return HMFilePart.ConvertByteArrayToImage(br.ReadBytes(size));
			}
		}
	}
}
