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
	/// Element lines of the samples, from the Access database.
	/// </summary>
	public class ElementsAccess : DemoAccess, IGetData
	{
		public ElementsAccess(OleDbConnection connection): base(connection, "ElementLines", "Id")
		{
		}

		//Loads the lines of the samples already in the DataSet
		public override void GetSessionData(DataSet dataSet, ISetupParams brParam)
		{
			LoadOfSamples(dataSet, DemoQuery.Elements);
		}
	}
}
