/*
 * Holds a 3x3 grid of integer weights around a center Pixel, plus Factor and Offset; by default
 * only Pixel and Factor are 1.
 */
using System.Drawing.Design;
using System.Windows.Forms;
using System.ComponentModel.Design;

using Bradanor.SA.IO;
using Bradanor.SA.Gui;

namespace Bradanor.SA.Tools
{
	public class ConvMatrix
	{
		/// <summary>
		/// Overwrites all nine grid weights, Pixel included, but leaves Factor and Offset
		/// unchanged.
		/// </summary>
		public void SetAll(int nVal)
		{
			TopLeft = TopMid = TopRight = MidLeft = Pixel = MidRight = BottomLeft = BottomMid = BottomRight = nVal;
		}

		public int TopLeft   = 0;
		public int TopMid    = 0;
		public int TopRight  = 0;
		public int MidLeft   = 0;
		public int Pixel     = 1;
		public int MidRight  = 0;
		public int BottomLeft= 0;
		public int BottomMid = 0;
		public int BottomRight = 0;
		public int Factor    = 1;
		public int Offset    = 0;
	}
}
