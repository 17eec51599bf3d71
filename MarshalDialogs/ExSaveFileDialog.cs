/*
 * Save-file dialog; passes true to ExFileDialog, the open dialog false.
 */
namespace Bradanor.SA.MarshalDialogs
{
	public class ExSaveFileDialog : ExFileDialog
	{
		public ExSaveFileDialog() : base(true)
		{
		}
	}
}
