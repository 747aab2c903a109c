using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using Sherpa.BSTierInterface;
using Sherpa.DataTierInterface;

namespace ZenvaVex.Data
{
	/// <summary>
	/// Result repeats of the samples, from SQL Server.
	/// </summary>
	public class RepeatsSQL : DemoSQL, IGetData
	{
		public RepeatsSQL(SqlConnection connection): base(connection, "ResultRepeats", "Id")
		{
		}

		//Loads the repeats of the samples already in the DataSet
		public override void GetSessionData(DataSet dataSet, ISetupParams brParam)
		{
			LoadOfSamples(dataSet, DemoQuery.Repeats);
		}
	}
}
