// Stand-in for the host's BSTier and data tier interfaces and the browser parameters they share.
using System;
using System.Collections;
using System.IO;
using System.Data;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Welbeto.Security;

namespace Sherpa.BSTierInterface
{
	public interface ISetupParams { }

	public interface IBSTierSetup
	{
		DialogResult ShowDialog();
	}

	public interface ICfr21BSTier
	{
		bool Validate21CFRData(int sampleID);
		void Save21CFRData(CFR21 cfr21, int sampleID);
	}

	public enum AcquisitionType { Full, Query, Requery, Append, Refresh }

	/// <summary>Tells a standard client where the samples and element lines are.</summary>
	public class InstrumentInfo
	{
		public string ClientName, DatabaseName;
		public string SmplTableName, SmplTableIDColName, SmplNameColName, SmplDateTimeColName;
		public string ElemTableName, ElemTableIDColName;
	}
}

namespace Sherpa.DataTierInterface
{
	using Sherpa.BSTierInterface;

	public interface IGetData
	{
		void GetBrowserData(DataSet dataSet, ISetupParams brParam);
		void GetSessionData(DataSet dataSet, ISetupParams brParam);
	}

	public interface IGetDataMonitor
	{
		int GetLastRow(DataTable tbl, ISetupParams brParam);
		int GetDataRowRange(DataTable tbl, ISetupParams brParam, int fromID, int toID);
	}

	public interface IValidateData
	{
		bool ValidateData(int recordId);
	}

	/// <summary>What every browser's parameters hold: the date range and the chosen sample ids.</summary>
	[Serializable]
	public abstract class BrowserParam : ISetupParams, ISerializable
	{
		public DateTime StartDate = DateTime.MinValue;
		public DateTime EndDate = DateTime.MaxValue;
		public ArrayList SampleIDs = new ArrayList();
		public bool IsRefreshNewSamplesState;
		public DateTimeParams RefDateTimeRefreshParams;

		protected BrowserParam() { }

		protected BrowserParam(SerializationInfo info, StreamingContext ctxt)
		{
			StartDate = info.GetDateTime("StartDate");
			EndDate = info.GetDateTime("EndDate");
			SampleIDs = (ArrayList)info.GetValue("SampleIDs", typeof(ArrayList));
			IsRefreshNewSamplesState = info.GetBoolean("RefreshNewSamples");
		}

		public virtual void GetObjectData(SerializationInfo info, StreamingContext ctxt)
		{
			info.AddValue("StartDate", StartDate);
			info.AddValue("EndDate", EndDate);
			info.AddValue("SampleIDs", SampleIDs);
			info.AddValue("RefreshNewSamples", IsRefreshNewSamplesState);
		}

		public abstract void Save(Stream stream);
	}

	public enum DateSelect { All, Days, Weeks, Range }

	/// <summary>A date choice: all dates, the last N days or weeks, or a range.</summary>
	public class DateTimeParams
	{
		public DateSelect Select = DateSelect.All;
		public int Days = 1;
		public int Weeks = 1;
		public DateTime StartDate = DateTime.MinValue;
		public DateTime EndDate = DateTime.MaxValue;

		public bool InitStartEndDate()
		{
			if (Select != DateSelect.Range)
			{
				StartDate = Select == DateSelect.All ? DateTime.MinValue : DateTime.Now.AddDays(-(Select == DateSelect.Days ? Days : 7 * Weeks));
				EndDate = DateTime.MaxValue;
			}
			return true;
		}

		/// <summary>Older settings kept the choice as "All", "Days", "Weeks" or "Range" beside the counts.</summary>
		public void BackwardCompInit(string dateSelectType, int days, int weeks, DateTime startDate, DateTime endDate)
		{
			Select = (DateSelect)Enum.Parse(typeof(DateSelect), dateSelectType, true);
			Days = days;
			Weeks = weeks;
			StartDate = startDate;
			EndDate = endDate;
		}

		public void SaveItems(SerializationInfo info)
		{
			info.AddValue("DateSelect", Select.ToString());
			info.AddValue("DateDays", Days);
			info.AddValue("DateWeeks", Weeks);
			info.AddValue("DateStart", StartDate);
			info.AddValue("DateEnd", EndDate);
		}

		public void LoadItems(SerializationInfo info)
		{
			BackwardCompInit(info.GetString("DateSelect"), info.GetInt32("DateDays"), info.GetInt32("DateWeeks"),
				info.GetDateTime("DateStart"), info.GetDateTime("DateEnd"));
		}
	}
}
