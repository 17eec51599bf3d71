using System;

namespace Bradanor.SA.Gui
{
	/// <summary>
	/// Orientation of a SkinScrollBar. Horizontal is the default (0).
	/// </summary>
	public enum ScrollBarOrientation
	{
		Horizontal,
		Vertical
	}
}
