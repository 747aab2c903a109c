/*
 * Loads sample rows for a browser from SQL Server into a DataSet, using named SqlClient
 * parameters. GetSessionData chooses one of two paths. When the SampleBrowserParam carries
 * explicit sample ids, it loads exactly those samples. Otherwise GetBrowserData applies the
 * storage-date range, the type flags and the name lists. Both paths select the same columns, sort
 * on AcquireDate and wrap a DataTierException from LoadDataSet in a new one.
 */
using System;
using System.Collections;
using System.Text;
using System.Data;
using System.Data.SqlClient;

using Sherpa.BSTierInterface;
using Sherpa.DataTierInterface;
using Welbeto.WelbetoExceptions;
using Welbeto.TPDataTier;


namespace ZenvaVex.Data
{
	public class SampleSQL : MSSQLServer, IGetData
	{
		#region Constructors
		public SampleSQL(SqlConnection connection): base(connection)
		{
			TableName = "Samples";
			PrimaryKey = "Id";
		}
		#endregion Constructors

		#region Member Methods

		private void GetSessionDataManual(DataSet dataSet, SampleBrowserParam smplBrwParam)
		{
			StringBuilder query2 = new StringBuilder();

			query2.Append(@"WHERE S.Id IN (");
			query2.Append("@SampleId0");
			for (int i = 1; i < smplBrwParam.SampleIDs.Count; i++)
			{
				query2.Append(",");
				query2.Append("@SampleId" + i);
			}
			query2.Append(")");
			string query3 = query2.ToString();

			StringBuilder query = new StringBuilder(@"SELECT ");
			query.Append(" S.Name AS [SampleName], _SampleTypes.Label AS [SampleType], ");
			query.Append(" S.AcquireDate AS [AcquireDate], ");
			query.Append(" S.Comment, Methods.Name AS [Method], ");
			query.Append(" Users.Name AS [UserName], Library.Name AS [Folder], ");
			query.Append(" S.CorrectionFactor, S.SampleWeight, S.InitialVolume, ");
			query.Append(" S.FinalVolume, S.Active, ");
			query.Append(" S.StorageDate, ");
			query.Append(" S.Id, S.LibraryId, S.MethodId, ");
			query.Append(" S.UserId, ");
			query.Append(" S.SampleTypeId ");
			query.Append(" FROM Samples S");
			query.Append(" INNER JOIN _SampleTypes ON S.SampleTypeId = _SampleTypes.Id ");
			query.Append(" INNER JOIN Users ON S.UserId = Users.Id ");
			query.Append(" INNER JOIN Instruments ON S.InstrumentId = Instruments.Id ");
			query.Append(" INNER JOIN Library ON S.LibraryId = Library.Id ");
			query.Append(" INNER JOIN Methods ON S.MethodId = Methods.Id ");
			// The WHERE text is built first but placed after the joins.
			query.Append(query3);

			query.Append(@" ORDER BY 3");

			SqlCommand monCmd = new SqlCommand(query.ToString(), Connection);
			for (int i = 0; i < smplBrwParam.SampleIDs.Count; i++)
			{
				// Each id goes through Convert.ToInt32, so a value that cannot be converted throws
				// before the query runs.
				monCmd.Parameters.Add("@SampleId" + i, SqlDbType.Int).Value = Convert.ToInt32(smplBrwParam.SampleIDs[i]);
			}

			try
			{
				LoadDataSet(dataSet, monCmd);
			}
			catch (DataTierException ex)
			{
				throw new DataTierException("Failed Loading Sample Data", ex);
			}
		}

