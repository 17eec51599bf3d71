using System.Windows.Forms;

namespace Bradanor.SA.MarshalDialogs
{
	/// <summary>
	/// Base of the program's own dialogs (the file dialogs, the start screen).
	/// </summary>
	public class ExCommonDialog : Form
	{
	}
}
