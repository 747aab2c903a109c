// Stand-in for System.Data.OleDb (Mono's throws in every constructor): plain holders of a
// command's text and parameters. The host's MSAccessOLE base runs them; nothing here talks to Jet.
using System.Collections.Generic;

namespace System.Data.OleDb
{
	public enum OleDbType { Date = 7 }

	public class OleDbConnection
	{
		public OleDbConnection(string connectionString) { ConnectionString = connectionString; }
		public string ConnectionString { get; set; }
	}

	public class OleDbParameter
	{
		public OleDbParameter(string name, object value) { ParameterName = name; Value = value; }
		public string ParameterName { get; set; }
		public object Value { get; set; }
	}

	public class OleDbParameterCollection : List<OleDbParameter>
	{
		public OleDbParameter AddWithValue(string name, object value)
		{
			OleDbParameter parameter = new OleDbParameter(name, value);
			Add(parameter);
			return parameter;
		}

		public OleDbParameter Add(string name, OleDbType type, int size)
		{
			return AddWithValue(name, null);
		}
	}

	public class OleDbCommand
	{
		public OleDbCommand(string commandText, OleDbConnection connection)
		{
			CommandText = commandText;
			Connection = connection;
			Parameters = new OleDbParameterCollection();
		}
		public string CommandText { get; set; }
		public OleDbConnection Connection { get; set; }
		public OleDbParameterCollection Parameters { get; private set; }
	}
}
