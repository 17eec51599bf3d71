namespace Bradanor.SA.MarshalDialogs
{
	/// <summary>
	/// Full type names of the controls placed on the top, right, bottom and left of a file dialog
	/// (empty for none).
	/// </summary>
	public class DialogLayout
	{
		private string m_right;

		// Only a right-hand control is placed so far; the program names no other.
		public DialogLayout(string top, string right, string bottom, string left)
		{
			m_right = right;
		}

		public string Right
		{
			get { return m_right; }
		}
	}
}
