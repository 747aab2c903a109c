using System;
using System.Data;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

using Microsoft.Win32;

using Sherpa.SherpaBSTier;
using Sherpa.BSTierInterface;
using Sherpa.DataTierInterface;

using Welbeto.WelbetoExceptions;
using Welbeto.DatabaseTypes;
using Welbeto.TPDataTier;
using Welbeto.TPDBConnection;
using Welbeto.Utilities;


namespace ZenvaVex.Data
{
  /// <summary>
  /// BSTier for LabspeedDemo -- standard Sherpa.
  /// </summary>
  public class BSTSample : BSTier
  {
    /// <summary>
    /// Set only by EstablishProvider; it must also implement IWelbeto for TestConnection.
    /// </summary>
    private IDemo mIDemo = null;
    protected override Provider ProviderRef { get { return (Provider)mIDemo; } }

    // Data getters.
    #region Data Getters...
    private IGetData mIGetDataSample     = null;
    private IGetData mIGetDataElements   = null;
    private IGetData mIGetDataRepeats    = null;
    private IGetData mIGetDataMethod     = null;
    private IGetData mIGetDataLibrary    = null;
    private IGetData mIGetDataUser       = null;
    private IGetData mIGetDataInstrument = null;

    #endregion

    protected ISetupParams mISetupParams;

    // Used by SpeedStandard client to browse samples for processing (statistics, classification, etc.)
    protected InstrumentInfo mInstrumentInfo;

    // ID column name inside Samples table
    protected string mIdColName = "Id";

    // Last Acquired ID or row index - used in Refresh mode
    protected int mRefreshLastID = -1;

    public BSTSample()
    {
      mDeleteEnabled = false;
      mRequeryEnable = true;
      mAppendEnable  = true;
      mRefreshEnable = true;
      mIsNewAddInViews = false;
      mAddInViewAssem  = "WelbetoLabSpeedStandardDemoView";

      // Establish simple standard client info...
      mInstrumentInfo              = new InstrumentInfo();
      mInstrumentInfo.ClientName   = null; // identify this to the StandardClient
      mInstrumentInfo.DatabaseName = "LabSpeedStdDemo";

      mInstrumentInfo.SmplTableName      = "Samples";
      mInstrumentInfo.SmplTableIDColName = "Id";
      mInstrumentInfo.SmplNameColName    = "SampleName";
      mInstrumentInfo.SmplDateTimeColName= "AcquireDate";

      mInstrumentInfo.ElemTableName      = "ElementLines";
      mInstrumentInfo.ElemTableIDColName = "LinesKey";
    }

    /// <summary>
    /// Setup data tier.
    /// </summary>
    protected override void EstablishDataTiers()
    {
      // Getters stay null until EstablishProvider has set mIDemo, so data calls must come after
      // it.
      if (mIDemo != null)
      {
        // Establish data getters for each data table...
        // Each data getter is responsible for requesting and filling up its respective data table.
        mIGetDataSample     = mIDemo.GetSample();
        mIGetDataElements   = mIDemo.GetElements();
        mIGetDataRepeats    = mIDemo.GetRepeats();
        mIGetDataMethod     = mIDemo.GetMethodData();
        mIGetDataLibrary    = mIDemo.GetLibrary();
        mIGetDataUser       = mIDemo.GetDataUser();
        mIGetDataInstrument = mIDemo.GetInstrument();
      }
    }

    /// <summary>
    /// Establish Sherpa setup dialog dependencies.
    /// </summary>
    /// <returns>IBSTierSetup</returns>
    protected override IBSTierSetup InvokeBSTierSetup()
    {
      SampleBrowserDlg setup = new SampleBrowserDlg(this, mISetupParams);
      return setup;
    }

    /// <summary>
    /// Create and load setup params object.
    /// </summary>
    /// <returns></returns>
    protected override ISetupParams EstablishSetupParams()
    {
      SampleBrowserParam setupData = new SampleBrowserParam();
      mISetupParams = setupData;

      return mISetupParams;
    }

