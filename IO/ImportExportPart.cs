/*
 * Carries a part's SPartInfo and its paint image through .NET ISerializable. GetObjectData stores
 * the image as a byte array made by HMFilePart. The protected constructor reads the same two keys
 * and rebuilds the Image from those bytes.
 */
using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.Drawing;

namespace Bradanor.SA.IO
{
	[Serializable()]
	[XmlRoot("LayerInfo", IsNullable = false)]
	public class ImportExportPart : ISerializable
	{
		/// <summary>
		/// The formatter calls this constructor instead of the public ones, and the key names must
		/// match those written by GetObjectData.
		/// </summary>
		protected ImportExportPart(SerializationInfo info, StreamingContext context)
		{
			m_partInfo = (SPartInfo)info.GetValue("PartInfo", typeof(Bradanor.SA.IO.SPartInfo));
			byte[] binImage = info.GetValue("PaintImage", typeof(byte[])) as byte[];
			m_paintImage = HMFilePart.ConvertByteArrayToImage(binImage);
		}

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("PartInfo", m_partInfo);
			byte[] image = HMFilePart.ConvertImageToByteArray(m_paintImage);
			info.AddValue("PaintImage", image);
		}

		private SPartInfo m_partInfo;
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

		private Image m_paintImage = null;
		public Image PaintImage
		{
			get
			{
				return m_paintImage;
			}
			set
			{
				m_paintImage = value;
			}
		}

		public ImportExportPart()
		{
		}

		public ImportExportPart(SPartInfo partInfo, Image paintImage)
		{
			PartInfo = partInfo;
			PaintImage = paintImage;
		}
	}
}
