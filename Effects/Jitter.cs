/*
 * Randomly jitters layer pixels through the jitter filter, with Degree as its amount. Apply picks
 * the focused or selected layers, or all of them when none is active or captured, and records undo
 * for each. It stores a non-null Transform result as the original image plus a cloned base image.
 */
using System.Drawing;
using System.Drawing.Imaging;
using Bradanor.SA.Core;
using Bradanor.SA.Tools;

namespace Bradanor.SA.Effects
{
	public class Jitter : IEffectApplictator
	{
		private WorkArea m_workArea;
		private short m_degree;

		public Jitter(WorkArea workArea)
		{
			m_workArea = workArea;
			this.Degree = 5;
		}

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

			// A false result gives null, which Apply skips.
			if (Tools.BitmapFilter.RandomJitter(bmp, Degree))
				return bmp;
			return null;
		}

		public short Degree
		{
			get
			{
				return m_degree;
			}
			set
			{
				m_degree = value;
			}
		}
		#endregion
	}
}
