/*
 * Declares shared value types: a level for layer binding, a point with double coordinates, and the
 * Tool enum, whose trailing names are aliases sharing the values of earlier members.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Bradanor.SA.Core;
using Bradanor.SA.Effects;
using Bradanor.SA.Gui;
using Bradanor.SA.IO;

namespace Bradanor.SA.Tools
{
	public enum BindLevel
	{
		None,
		Eyes,
		Lips,
		Ears,
		Eye = Eyes,
		Face = Ears
	}

	public struct FloatPoint
	{
		public double X;
		public double Y;
	}

	public enum Tool
	{
		Zoom,
		LayerBind,
		Brush,
		Colorizer,
		Dyer,
		Cleaner,
		Diffuser,
		Color,
		Shiner,
		FreeFormer,
		Comb,
		Scissors,
		HairColor,
		WorkAreaBinder,
		Dropper,
		Rotator,
		None,
		// Names the panels and the main window use for the values above.
		Hand = None,
		Pointer = None,
		DyerStoper = None,
		Zoomer = Zoom,
		/// <summary>
		/// Null is 0, the same value as Zoom, not a separate empty value.
		/// </summary>
		Null = Zoom,
		Rotate = Rotator,
		Binder = LayerBind,
		BrandColorer = HairColor,
		Scatter = FreeFormer,
		Scissor = Scissors,
		LocationChanger = WorkAreaBinder
	}
}
