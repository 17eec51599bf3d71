using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Bradanor.SA.Gui
{
	/// <summary>
	/// A text box of the skinned dialogs. With OnlyDigits, typed characters other than digits
	/// are refused.
	/// </summary>
	public class SkinEdit : TextBox, ISupportInitialize
	{
		private bool m_bOnlyDigits;

		public bool OnlyDigits
		{
			get { return m_bOnlyDigits; }
			set { m_bOnlyDigits = value; }
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			if (m_bOnlyDigits && !Char.IsDigit(e.KeyChar) && !Char.IsControl(e.KeyChar))
				e.Handled = true;
			base.OnKeyPress(e);
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}
	}
}
