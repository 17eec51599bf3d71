// Stand-in for the Jet OLE DB provider, which Mono's System.Data.OleDb does not implement: the
// program's SQL runs as it is on SQLite (Mono.Data.Sqlite), and the .mdb file that a connection
// string names is opened as an SQLite database. Only the members the program calls.
using System;
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
	public class OleDbConnection : IDisposable
	{
		internal SqliteConnection connection;

		/// <summary>
		/// "Provider=...; Data Source=file.mdb". Like Jet, opening a missing file fails.
		/// </summary>
		public OleDbConnection(string connectionString)
		{
			SqliteConnectionStringBuilder builder = new SqliteConnectionStringBuilder();
			foreach (string part in connectionString.Split(';'))
			{
				int eq = part.IndexOf('=');
				if (eq > 0 && String.Compare(part.Substring(0, eq).Trim(), "Data Source", true) == 0)
					builder.DataSource = part.Substring(eq + 1).Trim().Replace('\\', Path.DirectorySeparatorChar);
			}
			builder.FailIfMissing = true;
			connection = new SqliteConnection(builder.ToString());
		}

		public void Open()
		{
			connection.Open();
		}

		public void Close()
		{
			connection.Close();
		}

		public void Dispose()
		{
			connection.Dispose();
		}
	}

	public class OleDbCommand : IDisposable
	{
		internal SqliteCommand command;

		public OleDbCommand(string cmdText, OleDbConnection connection)
		{
			command = new SqliteCommand(cmdText, connection.connection);
		}

		/// <summary>
		/// "?" placeholders take the parameters by position, as in Jet; the names are not matched.
		/// </summary>
		public SqliteParameterCollection Parameters
		{
			get { return command.Parameters; }
		}

		public object ExecuteScalar()
		{
			return command.ExecuteScalar();
		}

		public int ExecuteNonQuery()
		{
			return command.ExecuteNonQuery();
		}

		public void Dispose()
		{
			command.Dispose();
		}
	}

	public class OleDbDataAdapter : IDisposable
	{
		private OleDbCommand selectCommand;

		public OleDbDataAdapter(OleDbCommand selectCommand)
		{
			this.selectCommand = selectCommand;
		}

		public int Fill(DataTable dataTable)
		{
			using (SqliteDataAdapter adapter = new SqliteDataAdapter(selectCommand.command))
			{
				return adapter.Fill(dataTable);
			}
		}

		public void Dispose()
		{
		}
	}
}
