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
		/// <summary>
		/// Value 8 is skipped, so the members that follow run from 9 to 14 and PitNecklace is 14.
		/// </summary>
		PitEyelash = 9,
		PitLips,
		PitEeyeshade,
		PitLens,
		PitRouge,
		PitNecklace,
		// Part types named by the part info dialog; those with a Pit twin share its value.
		EPT_HAIR = PitHair,
		EPT_EARRING = PitEarRing,
		EPT_SUNGLASSES = PitGlasses,
		EPT_HAT = PitHat,
		EPT_EYETINT = PitEeyeshade,
		EPT_NECKLACE = PitNecklace,
		/// <summary>
		/// Starts at 15, one past PitNecklace, so the types without a Pit twin (15 to 21) never
		/// collide with a Pit value.
		/// </summary>
		EPT_CHAINS = 15,
		EPT_NOSERING,
		EPT_SMOKING,
		EPT_TIE,
		EPT_BRACELET,
		EPT_CLOTH,
		EPT_DRESS
	};

	/// <summary>
	/// Subtype of epi
	/// </summary>
	public enum EpiSubtypes
	{
		PitUndefined = 0,
		PitFemale,
		PitMale,
		PitChildren,
		/// <summary>
		/// Alias of PitUndefined; both are 0.
		/// </summary>
		PitUndefinedSubtype = PitUndefined
	};

	/// <summary>
	/// Level a part is bound to (level_type); the values match BindLevel None, Eyes and Lips.
	/// </summary>
	public enum EpiOriginLevels
	{
		PilUndefined = 0,
		PilFirst,
		PilSecond
	};

	/// <summary>
	/// Part types of the part files, as the groups panel names them.
	/// </summary>
	public enum HMFileStructure
	{
		/// <summary>
		/// Each value is taken from EpiTypes, so renumbering EpiTypes renumbers these too.
		/// </summary>
		Hairs = EpiTypes.PitHair,
		Accessories = EpiTypes.PitAccess,
		Beards = EpiTypes.PitBeard,
		Earrings = EpiTypes.PitEarRing,
		Glasses = EpiTypes.PitGlasses,
		Eyebrows = EpiTypes.PitEyebrow,
		Hats = EpiTypes.PitHat,
		Eyelashs = EpiTypes.PitEyelash,
		Lips = EpiTypes.PitLips,
		Eyeshade = EpiTypes.PitEeyeshade,
		Lens = EpiTypes.PitLens,
		Rouge = EpiTypes.PitRouge,
		Necklace = EpiTypes.PitNecklace
	};

	/// <summary>
	/// Subtype stored for a style in the templates database.
	/// </summary>
	public enum SubTypes
	{
		Male = EpiSubtypes.PitMale
	};

	/// <summary>
	/// Part type the assistant searches the part catalogue for.
	/// </summary>
	public enum PartsSearchType
	{
		IntWord = EpiTypes.PitHair
	};

	/// <summary>
	/// Hair catalogue the assistant reads (subtype[0]); the male hairs, as its CD-ROM fallback.
	/// </summary>
	public enum Type
	{
		Hairs = EpiSubtypes.PitMale
	};

}
