/*
 * Redraws layer bitmaps of a work area through a color matrix built by DrawHelper.Saturate at zero
 * saturation. Apply chooses the layers, records undo, swaps in each transformed bitmap and then
 * invalidates the work area.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Bradanor.SA.Core;

namespace Bradanor.SA.Effects
{
	public class GrayScaler : IEffectApplictator
	{
		private WorkArea m_workArea;

		public GrayScaler(WorkArea workArea)
		{
			m_workArea = workArea;
		}

		public bool Apply()
		{
			if (m_workArea != null)
			{
				// When the work area has neither an active layer nor captured layers, this is
				// false and every layer is processed.
				bool focusedLayersFound = m_workArea.HasActiveLayer || m_workArea.HasCapturedLayers;

				foreach (Layer l in m_workArea.Layers)
				{
					if (l.Focused || l.Selected || !focusedLayersFound)
					{
						l.AddUndo();

						// If OriginalImage is not a Bitmap, the cast yields null, Transform
						// returns null and the layer keeps its image.
						Bitmap bitmap = l.OriginalImage as Bitmap;

						bitmap = Transform(bitmap);

						if (bitmap != null)
						{
							l.OriginalImage = bitmap;
							l.BaseImage = bitmap;
						}
					}
				}

				// This runs even when no layer was changed.
				m_workArea.Invalidate();

				return true;
			}
			else
			{
				return false;
			}
		}

		public Bitmap Transform(Bitmap b)
		{
			if (b == null)
				return null;
			//create new bitmap
			Bitmap toReturn = new Bitmap(b.Width, b.Height);

			Graphics g = Graphics.FromImage(toReturn);
			g.InterpolationMode = InterpolationMode.HighQualityBicubic;

			//the grayscale ColorMatrix
			ColorMatrix clrMatrix = new ColorMatrix();

			//create some image attributes
			ImageAttributes attributes = new ImageAttributes();

			clrMatrix = DrawHelper.Saturate(clrMatrix, 0.0f);

			//set the color matrix attribute
			attributes.SetColorMatrix(clrMatrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);

			//draw the original image, and apply the transformation
			g.DrawImage(b, new Rectangle(0, 0, b.Width, b.Height),
				0, 0,
				b.Width, b.Height,
				GraphicsUnit.Pixel, attributes);

			g.Dispose();

			return toReturn;
		}
	}
}
