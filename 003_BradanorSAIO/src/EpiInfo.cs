namespace Bradanor.SA.IO
{
	/// <summary>
	/// Types of Epi
	/// </summary>
	public enum EpiTypes
	{
		PitUndefined = 0,
		PitHair,
		PitAccess,
		PitBeard,
		PitEarRing,
		PitGlasses,
		PitEyebrow,
		PitHat,
		PitEyelash = 9,
		PitLips,
		PitEeyeshade,
		PitLens,
		PitRouge,
		PitNecklace
	};

	/// <summary>
	/// Subtype of epi
	/// </summary>
	public enum EpiSubtypes
	{
		PitUndefined = 0,
		PitFemale,
		PitMale,
		PitChildren
	};

}
