using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using Sherpa.BSTierInterface;
using Sherpa.DataTierInterface;

namespace ZenvaVex.Data
{
	/// <summary>
	/// Instruments, from SQL Server.
	/// </summary>
	public class InstrumentSQL : DemoSQL, IGetData
	{
		public InstrumentSQL(SqlConnection connection): base(connection, "Instruments", "Id")
		{
		}

		//Instruments of the samples stored in the date range
		public override void GetBrowserData(DataSet dataSet, ISetupParams brParam)
		{
			ArrayList values = new ArrayList();
			LoadDataSet(dataSet, Command(DemoQuery.UsedBySamples("Instruments", "InstrumentId", brParam, values), values));
		}
	}
}
