namespace Bradanor.SA.Panels
{
	/// <summary>
	/// Views of the main window's centre that a panel asks for through IActionNotify.SwitchView.
	/// </summary>
	public enum TopPanelView
	{
		WorkAreaView = HMViewIDs.CONST_ID_WORK_AREA
	}

	/// <summary>
	/// Actions a panel reports through IActionNotify.SwitchView; each one shows the work area.
	/// </summary>
	public class Actions
	{
		public const int New = HMViewIDs.CONST_ID_WORK_AREA;
	}
}
