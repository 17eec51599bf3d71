using System;

namespace Bradanor.SA.MarshalDialogs
{
	/// <summary>
	/// Captions for a file dialog's own controls; an empty caption keeps the default.
	/// </summary>
	public class FileDlgControlsCaptions
	{
		private string[] m_captions;

		public FileDlgControlsCaptions(string lookIn, string fileName, string fileType, string ok, string cancel, string readOnly, string help)
		{
			m_captions = new string[] { lookIn, fileName, fileType, ok, cancel, readOnly, help };
		}

		/// <summary>
		/// Look in, file name, file type, OK, Cancel, read-only, help, in this order.
		/// </summary>
		public string[] Captions
		{
			get { return m_captions; }
		}
	}
}
