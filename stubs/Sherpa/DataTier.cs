// Stand-in for the host's data tier. No Access or SQL Server engine is here: MSAccessOLE and
// MSSQLServer run each command on the SQLite file named by "Data Source=" in the connection string.
extern alias jet;
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Text;
using System.Text.RegularExpressions;
using jet::System.Data.OleDb;
using Mono.Data.Sqlite;
using Sherpa.DataTierInterface;
using Welbeto.Security;
using Welbeto.TPDBConnection;

namespace Welbeto.TPDataTier
{
	public class DataTierException : Exception
	{
		public DataTierException(string message) : base(message) { }
		public DataTierException(string message, Exception inner) : base(message, inner) { }
	}

	public interface IGenPurpose
	{
		void TestConnection();
	}

	public interface IWelbeto
	{
		IGenPurpose GetGenPurpose();
	}

	/// <summary>Saves a 21 CFR signature and returns its new id.</summary>
	public interface ICFR21
	{
		int SaveSignature(int sampleID, int userID, CFR21 cfr21);
	}

	public abstract class Provider : IWelbeto
	{
		protected DBConnection mDBConnection;

		protected Provider(DBConnection dbCon)
		{
			mDBConnection = dbCon;
		}

		public IGenPurpose GetGenPurpose()
		{
			return new GenPurpose(mDBConnection.ConnectionString);
		}

		/// <summary>The Users getter: name in the first column, id in the second.</summary>
		public abstract IGetData GetDataUser();

		public abstract ICFR21 Get21CFR();

		private class GenPurpose : IGenPurpose
		{
			private string mConnectionString;
			public GenPurpose(string connectionString) { mConnectionString = connectionString; }
			public void TestConnection() { SqliteEngine.Open(mConnectionString).Dispose(); }
		}
	}

	/// <summary>Access data tier: Jet binds markers by position, knows TOP and digit-led names.</summary>
	public abstract class MSAccessOLE
	{
		protected MSAccessOLE(OleDbConnection connection) { Connection = connection; }

		protected OleDbConnection Connection { get; private set; }
		public string TableName { get; set; }
		public string PrimaryKey { get; set; }

		protected int LoadDataSet(DataSet dataSet, OleDbCommand cmd)
		{
			return LoadDataTable(SqliteEngine.TableOf(dataSet, TableName), cmd);
		}

		protected int LoadDataTable(DataTable table, OleDbCommand cmd)
		{
			using (SqliteCommand command = Prepare(cmd))
				return SqliteEngine.Fill(command, table, PrimaryKey);
		}

		protected int ExecuteNonQuery(OleDbCommand cmd)
		{
			using (SqliteCommand command = Prepare(cmd))
				return SqliteEngine.Execute(command);
		}

		private static SqliteCommand Prepare(OleDbCommand cmd)
		{
			SqliteCommand command = SqliteEngine.Open(cmd.Connection.ConnectionString).CreateCommand();
			command.CommandText = JetToSqlite(cmd.CommandText);
			foreach (OleDbParameter parameter in cmd.Parameters)
				command.Parameters.Add(new SqliteParameter(null, parameter.Value));
			return command;
		}

		/// <summary>Every ? and @name marker becomes ?, TOP n becomes LIMIT n, 21CFR_x becomes [21CFR_x].</summary>
		internal static string JetToSqlite(string sql)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < sql.Length; i++)
			{
				char c = sql[i];
				int end = i;
				if (c == '\'' || c == '[')
					end = sql.IndexOf(c == '[' ? ']' : '\'', i + 1);
				else if (c == '@')
					while (end + 1 < sql.Length && (char.IsLetterOrDigit(sql[end + 1]) || sql[end + 1] == '_')) end++;
				else if (char.IsDigit(c) && (i == 0 || !(char.IsLetterOrDigit(sql[i - 1]) || sql[i - 1] == '_' || sql[i - 1] == '.')))
				{
					while (end + 1 < sql.Length && (char.IsLetterOrDigit(sql[end + 1]) || sql[end + 1] == '_')) end++;
					string word = sql.Substring(i, end - i + 1);
					sb.Append(Regex.IsMatch(word, "^[0-9]+$") ? word : "[" + word + "]");
					i = end;
					continue;
				}
				if (end < 0) end = sql.Length - 1;
				sb.Append(c == '@' ? "?" : sql.Substring(i, end - i + 1));
				i = end;
			}
			Match top = Regex.Match(sb.ToString(), @"^\s*SELECT\s+TOP\s+(\d+)\s+", RegexOptions.IgnoreCase);
			if (top.Success)
				return "SELECT " + sb.ToString().Substring(top.Length) + " LIMIT " + top.Groups[1].Value;
			return sb.ToString();
		}
	}

	/// <summary>SQL Server data tier: commands run as written, parameters bound by name.</summary>
	public abstract class MSSQLServer
	{
		protected MSSQLServer(SqlConnection connection) { Connection = connection; }

		protected SqlConnection Connection { get; private set; }
		public string TableName { get; set; }
		public string PrimaryKey { get; set; }

		protected int LoadDataSet(DataSet dataSet, SqlCommand cmd)
		{
			return LoadDataTable(SqliteEngine.TableOf(dataSet, TableName), cmd);
		}

		protected int LoadDataTable(DataTable table, SqlCommand cmd)
		{
			using (SqliteCommand command = SqliteEngine.Open(cmd.Connection.ConnectionString).CreateCommand())
			{
				command.CommandText = cmd.CommandText;
				foreach (SqlParameter parameter in cmd.Parameters)
					command.Parameters.Add(new SqliteParameter(parameter.ParameterName, parameter.Value));
				return SqliteEngine.Fill(command, table, PrimaryKey);
			}
		}
	}

	internal static class SqliteEngine
	{
		internal static SqliteConnection Open(string connectionString)
		{
			DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
			object file = null;
			try
			{
				builder.ConnectionString = connectionString;
				builder.TryGetValue("Data Source", out file);
				SqliteConnection connection = new SqliteConnection("Data Source=" + file + ";FailIfMissing=True");
				connection.Open();
				return connection;
			}
			catch (Exception e)
			{
				throw new DataTierException("Failed connecting to database " + file, e);
			}
		}

		internal static DataTable TableOf(DataSet dataSet, string tableName)
		{
			return dataSet.Tables.Contains(tableName) ? dataSet.Tables[tableName] : dataSet.Tables.Add(tableName);
		}

		/// <summary>Fills the table, keyed on primaryKey where that column is loaded; returns the row count.</summary>
		internal static int Fill(SqliteCommand command, DataTable table, string primaryKey)
		{
			try
			{
				using (SqliteDataAdapter adapter = new SqliteDataAdapter(command))
				{
					int count = adapter.Fill(table);
					if (primaryKey != null && table.PrimaryKey.Length == 0 && table.Columns.Contains(primaryKey))
						table.PrimaryKey = new DataColumn[] { table.Columns[primaryKey] };
					return count;
				}
			}
			catch (Exception e) when (!(e is DataTierException))
			{
				throw new DataTierException("Failed running " + command.CommandText, e);
			}
			finally
			{
				command.Connection.Dispose();
			}
		}

		internal static int Execute(SqliteCommand command)
		{
			try
			{
				return command.ExecuteNonQuery();
			}
			catch (Exception e)
			{
				throw new DataTierException("Failed running " + command.CommandText, e);
			}
			finally
			{
				command.Connection.Dispose();
			}
		}
	}
}
