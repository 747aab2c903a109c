/*
 * Reads sample records from an Access database over OLE DB and defines the serializable filter
 * settings that control those reads. AccessMonitorSample turns a SampleBrowserParam into SQL and
 * moves through the Samples table by Id. GetLastRow finds the highest Id. GetRowCount finds the
 * first filtered Id above a starting point. GetDataRowRange loads full rows inside an Id window.
 * GetDataRowRange builds its SQL text and filter values once and keeps them in two fields, so
 * later calls reuse them until ClearSQLStatments clears both. SampleBrowserParam stores a version
 * number with its fields, so streams written with older layouts can still be read.
 */
extern alias jet;
using System;
using System.IO;
using System.Data;
using jet::System.Data.OleDb;
using System.Collections;
using System.Text;
using System.Runtime.Serialization;
using Welbeto.WelbetoExceptions;

using Sherpa.BSTierInterface;
using Sherpa.DataTierInterface;
using Welbeto.TPDataTier;

namespace ZenvaVex.Data
{
	/// <summary>
	/// The constructor sets TableName and PrimaryKey on the base. TableName also becomes the name
	/// of each DataTable this class fills. Every query method wraps a DataTierException from
	/// LoadDataTable in a new one with a sample-specific message.
	/// </summary>
	public class AccessMonitorSample: MSAccessOLE, IGetDataMonitor
	{
		#region Member Variables

		/// <summary>
		/// Holds the SQL text built by the first GetDataRowRange call after construction or after
		/// ClearSQLStatments. When it is null, the next call rebuilds the text from the brParam it
		/// receives.
		/// </summary>
		string mGetDataRowRangeQuery;
		/// <summary>
		/// Holds the filter values in the same order as the ? placeholders in
		/// mGetDataRowRangeQuery. It is set and cleared together with that field.
		/// </summary>
		ArrayList mGetDataRowRangeValues;
        
		#endregion Member Variables

		#region Constructors
		public AccessMonitorSample(OleDbConnection connection): base(connection)
		{
			TableName = "Samples";
			PrimaryKey = "SampleID";
		}
		#endregion Constructors

		#region Member Methods
        /// <summary>
        /// Makes the next GetDataRowRange call rebuild its query from the brParam it is given. Call
        /// it whenever the filter settings change; otherwise the cached SQL and values keep
        /// applying the old filters.
        /// </summary>
        public void ClearSQLStatments()
        {
            mGetDataRowRangeQuery = null;
            mGetDataRowRangeValues = null;
        }
        /// <summary>
        /// Returns the largest Id in Samples; brParam is not read. The method throws
        /// DataTierException, with the loaded count in the message, when the table is empty or the
        /// load does not produce exactly one row with an Id column.
        /// </summary>
        public int GetLastRow(DataTable tbl, ISetupParams brParam) 
		{
			int countLoaded = -1;
            // TOP 1 combined with descending order picks the single highest Id. For example, Ids
            // 3, 7 and 12 give 12.
            OleDbCommand monCmd = new OleDbCommand(@"SELECT TOP 1 Id FROM Samples S ORDER BY Id DESC", Connection);
			try
			{
                tbl.TableName = TableName;
				countLoaded = LoadDataTable(tbl, monCmd);
			}
			catch (DataTierException ex)
			{
                throw new DataTierException("Failed Loading Sample Data", ex);
			}

			// Column 0 is Id because it is the only column selected. The cast needs the provider
			// to return Id as an Int32.
			if (countLoaded == 1 && tbl.Rows.Count == 1 && tbl.Columns.Contains("Id"))
			{
				return (int)tbl.Rows[0][0];
			}

            throw new DataTierException("Get Last Sample Row resulted in counts read - " + countLoaded);
		}

