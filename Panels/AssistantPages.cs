namespace Bradanor.SA.Panels
{
	/// <summary>
	/// Specifies identifiers for the pages available to the Assistant.
	/// </summary>
	public enum AssistantPages
	{
		/// <summary>
		/// Values run 0 to 7 in order; inserting one renumbers later pages.
		/// </summary>
		StartPage,
		PicturePage,
		EyesLipsPage,
		SexPage,
		SelectStyle,
		SelectHairType,
		FaceOptions,
		FinishPage
	};
}
