using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using Sherpa.BSTierInterface;
using Sherpa.DataTierInterface;

namespace ZenvaVex.Data
{
	/// <summary>
	/// Sample folders, from SQL Server.
	/// </summary>
	public class LibrarySQL : DemoSQL, IGetData
	{
		public LibrarySQL(SqlConnection connection): base(connection, "Library", "Id")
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
