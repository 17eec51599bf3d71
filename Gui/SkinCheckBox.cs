using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Bradanor.SA.Gui
{
	/// <summary>
	/// A check box of the skinned dialogs.
	/// </summary>
	public class SkinCheckBox : CheckBox, ISupportInitialize
	{
		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}
	}
}
