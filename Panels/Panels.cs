namespace Bradanor.SA.Panels
{
	/// <summary>
	/// Specifies identifiers for the panels available to the application.
	/// </summary>
	public enum Panels { Project, Groups, Tools, Print, Options, Assistant };
}
