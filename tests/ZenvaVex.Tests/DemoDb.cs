/*
 * Builds a throwaway SQLite database for each test from a shipped .sql script, runs statements
 * against it, and connects a business tier to it. Parallel test runs are turned off for the whole
 * assembly. This keeps tests that touch shared state, such as the registry key, from overlapping.
 */
using System;
using System.IO;
using Mono.Data.Sqlite;
using Sherpa.SherpaBSTier;
using Welbeto.DatabaseTypes;
using Welbeto.TPDBConnection;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ZenvaVex.Tests
{
	/// <summary>A fresh demo database made from a shipped script, and a tier connected to it.</summary>
	public static class DemoDb
	{
		/// <summary>
		/// Each constant names both the script file and the provider mode. Access maps to OleDb,
		/// and any other value maps to the demo Oracle test provider.
		/// </summary>
		public const string Access = "LabSpeedDemo", Sql = "LabSpeedStdDemo";

		public static string Make(string script)
		{
			// The GUID suffix gives each call its own file in the temp folder, so no two tests
			// share data.
			string file = Path.Combine(Path.GetTempPath(), script + Guid.NewGuid().ToString("N") + ".db");
			Run(file, File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, script + ".sql")));
			return file;
		}

		public static void Run(string file, string sql, params object[] values)
		{
			using (SqliteConnection connection = new SqliteConnection("Data Source=" + file))
			{
				connection.Open();
				SqliteCommand command = connection.CreateCommand();
				command.CommandText = sql;
				foreach (object value in values)
					command.Parameters.Add(new SqliteParameter(null, value));
				command.ExecuteNonQuery();
			}
		}

		public static DBConnection Connection(string script, string file)
		{
			return new DBConnection(script == Access ? ProviderType.OleDb : ProviderType.DemoOracleTest, SourceHandler.SourceFromUser, "Data Source=" + file);
		}

		public static T Connect<T>(string script, out string file) where T : BSTier, new()
		{
			file = Make(script);
			T tier = new T();
			tier.Connect(Connection(script, file));
			return tier;
		}
	}
}
