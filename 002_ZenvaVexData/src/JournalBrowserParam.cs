/*
 * Holds the journal filter settings: four severity flags, a list of user names and the date-time
 * selector settings. It persists them through custom ISerializable and BinaryFormatter.
 * GetObjectData writes version 2 and each field, then lets DateTimeParams add its own entries. The
 * private constructor reads them back and turns the version-1 day and week keys into
 * DateTimeParams via BackwardCompInit. InitStartEndDates copies the selector's computed range into
 * the base StartDate and EndDate.
 */
using System;
using System.Collections;
using Sherpa.DataTierInterface;
using Welbeto.WelbetoExceptions;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace ZenvaVex.Data
{
	/// <summary>
	/// Summary description for JournalBrowserParam.
	/// </summary>
	[Serializable]
	public class JournalBrowserParam: BrowserParam, ISerializable
	{
		private bool 			mInfo = true;
		private bool 			mAlert = true;
		private bool 			mError = true;
		private bool 			mDebug	= false;
		private DateTimeParams 	mDateTimeParams;

		/// <summary>
		/// Written under the key "SampleBrowserVersion". On read, 1 takes the old date-key path and
		/// any other value goes to LoadItems.
		/// </summary>
		private int mVersion = 2;

		private ArrayList 		mUserNames;

		public JournalBrowserParam() : base()
		{
			mDateTimeParams = new DateTimeParams();
			mUserNames = new ArrayList();
		}

		#region Backwards Compatible Constructor

		/// <summary>
		/// The base constructor runs first, so the base StartDate and EndDate are already restored
		/// when the version-1 branch passes them on.
		/// </summary>
		private JournalBrowserParam(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
		{
			// These key names must match GetObjectData. GetValue throws SerializationException if
			// a name is missing from the stream.
			int origVersion = (int)info.GetValue("SampleBrowserVersion", typeof(int));
			mInfo = (bool)info.GetValue("Info", typeof(bool));
			mAlert = (bool)info.GetValue("Alert", typeof(bool));
			mError = (bool)info.GetValue("Error", typeof(bool));
			mDebug = (bool)info.GetValue("Debug", typeof(bool));
			mUserNames = (ArrayList)info.GetValue("UserNames", typeof(ArrayList));

			mDateTimeParams = new DateTimeParams();
			if (origVersion == 1)
			{
				string dateSelectType = info.GetString("DateSelectType");
				int initNumDays = info.GetInt32("DaysSelected");
				int initNumWeeks = info.GetInt32("WeeksSelected");
				mDateTimeParams.BackwardCompInit(dateSelectType, initNumDays, initNumWeeks, StartDate, EndDate);
			}
			else
			{
				mDateTimeParams.LoadItems(info);
			}
		}

		#endregion

		public override void GetObjectData(SerializationInfo info, StreamingContext ctxt)
		{
			base.GetObjectData(info, ctxt);
			info.AddValue("SampleBrowserVersion", (int)mVersion);
			info.AddValue("Info", (bool)mInfo);
			info.AddValue("Alert", (bool)mAlert);
			info.AddValue("Error", (bool)mError);
			info.AddValue("Debug", (bool)mDebug);
			info.AddValue("UserNames", (ArrayList)mUserNames);

			// DateTimeParams writes into the same SerializationInfo, so its entry names must not
			// clash with the keys above.
			mDateTimeParams.SaveItems(info);
		}

		public bool InfoSeverity
		{
			get 
			{
				return mInfo;
			}
			set 
			{
				mInfo = value;
			}
		}
		public bool AlertSeverity
		{
			get 
			{
				return mAlert;
			}
			set 
			{
				mAlert = value;
			}
		}
		public bool ErrorSeverity 
		{
			get 
			{
				return mError;
			}
			set 
			{
				mError = value;
			}
		}
		public bool DebugSeverity 
		{
			get 
			{
				return mDebug;
			}
			set 
			{
				mDebug = value;
			}
		}
		/// <summary>
		/// The setter swaps the reference. The dialog instead clears and fills the existing list in
		/// place.
		/// </summary>
		public ArrayList UserList
		{
			get 
			{
				return mUserNames;
			}
			set 
			{
				mUserNames = value;
			}
		}
		public DateTimeParams RefDateTimeParams
		{
			get{return mDateTimeParams;}
		}

		public void InitStartEndDates()
		{
			mDateTimeParams.InitStartEndDate();
			StartDate = mDateTimeParams.StartDate;
			EndDate = mDateTimeParams.EndDate;
		}

		public void InitRefreshStartEndDates()
		{
			// Dates change only when refresh params exist and report success. Otherwise the
			// previous StartDate and EndDate are kept.
			if (RefDateTimeRefreshParams != null && RefDateTimeRefreshParams.InitStartEndDate())
			{
				StartDate = RefDateTimeRefreshParams.StartDate;
				EndDate = RefDateTimeRefreshParams.EndDate;
			}
		}

		public override void Save(Stream stream)
		{
			try
			{
				BinaryFormatter formatter = new BinaryFormatter();
				formatter.Serialize(stream, this);
			}
			catch (SerializationException e)
			{
				throw new BSTierException("Failed Saving Session Query params", e);
			}
			catch (System.Reflection.TargetInvocationException e)
			{
				throw new BSTierException("Failed Saving Session Query params", e);
			}
			catch (System.SystemException e)
			{
				throw new BSTierException("Failed Saving Session Query Params", e);
			}
		}


	}
}
