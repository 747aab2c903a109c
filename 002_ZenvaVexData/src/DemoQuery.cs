using System;
using System.Collections;
using System.Data;
using System.Text;
using Sherpa.BSTierInterface;
using Sherpa.DataTierInterface;
using Sherpa.SherpaBSTier;

namespace ZenvaVex.Data
{
	/// <summary>
	/// Parts of the demo getters' queries. Every value becomes a marker @P0, @P1, ... in the order
	/// it is added to values, so that OleDb (by position) and SqlClient (by name) bind alike.
	/// </summary>
	internal class DemoQuery
	{
		internal const string Elements = "SELECT Element, Wavelength, Intensity, Concentration, Units, SampleId, LineIndex, Id FROM ElementLines WHERE SampleId IN";
		internal const string Repeats = "SELECT RepeatIndex, Intensity, Concentration, SampleId, LineIndex, Id FROM ResultRepeats WHERE SampleId IN";
		internal const string Methods = "SELECT Name AS [Method], Version, DateCreated, DateModified, DateDeleted, Description, Creator, ModifiedBy, Locked, InstrumentId, Id FROM Methods WHERE Id IN ";

		/// <summary>
		/// The names of the rows of table that samples stored in the date range refer to by idColumn.
		/// </summary>
		internal static string UsedBySamples(string table, string idColumn, ISetupParams brParam, ArrayList values)
		{
			BrowserParam param = (BrowserParam) brParam;
			values.Add(param.StartDate);
			values.Add(param.EndDate);
			return "SELECT Name, Id FROM " + table + " WHERE Id IN (SELECT DISTINCT " + idColumn + " FROM Samples"
				+ " WHERE Samples.StorageDate >= @P0 AND Samples.StorageDate <= @P1) ORDER BY Name";
		}

		/// <summary>
		/// Journal entries in the date range of the chosen severities and users, with the user's name.
		/// </summary>
		internal static string Journal(ISetupParams brParam, string userName, string userId, ArrayList values)
		{
			JournalBrowserParam param = (JournalBrowserParam) brParam;
			StringBuilder sb = new StringBuilder("SELECT J.DateTime, J.Severity, J.Description, J.Details, U." + userName + " AS [UserName], J.Id");
			sb.Append(" FROM Journal J INNER JOIN Users U ON J.UserId = U." + userId);
			values.Add(param.StartDate);
			values.Add(param.EndDate);
			sb.Append(" WHERE J.DateTime >= @P0 AND J.DateTime <= @P1");
			ArrayList severities = new ArrayList();
			if (param.InfoSeverity)
				severities.Add("Info");
			if (param.AlertSeverity)
				severities.Add("Alert");
			if (param.ErrorSeverity)
				severities.Add("Error");
			if (param.DebugSeverity)
				severities.Add("Debug");
			if (severities.Count == 0)
				severities.Add("");
			AppendList(sb, values, "J.Severity", severities);
			AppendList(sb, values, "U." + userName, param.UserList);
			return sb.Append(" ORDER BY J.DateTime").ToString();
		}
		/// <summary>
		/// " (@Pn, @Pn+1, ...)" over the items.
		/// </summary>
		internal static string InList(ArrayList values, IEnumerable items)
		{
			StringBuilder sb = new StringBuilder(" (");
			foreach (object item in items)
			{
				if (sb.Length > 2)
					sb.Append(", ");
				sb.Append("@P" + values.Count);
				values.Add(item);
			}
			return sb.Append(")").ToString();
		}

		/// <summary>
		/// The IN list of the samples already in the DataSet's Samples table; with none, of Id -1.
		/// </summary>
		internal static string SampleIdList(DataSet dataSet, ArrayList values)
		{
			ArrayList ids = new ArrayList();
			if (dataSet.Tables.Contains("Samples"))
				ids = AddInUtils.BuildSampleIDList(dataSet.Tables["Samples"], "Id");
			if (ids.Count == 0)
				ids.Add(-1);
			return InList(values, ids);
		}

		/// <summary>
		/// The browser's sample type, method, folder, user and instrument filters. With no type
		/// chosen, noTypeMeansNone asks for type -1 (the Access way); else all types pass.
		/// </summary>
		internal static void AppendSampleFilters(StringBuilder sb, ArrayList values, SampleBrowserParam param, string userNameColumn, bool noTypeMeansNone)
		{
			ArrayList types = new ArrayList();
			if (param.Unknowns)
				types.Add(1);
			if (param.QCs)
				types.Add(2);
			if (param.CalStandards)
				types.Add(4);
			if (types.Count == 0 && noTypeMeansNone)
				types.Add(-1);
			AppendList(sb, values, "S.SampleTypeId", types);
			AppendList(sb, values, "Methods.Name", param.MethodList);
			AppendList(sb, values, "Library.Name", param.FolderList);
			AppendList(sb, values, userNameColumn, param.UserList);
			AppendList(sb, values, "Instruments.Name", param.InstrumentList);
		}

		private static void AppendList(StringBuilder sb, ArrayList values, string column, ArrayList list)
		{
			if (list != null && list.Count > 0)
				sb.Append(" AND " + column + " IN" + InList(values, list));
		}
	}
}
