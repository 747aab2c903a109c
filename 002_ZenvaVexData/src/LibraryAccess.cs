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
	/// Sample folders, from the Access database.
	/// </summary>
	public class LibraryAccess : DemoAccess, IGetData
	{
		public LibraryAccess(OleDbConnection connection): base(connection, "Library", "Id")
		{
		}

		//Folders of the samples stored in the date range
		public override void GetBrowserData(DataSet dataSet, ISetupParams brParam)
		{
			ArrayList values = new ArrayList();
			LoadDataSet(dataSet, Command(DemoQuery.UsedBySamples("Library", "LibraryId", brParam, values), values));
		}
	}
}
