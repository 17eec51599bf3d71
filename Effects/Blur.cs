/*
 * Blurs layer images by running the Gaussian blur filter Intensity times at strength Weight. Apply
 * picks the focused or selected layers, or all layers when none is active or captured, and records
 * undo for each. It stores a non-null Transform result as the layer's original image, with a clone
 * as its base image.
 */
using System.Drawing;
using System.Windows.Forms;
using Bradanor.SA.Core;
using Bradanor.SA.Tools;

namespace Bradanor.SA.Effects
{
	public class Blur : IConvEffectApplictator
	{
		private WorkArea m_workArea;
		private int m_weight;
		private int m_intensity;

		public Blur(WorkArea workArea)
		{
			m_workArea = workArea;
			// Intensity starts at the smallest value its setter allows, so Transform runs one pass
			// until it is assigned.
			this.Intensity = 1;
			this.Weight = 4;
		}

		#region IConvEffectApplictator Members

		public int Weight
		{
			get
			{
				return m_weight;
			}
			set
			{
				m_weight = value;
			}
		}

		public int Intensity
		{
			get
			{
				return m_intensity;
			}
			set
			{
				// Zero or negative input becomes 1, so -2 still gives one pass.
				m_intensity = ((value <= 0) ? 1 : value );
			}
		}
 
		#endregion

		#region IEffectApplictator Members

		public bool Apply()
		{
			if (m_workArea != null)
			{
				bool haveSelected = (m_workArea.HasActiveLayer || m_workArea.HasCapturedLayers);

				foreach (Layer layer in m_workArea.Layers)
				{
					if ((layer.Focused || layer.Selected) || !haveSelected)
					{
						layer.AddUndo();
						Bitmap bmp = layer.OriginalImage as Bitmap;
						bmp = this.Transform(bmp);
						if (bmp != null)
						{
							layer.OriginalImage = bmp;
							layer.BaseImage = bmp.Clone() as Image;
						}
					}
				}
				m_workArea.Invalidate();
				return true;
			}
			return false;
		}

		public Bitmap Transform(Bitmap bmp)
		{
			if (bmp == null)
				return null;

			bool res = true;
			// With &= every pass runs, but one false result makes Transform return null.
			for (int i = 0; i < Intensity; i++)
				res &= BitmapFilter.GaussianBlur((Bitmap)bmp, Weight);

			if (res)
				return bmp;
			return null;
		}

		#endregion
	}
}
