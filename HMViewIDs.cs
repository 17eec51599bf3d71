namespace Bradanor.SA
{
	/// <summary>
	/// Identifiers of the views shown in the centre of the main window (SAWnd.SwitchView). Any id
	/// other than the web browser's selects the work area.
	/// </summary>
	public class HMViewIDs
	{
		public const int CONST_ID_WORK_AREA = 0;
		public const int CONST_ID_WEB_BROWSER_WINDOW = 100;
	}
}
