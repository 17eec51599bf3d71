namespace Bradanor.SA.IO
{
	/// <summary>
	/// Summary description for XmlAttributes.
	/// </summary>
	public enum XmlAttributes
	{
		InterfaceFile,
		Value,
		Caption,
		CaptionHint,
		Width,
		Height,
		Location,
		NormalBitmap,
		ActiveBitmap,
		PressedBitmap,
		DisabledBitmap,
		SelectedBitmap,
		BackgroundBitmap,
		ButtonHeight,
		ButtonWidth,
		Font,
		GradientStartColor,
		GradientEndColor,
		Color,
		ActiveColor,
		NormalColor,
		TextColor,
	};
}
