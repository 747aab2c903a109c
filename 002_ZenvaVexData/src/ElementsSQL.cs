using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using Sherpa.BSTierInterface;
using Sherpa.DataTierInterface;

namespace ZenvaVex.Data
{
	/// <summary>
	/// Element lines of the samples, from SQL Server.
	/// </summary>
	public class ElementsSQL : DemoSQL, IGetData
	{
		public ElementsSQL(SqlConnection connection): base(connection, "ElementLines", "Id")
		{
		}

		//Loads the lines of the samples already in the DataSet
		public override void GetSessionData(DataSet dataSet, ISetupParams brParam)
		{
			LoadOfSamples(dataSet, DemoQuery.Elements);
		}
	}
}
