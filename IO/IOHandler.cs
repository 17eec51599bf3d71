namespace Bradanor.SA.IO
{
	/// <summary>
	/// Tracks completion of an asynchronous operation.
	/// </summary>
	public class IOHandler
	{
		/// <summary>
		/// Marks completion whatever status e carries, so a failed operation also counts as
		/// complete.
		/// </summary>
		public void Done( object sender, System.Management.CompletedEventArgs e )
		{
			m_isComplete = true;
		}
		private bool m_isComplete = false;
		public bool IsComplete
		{ 
			get { return m_isComplete; }
		}
	}

}
