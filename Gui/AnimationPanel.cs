using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Threading;
using System.Windows.Forms;

namespace Bradanor.SA.Gui
{
	/// <summary>
	/// Holds pages as child controls and shows one at a time; a page's index is its child index.
	/// ShowAndAnimate cross-fades from the shown page to the new one.
	/// </summary>
	public class AnimationPanel : Panel
	{
		private static int m_nNumOfFrames = 23;
		private int m_nPrevShowedPanel = -1;
		private bool m_bAnimate = false;

		/// <summary>Number of frames of a cross-fade, shared by every AnimationPanel.</summary>
		public static int NumOfFrames
		{
			get { return m_nNumOfFrames; }
			set { m_nNumOfFrames = value; }
		}

		/// <summary>Index of the page shown before the last switch, -1 if none.</summary>
		public int PrevShowedPanel
		{
			get { return m_nPrevShowedPanel; }
		}

		/// <summary>True while a cross-fade runs; pages skip their on-show work then.</summary>
		public bool IsAnimate
		{
			get { return m_bAnimate; }
		}

		private int ShowedPanel
		{
			get
			{
				for (int i = 0; i < Controls.Count; i++)
					if (Controls[i].Visible)
						return i;
				return -1;
			}
		}

		public void Show(int index)
		{
			Show(index, true);
		}

		/// <summary>
		/// Shows page index at once. rememberPrevious false leaves PrevShowedPanel as it is.
		/// </summary>
		public void Show(int index, bool rememberPrevious)
		{
			if (index < 0 || index >= Controls.Count)
				return;
			int current = ShowedPanel;
			if (rememberPrevious && current != index)
				m_nPrevShowedPanel = current;
			SuspendLayout();
			for (int i = 0; i < Controls.Count; i++)
				if (i != index)
					Controls[i].Visible = false;
			ResumeLayout();
			Controls[index].Visible = true;
		}

		public void ShowAndAnimate(int index)
		{
			int current = ShowedPanel;
			if (index < 0 || index >= Controls.Count || current == index || current < 0 ||
				NumOfFrames < 2 || Width <= 0 || Height <= 0)
			{
				Show(index);
				return;
			}
			m_nPrevShowedPanel = current;
			Control oldPage = Controls[current];
			Control newPage = Controls[index];
			m_bAnimate = true;
			Bitmap oldImage = new Bitmap(Width, Height);
			Bitmap newImage = new Bitmap(Width, Height);
			try
			{
				oldPage.DrawToBitmap(oldImage, oldPage.Bounds);
				// The new page is laid out and drawn while IsAnimate is set, so it does not run its
				// on-show work yet.
				newPage.Visible = true;
				newPage.DrawToBitmap(newImage, newPage.Bounds);
				newPage.Visible = false;
				oldPage.Visible = false;
				using (Graphics g = CreateGraphics())
				using (Bitmap frame = new Bitmap(Width, Height))
				using (Graphics fg = Graphics.FromImage(frame))
				using (ImageAttributes attr = new ImageAttributes())
				{
					ColorMatrix matrix = new ColorMatrix();
					Rectangle rect = new Rectangle(0, 0, Width, Height);
					for (int f = 1; f <= NumOfFrames; f++)
					{
						matrix.Matrix33 = (float)f / NumOfFrames;
						attr.SetColorMatrix(matrix);
						fg.DrawImageUnscaled(oldImage, 0, 0);
						fg.DrawImage(newImage, rect, 0, 0, Width, Height, GraphicsUnit.Pixel, attr);
						g.DrawImageUnscaled(frame, 0, 0);
						Thread.Sleep(10);
					}
				}
			}
			finally
			{
				oldImage.Dispose();
				newImage.Dispose();
				m_bAnimate = false;
			}
			Show(index, false);
		}
	}
}
