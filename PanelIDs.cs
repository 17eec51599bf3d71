namespace Bradanor.SA
{
	/// <summary>
	/// Indexes of the main panels in SAWnd's AnimationPanel, in the order of Panels.Panels. The
	/// first five are also the indexes of their toolbar buttons.
	/// </summary>
	public class PanelIDs
	{
		public const int CONST_PROJECT_PANEL_ID = (int)Panels.Panels.Project;
		public const int CONST_GROUPS_PANEL_ID = (int)Panels.Panels.Groups;
		public const int CONST_TOOLS_PANEL_ID = (int)Panels.Panels.Tools;
		public const int CONST_PRINT_PANEL_ID = (int)Panels.Panels.Print;
		public const int CONST_OPTIONS_PANEL_ID = (int)Panels.Panels.Options;
		public const int CONST_ASSISTANT_PANEL_ID = (int)Panels.Panels.Assistant;
	}
}