		/// <summary>
		/// Loads samples whose StorageDate lies between StartDate and EndDate inclusive, skips the
		/// FullFrame and TimeScan labels, then narrows by type flags and name lists. Unlike the
		/// Access query, no type flag set means no type clause, so every remaining type is
		/// returned.
		/// </summary>
		public void GetBrowserData(DataSet dataSet, ISetupParams brParam)
		{
			StringBuilder query;
			ArrayList whereValues = new ArrayList();
			SampleBrowserParam smplBrwParam = ((SampleBrowserParam)brParam);

			query = new StringBuilder(@"SELECT ");
			query.Append(" S.Name AS [SampleName], _SampleTypes.Label AS [SampleType], ");
			query.Append(" S.AcquireDate AS [AcquireDate], ");
			query.Append(" S.Comment, Methods.Name AS [Method], ");
			query.Append(" Users.Name AS [UserName], Library.Name AS [Folder], ");
			query.Append(" S.CorrectionFactor, S.SampleWeight, S.InitialVolume, ");
			query.Append(" S.FinalVolume, S.Active, ");
			query.Append(" S.StorageDate, ");
			query.Append(" S.Id, S.LibraryId, S.MethodId, ");
			query.Append(" S.UserId, ");
			query.Append(" S.SampleTypeId ");
			query.Append(" FROM Samples S");
			query.Append(@" INNER JOIN _SampleTypes ON S.SampleTypeId = _SampleTypes.Id ");
			query.Append(@" INNER JOIN Users ON S.UserId = Users.Id ");
			query.Append(@" INNER JOIN Instruments ON S.InstrumentId = Instruments.Id ");
			query.Append(@" INNER JOIN Library ON S.LibraryId = Library.Id ");
			query.Append(@" INNER JOIN Methods ON S.MethodId = Methods.Id ");
			query.Append(@" WHERE S.StorageDate >= @StartDate and S.StorageDate <= @EndDate and _SampleTypes.Label<>'FullFrame' and _SampleTypes.Label<>'TimeScan'");

			string[] strArray = new string[12];
			int count = 0;
			if (smplBrwParam.Unknowns)
			{
				strArray[count++] = @" S.SampleTypeId = 1";
			}
			if (smplBrwParam.QCs)
			{
				strArray[count++] = @" S.SampleTypeId = 2";
			}
			if (smplBrwParam.CalStandards)
			{
				strArray[count++] = @" S.SampleTypeId = 4";
			}

			if (count >= 1)
			{
				query.Append(" AND (");
				query.Append(strArray[0]);
				for (int i = 1; i < count; i++)
				{
					query.Append(" OR");
					query.Append(strArray[i]);
				}
				query.Append(")");
			}

			if (smplBrwParam.MethodList != null && smplBrwParam.MethodList.Count > 0)
			{
				query.Append(" AND (");
				// The placeholder number is whereValues.Count taken before the add, so each name
				// matches its value's index. Example: methods A and B followed by folder F give
				// @Filter0, @Filter1 and @Filter2, which are bound in that order below.
				query.Append("Methods.Name = @Filter" + whereValues.Count);
				whereValues.Add(Convert.ToString(smplBrwParam.MethodList[0]));
				for (int i = 1; i < smplBrwParam.MethodList.Count; i++)
				{
					query.Append(" OR Methods.Name = @Filter" + whereValues.Count);
					whereValues.Add(Convert.ToString(smplBrwParam.MethodList[i]));
				}
				query.Append(")");
			}
			if (smplBrwParam.FolderList != null && smplBrwParam.FolderList.Count > 0)
			{
				query.Append(" AND (");
				query.Append("Library.Name = @Filter" + whereValues.Count);
				whereValues.Add(Convert.ToString(smplBrwParam.FolderList[0]));
				for (int i = 1; i < smplBrwParam.FolderList.Count; i++)
				{
					query.Append(" OR Library.Name = @Filter" + whereValues.Count);
					whereValues.Add(Convert.ToString(smplBrwParam.FolderList[i]));
				}
				query.Append(")");
			}
			if (smplBrwParam.UserList != null && smplBrwParam.UserList.Count > 0)
			{
				query.Append(" AND (");
				// This matches on Users.Name, whereas the Access queries match on Users.UserName.
				query.Append("Users.Name = @Filter" + whereValues.Count);
				whereValues.Add(Convert.ToString(smplBrwParam.UserList[0]));
				for (int i = 1; i < smplBrwParam.UserList.Count; i++)
				{
					query.Append(" OR Users.Name = @Filter" + whereValues.Count);
					whereValues.Add(Convert.ToString(smplBrwParam.UserList[i]));
				}
				query.Append(")");
			}
			if (smplBrwParam.InstrumentList != null && smplBrwParam.InstrumentList.Count > 0)
			{
				query.Append(" AND (");
				query.Append("Instruments.Name = @Filter" + whereValues.Count);
				whereValues.Add(Convert.ToString(smplBrwParam.InstrumentList[0]));
				for (int i = 1; i < smplBrwParam.InstrumentList.Count; i++)
				{
					query.Append(" OR Instruments.Name = @Filter" + whereValues.Count);
					whereValues.Add(Convert.ToString(smplBrwParam.InstrumentList[i]));
				}
				query.Append(")");
			}

			query.Append(@" ORDER BY 3");

			SqlCommand monCmd = new SqlCommand(query.ToString(), Connection);

			// Both dates come from the base StartDate and EndDate, which InitStartEndDates fills
			// from the date settings.
			monCmd.Parameters.Add("@StartDate", SqlDbType.DateTime, 8).Value = smplBrwParam.StartDate;
			monCmd.Parameters.Add("@EndDate", SqlDbType.DateTime, 8).Value = smplBrwParam.EndDate;
			for (int i = 0; i < whereValues.Count; i++)
			{
				monCmd.Parameters.AddWithValue("@Filter" + i, whereValues[i]);
			}
			try
			{
				LoadDataSet(dataSet, monCmd);
			}
			catch (DataTierException ex)
			{
				throw new DataTierException("Failed Loading Sample Data", ex);
			}
		}
		/// <summary>
		/// Takes the manual id path when SampleIDs has entries, and the filtered browser query
		/// otherwise. brParam must be a SampleBrowserParam.
		/// </summary>
		public void GetSessionData(DataSet dataSet, ISetupParams brParam)
		{
			SampleBrowserParam smplBrwParam = ((SampleBrowserParam)brParam);
			if (smplBrwParam.SampleIDs.Count > 0)
			{
				GetSessionDataManual(dataSet, smplBrwParam);
			}
			else
			{
				GetBrowserData(dataSet, brParam);
			}
		}
		public void DeleteBrowser(DataSet dataSet, ISetupParams brParam)
		{
		}
		public void DeleteData(DataSet dataSet, ISetupParams brParam)
		{
		}
        public bool ValidateData(int RecordId)
        {
            bool blnValidated = false;

            return blnValidated;

        }

		#endregion Member Methods
	}

}