		/// <summary>
		/// Finds the smallest Id above fromID among samples that pass the filters in brParam. It
		/// returns that Id, not a number of rows, or -1 when nothing matches. brParam must be a
		/// SampleBrowserParam, or the cast throws InvalidCastException.
		/// </summary>
		public int GetRowCount(DataTable tbl, ISetupParams brParam, int fromID) 
		{
			int countLoaded = -1;
            StringBuilder sb;
            ArrayList whereValues = new ArrayList();

            SampleBrowserParam smplBrwParam = ((SampleBrowserParam)brParam);

            // Because these are inner joins, a sample whose user, folder, method or instrument row
            // is missing is dropped, even when no filter is set on that table.
            sb = new StringBuilder(@"SELECT S.Id FROM ((((Samples S");
            sb.Append(" INNER JOIN Users ON S.UserId = Users.UserID) ");
            sb.Append(" INNER JOIN Library ON S.LibraryId = Library.Id) ");
            sb.Append(" INNER JOIN Methods ON S.MethodId = Methods.Id) ");
            sb.Append(" INNER JOIN Instruments ON S.InstrumentId = Instruments.Id) ");
            sb.Append(@" WHERE S.Id > @FromID ");

            // Only the first count entries are used, one for each sample type flag that is set.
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

            // Example: with Unknowns and CalStandards set, this appends AND ( S.SampleTypeId = 1
            // OR S.SampleTypeId = 4).
            if (count >= 1)
            {
                sb.Append(" AND (");
                sb.Append(strArray[0]);
                for (int i = 1; i < count; i++)
                {
                    sb.Append(" OR");
                    sb.Append(strArray[i]);
                }
                sb.Append(")");
            }
            else
            {
                // When no type flag is set, the clause asks for type id -1 instead of leaving the
                // type filter out. Clearing every type therefore narrows the result rather than
                // widening it.
                sb.Append(" AND (S.SampleTypeId = -1)");
            }
            // Each non-empty name list adds an OR group of ? placeholders and appends its values
            // to whereValues in the same order. The groups are joined with AND. OLE DB binds ?
            // placeholders by position, so these blocks must add values in the order their
            // placeholders appear in the text.
            if (smplBrwParam.MethodList != null && smplBrwParam.MethodList.Count > 0)
            {
                sb.Append(" AND (");
                sb.Append("Methods.Name = ?");
                whereValues.Add(Convert.ToString(smplBrwParam.MethodList[0]));
                for (int i = 1; i < smplBrwParam.MethodList.Count; i++)
                {
                    sb.Append(" OR Methods.Name = ?");
                    whereValues.Add(Convert.ToString(smplBrwParam.MethodList[i]));
                }
                sb.Append(")");
            }
            if (smplBrwParam.FolderList != null && smplBrwParam.FolderList.Count > 0)
            {
                sb.Append(" AND (");
                sb.Append("Library.Name = ?");
                whereValues.Add(Convert.ToString(smplBrwParam.FolderList[0]));
                for (int i = 1; i < smplBrwParam.FolderList.Count; i++)
                {
                    sb.Append(" OR Library.Name = ?");
                    whereValues.Add(Convert.ToString(smplBrwParam.FolderList[i]));
                }
                sb.Append(")");
            }
            if (smplBrwParam.UserList != null && smplBrwParam.UserList.Count > 0)
            {
                sb.Append(" AND (");
                sb.Append("Users.UserName = ?");
                whereValues.Add(Convert.ToString(smplBrwParam.UserList[0]));
                for (int i = 1; i < smplBrwParam.UserList.Count; i++)
                {
                    sb.Append(" OR Users.UserName = ?");
                    whereValues.Add(Convert.ToString(smplBrwParam.UserList[i]));
                }
                sb.Append(")");
            }
            if (smplBrwParam.InstrumentList != null && smplBrwParam.InstrumentList.Count > 0)
            {
                sb.Append(" AND (");
                sb.Append("Instruments.Name = ?");
                whereValues.Add(Convert.ToString(smplBrwParam.InstrumentList[0]));
                for (int i = 1; i < smplBrwParam.InstrumentList.Count; i++)
                {
                    sb.Append(" OR Instruments.Name = ?");
                    whereValues.Add(Convert.ToString(smplBrwParam.InstrumentList[i]));
                }
                sb.Append(")");
            }
            // Ascending order puts the smallest matching Id in row 0, and that row is the one
            // returned.
            sb.Append(" ORDER BY S.Id");

			OleDbCommand monCmd = new OleDbCommand(sb.ToString(), Connection);
			// @FromID is added first because it is the first placeholder in the text. The filter
			// parameters follow in whereValues order; their names do not affect positional
			// binding.
			monCmd.Parameters.AddWithValue("@FromID", System.Data.SqlDbType.Int).Value = fromID;
			for (int i = 0; i < whereValues.Count; i++)
			{
				monCmd.Parameters.AddWithValue("@Filter" + i, whereValues[i]);
			}
			try
			{
                tbl.TableName = TableName;
				countLoaded = LoadDataTable(tbl, monCmd);
			}
			catch (DataTierException ex)
			{
                throw new DataTierException("Failed Loading Sample Data", ex);
			}

			if (countLoaded > 0 && tbl.Rows.Count > 0 && tbl.Columns.Contains("Id"))
			{
				return (int)tbl.Rows[0][0];
			}

			return -1;
        }

