using System;

namespace Bradanor.SA.Gui
{
	/// <summary>
	/// Shadow drawn along the edges of a GradientPanel when ShowShadow is set.
	/// </summary>
	public enum ShadowStyle
	{
		Render,
		Bottom,
		BottomRight,
		BottomAndRightShadow,
		BottomRightLarge,
		RightBottomAndFlat,
		MediumShadow,
		Horizontal,
		Drop
	}
}
