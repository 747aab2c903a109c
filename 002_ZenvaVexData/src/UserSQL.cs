/*
 * Reads all users from SQL Server, name before Id and ordered by name, and gives that one list as
 * both the browser and the session data.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using Sherpa.BSTierInterface;
using Sherpa.DataTierInterface;

namespace ZenvaVex.Data
{
	/// <summary>
	/// Users, from SQL Server.
	/// </summary>
	public class UserSQL : DemoSQL, IGetData
	{
		public UserSQL(SqlConnection connection): base(connection, "Users", "Id")
		{
		}

		//All users, the name first
		public override void GetBrowserData(DataSet dataSet, ISetupParams brParam)
		{
			LoadDataSet(dataSet, Command("SELECT Name, Id FROM Users ORDER BY Name", new ArrayList()));
		}

		public override void GetSessionData(DataSet dataSet, ISetupParams brParam)
		{
			// Session data repeats the browser query, so the setup params never narrow it.
			GetBrowserData(dataSet, brParam);
		}
	}
}
