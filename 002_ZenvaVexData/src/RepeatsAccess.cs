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
	/// Result repeats of the samples, from the Access database.
	/// </summary>
	public class RepeatsAccess : DemoAccess, IGetData
	{
		public RepeatsAccess(OleDbConnection connection): base(connection, "ResultRepeats", "Id")
		{
		}

		//Loads the repeats of the samples already in the DataSet
		public override void GetSessionData(DataSet dataSet, ISetupParams brParam)
		{
			LoadOfSamples(dataSet, DemoQuery.Repeats);
		}
	}
}