        /// <summary>
        /// Loads the samples with fromID &lt; Id &lt;= toID that pass the filters into tbl, and
        /// returns the count reported by LoadDataTable. brParam is read only while no cached query
        /// exists. For example, if the first call uses method filter A and brParam is then changed
        /// to filter B without calling ClearSQLStatments, the second call still filters on A.
        /// </summary>
        public int GetDataRowRange(DataTable tbl, ISetupParams brParam, int fromID, int toID)
        {
			int countLoaded = -1;
            if (mGetDataRowRangeQuery == null)
            {
                StringBuilder sb;
                ArrayList whereValues = new ArrayList();

                SampleBrowserParam smplBrwParam = ((SampleBrowserParam)brParam);
                sb = new StringBuilder(@"SELECT ");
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
                // Access needs each join after the first wrapped in nested brackets, which is why
                // the opening has five "(" for five joins.
                sb.Append(" FROM (((((Samples S");
                // SampleTypes is joined here, unlike in GetRowCount, to supply the SampleType
                // label column.
                sb.Append(" INNER JOIN SampleTypes ON S.SampleTypeId = SampleTypes.Id) ");
                sb.Append(" INNER JOIN Users ON S.UserId = Users.UserID) ");
                sb.Append(" INNER JOIN Library ON S.LibraryId = Library.Id) ");
                sb.Append(" INNER JOIN Methods ON S.MethodId = Methods.Id) ");
                sb.Append(" INNER JOIN Instruments ON S.InstrumentId = Instruments.Id) ");
                // With CFR21SamplesOnly set, only samples with a signature in 21CFR_Signature
                // are returned.
                if (smplBrwParam.CFR21SamplesOnly)
                {
                    // Both branches keep @FromID before @ToID, which matches the order in which
                    // the two parameters are added below.
                    sb.Append(" WHERE S.Id > @FromID AND S.Id <= @ToID ");
                    sb.Append(" AND S.Id in (SELECT SampleID FROM 21CFR_Signature) ");
                }
                else
                {
                    sb.Append(" WHERE S.Id > @FromID AND S.Id <= @ToID ");
                }

                // The type flags and name lists below follow the same rules as in GetRowCount,
                // including the type id -1 clause when no flag is set.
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
                    sb.Append(" AND (");
                    sb.Append(strArray[0]);
                    for (int i = 1; i < count; i++)
                    {
                        sb.Append(" OR");
                        sb.Append(strArray[i]);
                    }
                    sb.Append(")");
                }
                else
                {
                    sb.Append(" AND (S.SampleTypeId = -1)");
                }
                if (smplBrwParam.MethodList != null && smplBrwParam.MethodList.Count > 0)
                {
                    sb.Append(" AND (");
                    sb.Append("Methods.Name = ?");
                    whereValues.Add(Convert.ToString(smplBrwParam.MethodList[0]));
                    for (int i = 1; i < smplBrwParam.MethodList.Count; i++)
                    {
                        sb.Append(" OR Methods.Name = ?");
                        whereValues.Add(Convert.ToString(smplBrwParam.MethodList[i]));
                    }
                    sb.Append(")");
                }
                if (smplBrwParam.FolderList != null && smplBrwParam.FolderList.Count > 0)
                {
                    sb.Append(" AND (");
                    sb.Append("Library.Name = ?");
                    whereValues.Add(Convert.ToString(smplBrwParam.FolderList[0]));
                    for (int i = 1; i < smplBrwParam.FolderList.Count; i++)
                    {
                        sb.Append(" OR Library.Name = ?");
                        whereValues.Add(Convert.ToString(smplBrwParam.FolderList[i]));
                    }
                    sb.Append(")");
                }
                if (smplBrwParam.UserList != null && smplBrwParam.UserList.Count > 0)
                {
                    sb.Append(" AND (");
                    sb.Append("Users.UserName = ?");
                    whereValues.Add(Convert.ToString(smplBrwParam.UserList[0]));
                    for (int i = 1; i < smplBrwParam.UserList.Count; i++)
                    {
                        sb.Append(" OR Users.UserName = ?");
                        whereValues.Add(Convert.ToString(smplBrwParam.UserList[i]));
                    }
                    sb.Append(")");
                }
                if (smplBrwParam.InstrumentList != null && smplBrwParam.InstrumentList.Count > 0)
                {
                    sb.Append(" AND (");
                    sb.Append("Instruments.Name = ?");
                    whereValues.Add(Convert.ToString(smplBrwParam.InstrumentList[0]));
                    for (int i = 1; i < smplBrwParam.InstrumentList.Count; i++)
                    {
                        sb.Append(" OR Instruments.Name = ?");
                        whereValues.Add(Convert.ToString(smplBrwParam.InstrumentList[i]));
                    }
                    sb.Append(")");
                }
                // Sorts by the third selected column, AcquireDate, not by Id.
                sb.Append(" ORDER BY 3");
                // From here on, calls with other fromID and toID values skip the build and reuse
                // this text and these values.
                mGetDataRowRangeQuery = sb.ToString();
                mGetDataRowRangeValues = whereValues;
            }

