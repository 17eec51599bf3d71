using System;
using System.Drawing;

namespace Bradanor.SA.Gui
{
	public partial class HueSatSelector
	{
		/// <summary>
		/// Moves the marker to the current hue (x) and saturation (y, full saturation at the top),
		/// repaints and raises PickerChanged.
		/// </summary>
		protected virtual void OnPickerChanged(EventArgs e)
		{
			m_selPoint = new Point(m_nHue * Width / 255, (255 - m_nSat) * Height / 255);
			Invalidate();
			if (PickerChanged != null)
				PickerChanged(this, e);
		}
	}
}
