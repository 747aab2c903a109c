/*
 * Loads the names of instruments used by any sample stored within a date range into a caller's
 * DataSet. It uses the OLE DB loader it inherits. The constructor sets the table name and key that
 * the base class works with. GetBrowserData binds the start and end dates from the
 * SampleBrowserParam.
 */
extern alias jet;
using System;
using Welbeto.TPDataTier;
using Sherpa.DataTierInterface;
using Sherpa.BSTierInterface;
using System.Data;
using jet::System.Data.OleDb;


namespace ZenvaVex.Data
{
	public class InstrumentAccess : MSAccessOLE, IGetData
	{
		public InstrumentAccess(OleDbConnection connection): base(connection)
		{
			this.TableName = "Instruments";
			this.PrimaryKey = "Id";
		}

		//Called when Instruments box checked
		public void GetBrowserData(DataSet dataSet, ISetupParams brParam) 
		{
			int count = -1;
			String queryString = "";
			OleDbCommand sampleCmd;
			// The cast throws InvalidCastException if the caller passes any other ISetupParams
			// type.
			SampleBrowserParam param = (SampleBrowserParam) brParam;
			queryString = "SELECT Name FROM Instruments "
				+ " WHERE Id in (SELECT DISTINCT InstrumentId FROM Samples "
				+ " WHERE Samples.StorageDate >= @StartDate and Samples.StorageDate <= @EndDate)";

			sampleCmd = new OleDbCommand(queryString, Connection);
			// OLE DB binds parameters by position, not by name, so these two Add calls must stay
			// in the same order as the placeholders in the query.
			sampleCmd.Parameters.Add("@StartDate", OleDbType.Date, 8).Value = param.StartDate;
			sampleCmd.Parameters.Add("@EndDate", OleDbType.Date, 8).Value = param.EndDate;

			try
			{
				count = LoadDataSet(dataSet, sampleCmd);
			}
			catch (DataTierException dataEx )
			{
				throw new DataTierException("Failed Loading User Data", dataEx);
			}
		}

		public void GetSessionData(DataSet dataSet, ISetupParams brParam) 
		{
		}

	}
}
