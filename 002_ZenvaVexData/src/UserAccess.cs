/*
 * Reads all users from the Access database, name before ID and sorted by name; the same query
 * serves as both the browser and the session data.
 */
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
	/// Users, from the Access database.
	/// </summary>
	public class UserAccess : DemoAccess, IGetData
	{
		public UserAccess(OleDbConnection connection): base(connection, "Users", "UserID")
		{
		}

		//All users, the name first
		public override void GetBrowserData(DataSet dataSet, ISetupParams brParam)
		{
			LoadDataSet(dataSet, Command("SELECT UserName, UserID FROM Users ORDER BY UserName", new ArrayList()));
		}

		public override void GetSessionData(DataSet dataSet, ISetupParams brParam)
		{
			// The session gets exactly the browser list, because the setup params are not used to
			// narrow it.
			GetBrowserData(dataSet, brParam);
		}
	}
}
