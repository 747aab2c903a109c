using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using Sherpa.BSTierInterface;
using Sherpa.DataTierInterface;
using Welbeto.TPDataTier;

namespace ZenvaVex.Data
{
	/// <summary>
	/// Finds the newest samples in SQL Server, for the refresh of new samples.
	/// </summary>
	public class SQLMonitorSample : DemoSQL, IGetDataMonitor
	{
		public SQLMonitorSample(SqlConnection connection): base(connection, "Samples", "Id")
		{
		}

		/// <summary>
		/// The highest sample Id; throws when there are no samples.
		/// </summary>
		public int GetLastRow(DataTable tbl, ISetupParams brParam)
		{
			tbl.TableName = TableName;
			LoadDataTable(tbl, Command("SELECT MAX(Id) AS Id FROM Samples", new ArrayList()));
			if (tbl.Rows.Count != 1 || tbl.Rows[0][0] == DBNull.Value)
			{
				throw new DataTierException("Get Last Sample Row found no samples");
			}
			return Convert.ToInt32(tbl.Rows[0][0]);
		}

		/// <summary>
		/// Loads the Id of the samples with fromID &lt; Id &lt;= toID that pass the browser filters.
		/// </summary>
		public int GetDataRowRange(DataTable tbl, ISetupParams brParam, int fromID, int toID)
		{
			ArrayList values = new ArrayList();
			values.Add(fromID);
			values.Add(toID);
			StringBuilder sb = new StringBuilder("SELECT S.Id FROM Samples S");
			sb.Append(" INNER JOIN _SampleTypes ON S.SampleTypeId = _SampleTypes.Id ");
			sb.Append(" INNER JOIN Users ON S.UserId = Users.Id ");
			sb.Append(" INNER JOIN Instruments ON S.InstrumentId = Instruments.Id ");
			sb.Append(" INNER JOIN Library ON S.LibraryId = Library.Id ");
			sb.Append(" INNER JOIN Methods ON S.MethodId = Methods.Id ");
			sb.Append(" WHERE S.Id > @P0 AND S.Id <= @P1 AND _SampleTypes.Label NOT IN");
			sb.Append(DemoQuery.InList(values, new string[] { "FullFrame", "TimeScan" }));
			DemoQuery.AppendSampleFilters(sb, values, (SampleBrowserParam) brParam, "Users.Name", false);
			sb.Append(" ORDER BY S.Id");
			tbl.TableName = TableName;
			return LoadDataTable(tbl, Command(sb.ToString(), values));
		}
	}
}
