using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using Sherpa.BSTierInterface;
using Sherpa.DataTierInterface;

namespace ZenvaVex.Data
{
	/// <summary>
	/// Journal entries, from SQL Server.
	/// </summary>
	public class JournalSQL : DemoSQL, IGetData
	{
		public JournalSQL(SqlConnection connection): base(connection, "Journal", "Id")
		{
		}

		//Journal entries by date range, severity and user
		public override void GetBrowserData(DataSet dataSet, ISetupParams brParam)
		{
			ArrayList values = new ArrayList();
			LoadDataSet(dataSet, Command(DemoQuery.Journal(brParam, "Name", "Id", values), values));
		}

		public override void GetSessionData(DataSet dataSet, ISetupParams brParam)
		{
			GetBrowserData(dataSet, brParam);
		}
	}
}
