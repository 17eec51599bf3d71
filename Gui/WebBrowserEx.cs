using System;
using System.Windows.Forms;

namespace Bradanor.SA.Gui
{
	/// <summary>
	/// The browser view of the main window (shows the start-up page named in the preferences).
	/// </summary>
	public class WebBrowserEx : WebBrowser
	{
	}
}