			OleDbCommand monCmd = new OleDbCommand(mGetDataRowRangeQuery, Connection);
			// Only @FromID and @ToID change from call to call. They are added ahead of the cached
			// filter values to match the placeholder order.
			monCmd.Parameters.AddWithValue("@FromID", System.Data.SqlDbType.Int).Value = fromID;
			monCmd.Parameters.AddWithValue("@ToID", System.Data.SqlDbType.Int).Value = toID;
			if (mGetDataRowRangeValues != null)
			{
				for (int i = 0; i < mGetDataRowRangeValues.Count; i++)
				{
					monCmd.Parameters.AddWithValue("@Filter" + i, mGetDataRowRangeValues[i]);
				}
			}
            try
            {
                tbl.TableName = TableName;
                countLoaded = LoadDataTable(tbl, monCmd);
            }
            catch (DataTierException ex)
            {
                throw new DataTierException("Failed Loading Sample Data", ex);
            }

            // Returns the value LoadDataTable reports after filling tbl.
            return countLoaded;
        }

		#endregion Member Methods
	}

    /// <summary>
    /// Serializable filter settings that the data classes receive as brParam. Implementing
    /// ISerializable with its own constructor and GetObjectData controls which keys are stored and
    /// under which version.
    /// </summary>
    [Serializable()]public class SampleBrowserParam : BrowserParam, System.Runtime.Serialization.ISerializable
    {
        #region Member Variables
        /// <summary>
        /// GetObjectData writes this version number, and the deserializing constructor uses the
        /// stored value to decide which keys to read. A new stored field needs this number raised
        /// and its read gated on the new value, as versions 2 to 4 are.
        /// </summary>
        private int mVersion = 4;
        /// <summary>
        /// By default all three sample types are selected, so a new instance filters no type out.
        /// </summary>
        private bool mUnknowns = true;
        private bool mCalStandards = true;
        private bool mQCs = true;
        private bool mGetElements = true;
        private bool mGetRepeats = true;
        /// <summary>
        /// Stays false unless it is set or read from a stream of version 2 or later.
        /// </summary>
        private bool mGetMethodData = false;

        /// <summary>
        /// The constructor creates these lists empty. A null or empty list adds no clause in the
        /// query builders.
        /// </summary>
        private ArrayList mUserNames;
        private ArrayList mFolderNames;
        private ArrayList mInstNames;
        private ArrayList mMethodNames;

        private DateTimeParams mDateTimeParams;
        /// <summary>
        /// When true, GetDataRowRange returns only samples found in 21CFR_Signature. Only streams
        /// of version 3 or later restore it.
        /// </summary>
        private bool mCFR21SamplesOnly;

        /// <summary>
        /// GetObjectData does not write this field and the constructor does not read it, so its
        /// value is lost across Save and deserialization.
        /// </summary>
        private string mManualWhereList;
        #endregion Member Variables

        #region Constructors
        public SampleBrowserParam()
        {
            mDateTimeParams = new DateTimeParams();
            mUserNames = new ArrayList();
            mFolderNames = new ArrayList();
            mInstNames = new ArrayList();
            mMethodNames = new ArrayList();
        }
		/// <summary>
		/// Example: a version 3 stream reads the Get* flags, type flags and lists, converts the old
		/// DateSelectType, DaysSelected and WeeksSelected values into mDateTimeParams, then reads
		/// CFR21SamplesOnly. A version 4 stream skips the old date keys and restores the date
		/// settings with LoadItems instead.
		/// </summary>
		protected SampleBrowserParam(SerializationInfo info, StreamingContext ctxt) 
            :base(info, ctxt)
        {
			int version = (int)info.GetValue("SampleBrowserVersion", typeof(Int32));
            // Version 1 streams lack these keys, so the field defaults stay in place.
            if (version >= 2)
            {
                mGetElements = info.GetBoolean("GetElements");
                mGetRepeats = info.GetBoolean("GetRepeats");
                mGetMethodData = info.GetBoolean("GetMethodData");
            }
            mUnknowns = info.GetBoolean("Unk");
            mCalStandards = info.GetBoolean("CalStd");
            mQCs = info.GetBoolean("QC");
            mUserNames = (ArrayList)info.GetValue("UserNames", typeof(ArrayList));
            mFolderNames = (ArrayList)info.GetValue("FolderNames", typeof(ArrayList));
            mInstNames = (ArrayList)info.GetValue("InstNames", typeof(ArrayList));
            mMethodNames = (ArrayList)info.GetValue("MethodNames", typeof(ArrayList));

            // Created before the version checks so that both the legacy conversion and LoadItems
            // have an object to fill.
            mDateTimeParams = new DateTimeParams();
            if (version <= 3)
            {
                string dateSelectType = info.GetString("DateSelectType");
                int daysSelected = info.GetInt32("DaysSelected");
                int weeksSelected = info.GetInt32("WeeksSelected");
                // StartDate and EndDate here are whatever the base constructor left, because it
                // runs before this body.
                mDateTimeParams.BackwardCompInit(dateSelectType, daysSelected, weeksSelected, StartDate, EndDate);
            }
            if (version >= 3)
            {
                mCFR21SamplesOnly = info.GetBoolean("CFR21SamplesOnly");
            }
            if (version >= 4)
            {
                mDateTimeParams.LoadItems(info);
            }
		}
        #endregion Constructors

        #region System.Runtime.Serialization.ISerializable Member Functions
        /// <summary>
        /// Writes the current layout, version 4, after the base fields. Each key written here must
        /// stay readable by the constructor for that version.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext ctxt)
        {
            base.GetObjectData(info, ctxt);
			info.AddValue("SampleBrowserVersion", mVersion);
            info.AddValue("GetElements", mGetElements);
            info.AddValue("GetRepeats", mGetRepeats);
            info.AddValue("GetMethodData", mGetMethodData);

            info.AddValue("Unk", mUnknowns);
            info.AddValue("CalStd", mCalStandards);
            info.AddValue("QC", mQCs);

            info.AddValue("UserNames", mUserNames);
            info.AddValue("FolderNames", mFolderNames);
            info.AddValue("InstNames", mInstNames);
            info.AddValue("MethodNames", mMethodNames);

            info.AddValue("CFR21SamplesOnly", mCFR21SamplesOnly);

            // The date settings are written last through SaveItems and are read back only for
            // version 4 or later. The old date keys are no longer written.
            mDateTimeParams.SaveItems(info);
        }
        #endregion System.Runtime.Serialization.ISerializable Member Functions

        #region Member Properties
        public bool Unknowns
        {
            get
            {
                return mUnknowns;
            }
            set
            {
                mUnknowns = value;
            }
        }
        public bool CalStandards
        {
            get
            {
                return mCalStandards;
            }
            set
            {
                mCalStandards = value;
            }
        }
        public bool QCs
        {
            get
            {
                return mQCs;
            }
            set
            {
                mQCs = value;
            }
        }
        public bool GetElements
        {
            get
            {
                return mGetElements;
            }
            set
            {
                mGetElements = value;
            }
        }
        public bool GetRepeats
        {
            get
            {
                return mGetRepeats;
            }
            set
            {
                mGetRepeats = value;
            }
        }
        public bool GetMethodData
        {
            get
            {
                return mGetMethodData;
            }
            set
            {
                mGetMethodData = value;
            }
        }
        /// <summary>
        /// Returns the stored list itself, so adding names changes the filter directly. Setting the
        /// list to null turns that filter off. The same holds for the other three lists.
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
        public ArrayList FolderList
        {
            get
            {
                return mFolderNames;
            }
            set
            {
                mFolderNames = value;
            }
        }
        public ArrayList InstrumentList
        {
            get
            {
                return mInstNames;
            }
            set
            {
                mInstNames = value;
            }
        }
        public ArrayList MethodList
        {
            get
            {
                return mMethodNames;
            }
            set
            {
                mMethodNames = value;
            }
        }
        public bool CFR21SamplesOnly
        {
            get
            {
                return mCFR21SamplesOnly;
            }
            set
            {
                mCFR21SamplesOnly = value;
            }
        }
        public string ManualWhereList
        {
            get
            {
                return mManualWhereList;
            }
            set
            {
                mManualWhereList = value;
            }
        }
        /// <summary>
        /// Read-only access to the same object, so changes made through it are kept and saved.
        /// </summary>
        public DateTimeParams RefDateTimeParams
        {
            get
            {
                return mDateTimeParams;
            }
        }
        #endregion Member Properties

        #region Member Functions
        /// <summary>
        /// Lets mDateTimeParams compute its range, then copies that range into the base StartDate
        /// and EndDate. The SQL Server browser query binds these two values as its date limits.
        /// </summary>
        public void InitStartEndDates()
        {
            mDateTimeParams.InitStartEndDate();
            StartDate = mDateTimeParams.StartDate;
            EndDate = mDateTimeParams.EndDate;
        }
        /// <summary>
        /// Copies the refresh range only when RefDateTimeRefreshParams exists and its
        /// InitStartEndDate returns true. Otherwise StartDate and EndDate keep their current
        /// values.
        /// </summary>
        public void InitRefreshStartEndDates()
        {
            if (RefDateTimeRefreshParams != null && RefDateTimeRefreshParams.InitStartEndDate() == true)
            {
                StartDate = RefDateTimeRefreshParams.StartDate;
                EndDate = RefDateTimeRefreshParams.EndDate;
            }
        }
        /// <summary>
        /// Serializes the whole object into stream with BinaryFormatter, which calls GetObjectData.
        /// Any SystemException, including serialization failures and exceptions thrown inside
        /// GetObjectData, is rethrown as BSTierException with the original as the inner exception.
        /// The two more specific catches must come before the SystemException catch.
        /// </summary>
        public override void Save(System.IO.Stream stream)
        {
            try
            {
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                formatter.Serialize(stream, this);
            }
            catch (System.Runtime.Serialization.SerializationException ex)
            {
                throw new BSTierException("Failed Saving Session Query params", ex);
            }
            catch (System.Reflection.TargetInvocationException ex)
            {
                throw new BSTierException("Failed Saving Session Query params", ex);
            }
            catch (SystemException ex)
            {
                throw new BSTierException("Failed Saving Session Query Params", ex);
            }
        }
        #endregion Member Functions
    }
}
