using System;
using System.Drawing;
using System.Drawing.Printing;

namespace Bradanor.SA.Print
{
	public partial class WizPrintTemplate
	{
		/// <summary>
		/// Draws the copies of the current image that are still due, each centred in a template
		/// cell, row by row from rect on. Returns false when the page is full first; m_nCurCopy
		/// then says how many copies are out, and the next page goes on from there.
		/// </summary>
		private bool DrawIfPossible(PrintPageEventArgs e, Image image, ref Rectangle rect, Size size)
		{
			Rectangle bounds = e.MarginBounds;
			while(m_nCurCopy < numOfCopies.Value)
			{
				// A cell larger than the page still gets a page of its own, clipped; otherwise
				// the pages would never end.
				bool firstCell = rect.X == bounds.Left && rect.Y == bounds.Top;
				if(!firstCell && (rect.Right > bounds.Right || rect.Bottom > bounds.Bottom))
					return false;
				e.Graphics.DrawImage(image, rect.X + ((size.Width - image.Width) >> 1),
					rect.Y + ((size.Height - image.Height) >> 1), image.Width, image.Height);
				m_nCurCopy++;
				rect.X += size.Width;
				if(rect.Right > bounds.Right)
				{
					rect.X = bounds.Left;
					rect.Y += size.Height;
				}
			}
			return true;
		}
	}
}