    /// <summary>
    /// Retrieve and load setup params object (from file containing serialized params object).
    /// </summary>
    /// <param name="stream">Stream</param>
    /// <returns>ISetupParams</returns>
    protected override ISetupParams EstablishSetupParams(Stream stream)
    {
      SampleBrowserParam setupData = null;
      try
      {
        BinaryFormatter bf = new BinaryFormatter();
        bf.Binder = new SetupParamsBinder(typeof(SampleBrowserParam));
        setupData = (SampleBrowserParam)bf.Deserialize(stream);
        // A null result is reported as the same exception as a failed read, so callers handle one
        // type.
        if (setupData != null)
          mISetupParams = setupData;
        else
          throw new BSTierException("Failed reading Query Parameters");
      }
      catch (SerializationException exc)
      {
        throw new BSTierException("Failed reading Query Parameters", exc);
      }
      catch (TargetInvocationException exc)
      {
        throw new BSTierException("Failed reading Query Parameters", exc);
      }
      catch (SystemException exc)
      {
        throw new BSTierException("Failed reading Query Parameters", exc);
      } 
      return mISetupParams;
    }

    /// <summary>
    /// EstablishDepSessionObjects
    /// </summary>
    protected override void EstablishDepSessionObjects()
    {
      // establish session objects that depend on query setup
    }

    /// <summary>
    /// GetData
    /// </summary>
    /// <returns></returns>
    protected override DataSet GetData()
    {
      DataSet dataSet;
      // Full, Query and Requery start from an empty DataSet; Append and Refresh add to the session
      // DataSet and need one to exist.
      if (mAcquisitionType == AcquisitionType.Full || mAcquisitionType == AcquisitionType.Query ||
                                                      mAcquisitionType == AcquisitionType.Requery)
      {
        dataSet = new DataSet();
      }
      else if (mAcquisitionType == AcquisitionType.Append || mAcquisitionType == AcquisitionType.Refresh)
      {
        // append to existing session data or refresh session data...
        if (mDataSet != null)
          dataSet = mDataSet;
        else 
          throw new BSTierException("Invalid or unsupported Data acquisition request for current Session");
      }
      else
        throw new BSTierException("Invalid or unsupported Data acquisition request for current Session");

      try
      {
        // Get basic required classes...
        mIGetDataSample.GetSessionData(dataSet, mISetupParams);

        // Get additional classes...
        SampleBrowserParam setupParams = (SampleBrowserParam)mISetupParams;

        if (setupParams.GetElements == true)
        {
          mIGetDataElements.GetSessionData(dataSet, mISetupParams);
          AddRelation(dataSet, "Samples", "Id", "ElementLines", "SampleId", "SamplesElementLines", false);
        }

        if (setupParams.GetRepeats == true)
        {
          mIGetDataRepeats.GetSessionData(dataSet, mISetupParams);

          // update index primary keys
          DataTable dataTable = dataSet.Tables["ElementLines"];
          if (dataTable.Columns.Contains("LineKey") == false)
          {
            DataColumn column = new DataColumn();
            column.DataType = Type.GetType("System.Int64"); 
            column.AllowDBNull = false;
            column.ColumnName = "LineKey";
            // Default 0 gives every existing row a key of 0, which the loop below treats as not
            // yet assigned.
            column.DefaultValue = 0;
            dataTable.Columns.Add(column);
          }

          int lineColIndex = dataTable.Columns.IndexOf("LineKey");
          int sampleColIndex = dataTable.Columns.IndexOf("SampleId");
          int lineSampleCols = dataTable.Columns.IndexOf("LineIndex");
          foreach (DataRow dataRow in dataTable.Rows)
          {
            // Unboxing to long needs an Int64 column, which the column added above is; a
            // provider-supplied LineKey of another type fails here.
            long lineKey = (long)dataRow[lineColIndex];
            if (lineKey == 0)
            {
              // These casts need SampleId stored as Int32 and LineIndex as Int16.
              int sampleId = (int)dataRow[sampleColIndex];
              short lineIndex = (short)dataRow[lineSampleCols];
              dataRow[lineColIndex] = sampleId * 1000 + lineIndex;
            }
          }

          dataTable = dataSet.Tables["ResultRepeats"];
          if (dataTable.Columns.Contains("LineKey") == false)
          {
            DataColumn column = new DataColumn();
            column.DataType = Type.GetType("System.Int64"); 
            column.AllowDBNull = false;
            column.ColumnName = "LineKey";
            column.DefaultValue = 0;
            dataTable.Columns.Add(column);
          }

          lineColIndex = dataTable.Columns.IndexOf("LineKey");
          sampleColIndex = dataTable.Columns.IndexOf("SampleId");
          lineSampleCols = dataTable.Columns.IndexOf("LineIndex");
          foreach (DataRow dataRow in dataTable.Rows)
          {
            long lineKey = (long)dataRow[lineColIndex];
            if (lineKey == 0)
            {
              int sampleId = (int)dataRow[sampleColIndex];
              short lineIndex = (short)dataRow[lineSampleCols];
              // Same formula as for ElementLines, so a repeat row gets the same LineKey as its
              // element line and the relation below can match them.
              dataRow[lineColIndex] = sampleId * 1000 + lineIndex;
            }
          }

          // Needs LineKey filled in both tables first. ElementLines is only filled when
          // GetElements is set, so GetRepeats without it finds no ElementLines table.
          AddRelation(dataSet, "ElementLines", "LineKey", "ResultRepeats", "LineKey", "ElementLinesResultRepeats", false);
        }

        if (setupParams.GetMethodData == true)
        {
          mIGetDataMethod.GetSessionData(dataSet, mISetupParams);
          AddRelation(dataSet, "Samples", "MethodId", "Method", "Id", "MethodData", false);
        }

        // Requery leaves the refresh pointer alone; other acquisitions move it to the current last
        // row.
        if (setupParams.IsRefreshNewSamplesState == true && mAcquisitionType != AcquisitionType.Requery)
        {
          // Get current last record and ptr
          DataTable dataTable = new DataTable();
          IGetDataMonitor iGetDataMonitorSample = mIDemo.GetMonitorSample();
          mRefreshLastID = iGetDataMonitorSample.GetLastRow(dataTable, mISetupParams);
        }
      }
      catch (DataTierException exc)
      {
        throw new BSTierException("Failed getting Session Data", exc);
      }

      return dataSet;
    }

