using System;
using Bradanor.SA.IO;

namespace Bradanor.SA.Gui
{
	/// <summary>
	/// Carries the work area restored from a clicked snapshot.
	/// </summary>
	public class SnapShotEventArgs : EventArgs
	{
		public WorkAreaInfo WorkAreaInfo;
		public SnapShotEventArgs(WorkAreaInfo workAreaInfo)
		{
			WorkAreaInfo = workAreaInfo;
		}
	}
}
