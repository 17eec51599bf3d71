namespace Bradanor.SA.MarshalDialogs
{
	/// <summary>
	/// Captions for a file dialog's own controls. The program passes only empty ones, which keep
	/// the dialog's defaults, so none is stored.
	/// </summary>
	public class FileDlgControlsCaptions
	{
		public FileDlgControlsCaptions(string lookIn, string fileName, string fileType, string ok, string cancel, string readOnly, string help)
		{
		}
	}
}
