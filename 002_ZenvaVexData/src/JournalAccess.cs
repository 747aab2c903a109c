extern alias jet;
using System;
using System.Collections;
using System.Data;
using jet::System.Data.OleDb;
using Sherpa.BSTierInterface;
using Sherpa.DataTierInterface;

namespace ZenvaVex.Data
{
	/// <summary>
	/// Journal entries, from the Access database.
	/// </summary>
	public class JournalAccess : DemoAccess, IGetData
	{
		public JournalAccess(OleDbConnection connection): base(connection, "Journal", "Id")
		{
		}

		//Journal entries by date range, severity and user
		public override void GetBrowserData(DataSet dataSet, ISetupParams brParam)
		{
			ArrayList values = new ArrayList();
			LoadDataSet(dataSet, Command(DemoQuery.Journal(brParam, "UserName", "UserID", values), values));
		}

		public override void GetSessionData(DataSet dataSet, ISetupParams brParam)
		{
			GetBrowserData(dataSet, brParam);
		}
	}
}
