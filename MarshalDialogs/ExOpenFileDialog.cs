/*
 * Open-file dialog; passes false to ExFileDialog, the save dialog true.
 */
namespace Bradanor.SA.MarshalDialogs
{
	public class ExOpenFileDialog : ExFileDialog
	{
		public ExOpenFileDialog() : base(false)
		{
		}
	}
}
