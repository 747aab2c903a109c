/*
 * Sample rows from the Access database. GetBrowserData builds a WHERE clause from the storage date
 * range, an optional signed-only test and the sample filters. GetSessionData either loads the
 * chosen ids or falls back to that browser query. Both paths end in LoadSamples, which adds the
 * fixed column list and joins. Values are added in the order their @Pn markers appear, so
 * StartDate is always @P0 on the browser path.
 */
extern alias jet;
using System;
using System.Collections;
using System.Data;
using System.Text;
using jet::System.Data.OleDb;
using Sherpa.BSTierInterface;
using Sherpa.DataTierInterface;
using Welbeto.TPDataTier;

namespace ZenvaVex.Data
{
	/// <summary>
	/// Reads sample rows from the Access database: by the browser filters and dates, or by the
	/// chosen sample ids.
	/// </summary>
	public class SampleAccess : DemoAccess, IGetData, IValidateData
	{
		public SampleAccess(OleDbConnection connection): base(connection, "Samples", "Id")
		{
		}

		/// <summary>
		/// The where argument must begin with WHERE, and its markers must match values by position.
		/// The joins are nested in parentheses, as Access SQL needs for several INNER JOINs. ORDER
		/// BY 3 sorts by the third selected column, AcquireDate.
		/// </summary>
		private void LoadSamples(DataSet dataSet, string where, ArrayList values)
		{
			StringBuilder sb = new StringBuilder(@"SELECT ");
			sb.Append(" S.Name AS [SampleName], SampleTypes.Label AS [SampleType], ");
			sb.Append(" S.AcquireDate AS [AcquireDate], ");
			sb.Append(" S.Comment, Methods.Name AS [Method], ");
			sb.Append(" Users.UserName AS [UserName], Library.Name AS [Folder], ");
			sb.Append(" S.CorrectionFactor, S.SampleWeight, S.InitialVolume, ");
			sb.Append(" S.FinalVolume, ");
			sb.Append(" S.StorageDate, ");
			sb.Append(" S.Id, S.LibraryId, S.MethodId, ");
			sb.Append(" S.UserId, ");
			sb.Append(" S.SampleTypeId ");
			sb.Append(" FROM (((((Samples S");
			sb.Append(" INNER JOIN SampleTypes ON S.SampleTypeId = SampleTypes.Id) ");
			sb.Append(" INNER JOIN Users ON S.UserId = Users.UserID) ");
			sb.Append(" INNER JOIN Library ON S.LibraryId = Library.Id) ");
			sb.Append(" INNER JOIN Methods ON S.MethodId = Methods.Id) ");
			sb.Append(" INNER JOIN Instruments ON S.InstrumentId = Instruments.Id) ");
			sb.Append(where);
			sb.Append(" ORDER BY 3");

			LoadDataSet(dataSet, Command(sb.ToString(), values));
		}

		/// <summary>
		/// Samples stored between StartDate and EndDate that pass the filters; with
		/// CFR21SamplesOnly, only signed ones.
		/// </summary>
		public override void GetBrowserData(DataSet dataSet, ISetupParams brParam)
		{
			SampleBrowserParam param = (SampleBrowserParam) brParam;
			ArrayList values = new ArrayList();
			values.Add(param.StartDate);
			values.Add(param.EndDate);
			StringBuilder where = new StringBuilder(" WHERE S.StorageDate >= @P0 AND S.StorageDate <= @P1 ");
			if (param.CFR21SamplesOnly)
			{
				where.Append(" AND S.Id IN (SELECT SampleID FROM 21CFR_Signature) ");
			}
			// The markers continue from @P2. For example, with only QCs ticked and one user X
			// chosen, this appends S.SampleTypeId IN (@P2) and Users.UserName IN (@P3), with
			// values 2 and X.
			DemoQuery.AppendSampleFilters(where, values, param, "Users.UserName", true);
			LoadSamples(dataSet, where.ToString(), values);
		}

		/// <summary>
		/// A non-empty SampleIDs list takes priority over the dates and filters.
		/// </summary>
		public override void GetSessionData(DataSet dataSet, ISetupParams brParam) 
		{
			SampleBrowserParam param = (SampleBrowserParam) brParam;
			// SampleIDs must not be null. The ids are bound from @P0 with no date filter: ids {7,
			// 9} give WHERE S.Id IN (@P0, @P1).
			if (param.SampleIDs.Count > 0)
			{
				ArrayList values = new ArrayList();
				LoadSamples(dataSet, " WHERE S.Id IN" + DemoQuery.InList(values, param.SampleIDs), values);
			}
			else
			{
				GetBrowserData(dataSet, brParam);
			}
		}

		/// <summary>
		/// True when the sample exists.
		/// </summary>
		public bool ValidateData(int recordId)
		{
			ArrayList values = new ArrayList();
			values.Add(recordId);
			return LoadDataTable(new DataTable(), Command("SELECT Id FROM Samples WHERE Id = @P0", values)) > 0;
		}
	}
}
