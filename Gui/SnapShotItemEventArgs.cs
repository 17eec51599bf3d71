using System;

namespace Bradanor.SA.Gui
{
	/// <summary>
	/// Names the snapshot item an event is about.
	/// </summary>
	public class SnapShotItemEventArgs : EventArgs
	{
		public readonly SnapShotItem Item;
		public SnapShotItemEventArgs(SnapShotItem item)
		{
			Item = item;
		}
	}
}
