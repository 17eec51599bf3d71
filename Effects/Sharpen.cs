/*
 * Sharpens layer images by running the sharpen filter Intensity times with Weight. Apply chooses
 * layers and writes results the same way as the other effects: focused or selected layers, or all
 * when none is active or captured, each with an undo entry first.
 */
using System.Drawing;
using System.Windows.Forms;
using Bradanor.SA.Core;
using Bradanor.SA.Tools;

namespace Bradanor.SA.Effects
{
	public class Sharpen : IConvEffectApplictator
	{
		private int m_weight;
		private int m_intensity;

		private WorkArea m_workArea;

		public Sharpen(WorkArea workArea)
		{
			m_workArea = workArea;
			this.Weight = 13;
			this.Intensity = 1;
		}

		#region IConvEffectApplictator Members

		public int Intensity
		{
			get
			{
				return m_intensity;
			}
			set
			{
				// Values of zero or below are stored as 1, so at least one pass always runs.
				m_intensity = ((value <= 0) ? 1 : value );
			}
		}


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
			// Passes all run; a single false result turns the return value into null.
			for (int i = 0; i < Intensity; i++)
				res &= BitmapFilter.Sharpen((Bitmap)bmp, Weight);

			if (res)
				return bmp;
			return null;
		}

		#endregion
	}
}
