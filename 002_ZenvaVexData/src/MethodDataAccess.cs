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
	/// Methods of the samples, from the Access database.
	/// </summary>
	public class MethodDataAccess : DemoAccess, IGetData
	{
		public MethodDataAccess(OleDbConnection connection): base(connection, "Method", "Id")
		{
		}

		//Methods of the samples stored in the date range
		public override void GetBrowserData(DataSet dataSet, ISetupParams brParam)
		{
			BrowserParam param = (BrowserParam) brParam;
			ArrayList values = new ArrayList();
			values.Add(param.StartDate);
			values.Add(param.EndDate);
			LoadDataSet(dataSet, Command(DemoQuery.Methods + "(SELECT MethodId FROM Samples"
				+ " WHERE Samples.StorageDate >= @P0 AND Samples.StorageDate <= @P1)", values));
		}

		//Methods of the samples already in the DataSet
		public override void GetSessionData(DataSet dataSet, ISetupParams brParam)
		{
			ArrayList values = new ArrayList();
			LoadDataSet(dataSet, Command(DemoQuery.Methods + "(SELECT MethodId FROM Samples WHERE Id IN"
				+ DemoQuery.SampleIdList(dataSet, values) + ")", values));
		}
	}
}
