using System;
using System.Drawing;

namespace Bradanor.SA.Gui
{
	/// <summary>
	/// Carries the image of a hovered snapshot and the item's rectangle in screen coordinates.
	/// </summary>
	public class ShowBigImageEventArgs : EventArgs
	{
		public readonly Image BigImage;
		public readonly Rectangle BindedRectangle;
		public ShowBigImageEventArgs(Image bigImage, Rectangle screenRect)
		{
			BigImage = bigImage;
			BindedRectangle = screenRect;
		}
	}
}