    /// <summary>
    /// Establish Data Provider.
    /// <para> At this point the BSTier has a valid connection to the database and a valid database Id.</para>
    /// <para> Any initial database dependent values required for the current database should be set here.</para>
    /// </summary>
    /// <param name="dbCon">DBConnection</param>
    public override void EstablishProvider(DBConnection dbCon)
    {
      mIDemo = ProviderDemo.GetProvider(dbCon);
      if (mIDemo == null)
        throw new BSTierException("Failed to get a valid database provider");
    }

    /// <summary>
    /// GetBrowserData
    /// </summary>
    /// <returns>DataSet</returns>
    public override DataSet GetBrowserData()
    {
      DataSet dataSet = new DataSet();

      try
      {
        // Each getter adds its own tables to the shared DataSet; a failure in any one discards the
        // whole result.
        mIGetDataSample.GetBrowserData(dataSet, mISetupParams);
        mIGetDataLibrary.GetBrowserData(dataSet, mISetupParams);
        mIGetDataUser.GetBrowserData(dataSet, mISetupParams);
        mIGetDataInstrument.GetBrowserData(dataSet, mISetupParams);
        mIGetDataMethod.GetBrowserData(dataSet, mISetupParams);
      }
      catch (DataTierException exc)
      {
        throw new BSTierException("Failed getting Browser Data", exc);
      }

      return dataSet;
    }

