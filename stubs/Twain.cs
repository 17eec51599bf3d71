// Stand-in for the TWAIN scanner/camera interface (Bradanor.SA.TWAIN). A TWAIN device can't be had
// on this machine, so this reports no source: CanAcquire is false, no window message is a TWAIN
// message, and no picture is ever transferred.
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace Bradanor.SA.TWAIN
{
	public enum TwainCommand
	{
		Not = -1,
		Null = 0,
		TransferReady = 1,
		CloseRequest = 2,
		CloseOk = 3,
		DeviceEvent = 4
	}

	public class Twain
	{
		public void Init(IntPtr hwndp)
		{
		}

		/// <summary>
		/// True when a data source is there to acquire from; never, without a device.
		/// </summary>
		public bool CanAcquire
		{
			get { return false; }
		}

		public void Finish()
		{
		}

		public void CloseSrc()
		{
		}

		public TwainCommand PassMessage(ref Message m)
		{
			return TwainCommand.Not;
		}

		/// <summary>
		/// The DIB handles of the transferred pictures (boxed IntPtr); none without a device.
		/// </summary>
		public ArrayList TransferPictures()
		{
			return new ArrayList();
		}

		public Image TwainImageToGdiImage(IntPtr dibPtr)
		{
			return null;
		}
	}
}
