/*
 * Wraps MessageBox.Show so each dialog is captioned with Application.ProductName; the public
 * methods only choose the buttons and icon, and those returning DialogResult pass back the button
 * the user pressed.
 */
using System.Windows.Forms;

namespace Bradanor.SA.Core
{
	/// <summary>
	/// Shows the program's message boxes. The "1" variants make the first button the default.
	/// </summary>
	public class MessageShower
	{
		/// <summary>
		/// Button1 is the default for every variant here, not only the "1" ones, so Enter answers
		/// OK or Yes.
		/// </summary>
		private static DialogResult Show(string text, MessageBoxButtons buttons, MessageBoxIcon icon)
		{
			return MessageBox.Show(text, Application.ProductName, buttons, icon, MessageBoxDefaultButton.Button1);
		}

		public static void ShowError(string text)
		{
			Show(text, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		public static void ShowWarningOK(string text)
		{
			Show(text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}

		public static void ShowInformOK(string text)
		{
			Show(text, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		public static DialogResult ShowConfirmYesNo1(string text)
		{
			return Show(text, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
		}

		public static DialogResult ShowInformYesNo1(string text)
		{
			return Show(text, MessageBoxButtons.YesNo, MessageBoxIcon.Information);
		}

		public static DialogResult ShowWarningYesNo1(string text)
		{
			return Show(text, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
		}

		/// <summary>
		/// Returns Yes, No or Cancel, with Yes as the default.
		/// </summary>
		public static DialogResult ShowWarningYesNoCancel(string text)
		{
			return Show(text, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
		}
	}
}