    /// <summary>
    /// GetRefreshData
    /// </summary>
    /// <returns></returns>
    protected override DataSet GetRefreshData()
    {
      DataTable dataTable = null;
      IGetDataMonitor iGetDataMonitorSample = mIDemo.GetMonitorSample();
      if (mISetupParams != null)
      {
        SampleBrowserParam setupParams = (SampleBrowserParam)mISetupParams;

        // If not refresh state, then return all samples.
        if (setupParams.IsRefreshNewSamplesState == false)
        {
          // NOTE: While the demo does not take modifications to the samples, need to leave this in anyway, if ever use as template...
          // Always reset for refresh...all current samples in time range...
          setupParams.InitRefreshStartEndDates();

          // Get Browser Data -- all samples in time range...
          DataSet dataSetBrowserData = GetBrowserData();
          dataTable = dataSetBrowserData.Tables["Samples"];
        }
        else  // If refresh state, then append new acquisitions only. 
        {
          // If refreshing, after download to server and immediate fetch to client, no new samples -- recognize by simple check...
          if (mRefreshLastID == -1)
          {
            // initialize...table not used...
            dataTable = new DataTable();
            mRefreshLastID = iGetDataMonitorSample.GetLastRow(dataTable, mISetupParams);
            return null;
          }

          // Get new samples only based on sample ID (or index for HDF5)
          dataTable = new DataTable();
          DataTable dataTableTemp = new DataTable();
          int finalRow = iGetDataMonitorSample.GetLastRow(dataTableTemp, mISetupParams);

          // Reset refresh id to go back a few records, in case last acquire was 
          // not captured before fetching...
          mRefreshLastID -= 3;

          // check if new acquires made since last check...
          if (finalRow > mRefreshLastID)
          {
            // The ID is moved to finalRow only when rows actually came back.
            int rows = iGetDataMonitorSample.GetDataRowRange(dataTable, mISetupParams, mRefreshLastID, finalRow);
            if (rows > 0)
              mRefreshLastID = finalRow;
          }
        }

        // An empty or missing table returns null, the same as no new samples.
        if (dataTable != null && dataTable.Rows.Count > 0)
        {
          // Get list of sample ids...
          setupParams.SampleIDs = AddInUtils.BuildSampleIDList(dataTable, mIdColName);

          if (setupParams.SampleIDs != null && setupParams.SampleIDs.Count > 0)
            return GetData();  // Get the samples
        }
      }
      
      return null;  // no new returned samples based on GetLastRow
    }

    /// <summary>
    /// Refresh setup params: if did not properly refresh in order to check if there 
    /// are new sample id's since last check, re-get refresh id
    /// </summary>
    /// <param name="templateName"></param>
    /// <returns></returns>
    public override bool RefreshSetupParams(string templateName)
    {
      SampleBrowserParam setupParams = (SampleBrowserParam)mISetupParams;
      // Read before the base call so a switch from off to on can be detected afterwards.
      bool bInRefreshState = setupParams.IsRefreshNewSamplesState;

      bool bRet = base.RefreshSetupParams(templateName);
      
      // Get current last record and ptr, which may be different...
      if (bRet == true && setupParams.IsRefreshNewSamplesState == true && bInRefreshState == false)
      {
        DataTable dataTable = new DataTable();
        IGetDataMonitor iGetDataMonitorSample = mIDemo.GetMonitorSample();
        mRefreshLastID = iGetDataMonitorSample.GetLastRow(dataTable, mISetupParams);
      }
      return bRet;
    }

    /// <summary>
    /// GetProviderList
    /// </summary>
    /// <returns>ProviderType[]</returns>
    public override ProviderType[] GetProviderList()
    {
      // Only one provider type is offered for this tier.
      ProviderType[] providers = new ProviderType[1];
      providers[0] = ProviderType.DemoOracleTest;
      return providers;
    }

    /// <summary>
    /// Test database connection
    /// </summary>
    public override void TestConnection()
    {
      // cast interface from mIDemo
      IGenPurpose iGenPurpose = ((IWelbeto)mIDemo).GetGenPurpose();

      try
      {
        iGenPurpose.TestConnection();
      }
      catch (DataTierException exc)
      {
        // Only the message is passed on; the original exception is not attached.
        throw new BSTierException(exc.Message);
      }
    }
  }
}
