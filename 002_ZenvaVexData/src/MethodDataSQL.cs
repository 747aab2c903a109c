using System;
using Sherpa.DataTierInterface;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using Sherpa.BSTierInterface;
using Welbeto.TPDataTier;

namespace ZenvaVex.Data
{
	public class MethodDataSQL : MSSQLServer, IGetData
	{
		public MethodDataSQL(SqlConnection connection): base(connection)
		{
			this.TableName = "Method";
			this.PrimaryKey = "SampleID";
		
		}
		//called when you click Begin Date and End Date Browse Method
		public void GetBrowserData(DataSet dataSet, ISetupParams brParam) 
		{
			StringBuilder cmdStr;
			SampleBrowserParam param = (SampleBrowserParam) brParam;

			cmdStr = new StringBuilder("SELECT ");
			// Name is aliased as [Method], so the result column is named Method.
			cmdStr.Append(" Name AS [Method], Version, DateCreated, ");
			cmdStr.Append(" DateModified, DateDeleted, Description, Creator, ModifiedBy, Locked, ");
			cmdStr.Append(" InstrumentId, Id ");
			cmdStr.Append(" FROM  Methods ");
			// IN already yields one row per method used by any sample stored in the range, with
			// both bounds inclusive.
			cmdStr.Append(" WHERE Id in (SELECT MethodId FROM Samples");
			cmdStr.Append(" WHERE Samples.StorageDate >= @StartDate and Samples.StorageDate <= @EndDate)");
			

			SqlCommand cmd = new SqlCommand(cmdStr.ToString(), Connection);

			// SqlClient binds parameters by name, so their order does not matter here.
			cmd.Parameters.Add("@StartDate", SqlDbType.DateTime, 8).Value = param.StartDate;
            cmd.Parameters.Add("@EndDate", SqlDbType.DateTime, 8).Value = param.EndDate;

			try
			{
				LoadDataSet(dataSet,cmd);
			}		
			catch(DataTierException dataEx)
			{
				throw new DataTierException("Failed Loading Method Data", dataEx);
			}
		}

		//called when you click GetSelected while in list mode
		public void GetSessionData(DataSet dataSet, ISetupParams brParam)
		{
			// Loading a session uses the same query and date range as browsing.
			GetBrowserData(dataSet, brParam);
		}

		//Should not be called since this is a read only browser
		public void DeleteBrowser(DataSet dataSet, ISetupParams brParam) 
		{
		}
		
		//Should not be called since this is a read only browser
		public void DeleteData(DataSet dataSet, ISetupParams brParam) 
		{
		}

		public bool ValidateData(int RecordId)
		{
			// Always false.
			bool retVal = false;

			//Does not matter since this is read only
			
			return retVal;
		}	


	}
}
