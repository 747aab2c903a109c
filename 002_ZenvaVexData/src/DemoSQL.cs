using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using Sherpa.BSTierInterface;
using Welbeto.TPDataTier;

namespace ZenvaVex.Data
{
	/// <summary>
	/// Base of the SQL Server demo getters: a getter loads nothing unless it overrides.
	/// </summary>
	public abstract class DemoSQL : MSSQLServer
	{
		protected DemoSQL(SqlConnection connection, string tableName, string primaryKey): base(connection)
		{
			this.TableName = tableName;
			this.PrimaryKey = primaryKey;
		}

		public virtual void GetBrowserData(DataSet dataSet, ISetupParams brParam)
		{
		}

		public virtual void GetSessionData(DataSet dataSet, ISetupParams brParam)
		{
		}

		/// <summary>
		/// The query with its values bound to @P0, @P1, ... in order.
		/// </summary>
		protected SqlCommand Command(string query, ArrayList values)
		{
			SqlCommand cmd = new SqlCommand(query, Connection);
			for (int i = 0; i < values.Count; i++)
			{
				cmd.Parameters.AddWithValue("@P" + i, values[i]);
			}
			return cmd;
		}

		/// <summary>
		/// Loads the rows of query + " (ids)" for the samples already in the DataSet.
		/// </summary>
		protected void LoadOfSamples(DataSet dataSet, string query)
		{
			ArrayList values = new ArrayList();
			LoadDataSet(dataSet, Command(query + DemoQuery.SampleIdList(dataSet, values), values));
		}
	}
}
