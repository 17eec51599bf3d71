namespace Bradanor.SA.Panels
{
	/// <summary>
	/// Photo window owned by the main form, which closes the last one on Escape.
	/// </summary>
	public class FotoDlg : System.Windows.Forms.Form
	{
	}
}
