using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Bradanor.SA.Gui
{
	/// <summary>
	/// A radio button of the skinned dialogs.
	/// </summary>
	public class SkinRadioButton : RadioButton, ISupportInitialize
	{
		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}
	}
}
