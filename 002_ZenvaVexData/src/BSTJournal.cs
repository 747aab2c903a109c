/*
 * Business tier for browsing the demo journal. EstablishProvider picks the demo provider for the
 * connection. EstablishDataTiers then takes the journal and user getters from it, and
 * EstablishSetupParams makes or reads the JournalBrowserParam that every query receives.
 * GetBrowserData and GetData each fill a new DataSet, journal getter first and user getter second,
 * and turn a DataTierException into a BSTierException. EstablishDataTiers does nothing while
 * mIDemo is null, so it must run after EstablishProvider; otherwise both getters stay null and the
 * data calls fail with a NullReferenceException, which the catch does not cover.
 */
using System;
using System.Data;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

using Sherpa.SherpaBSTier;
using Sherpa.BSTierInterface;
using Sherpa.DataTierInterface;

using Welbeto.WelbetoExceptions;
using Welbeto.DatabaseTypes;
using Welbeto.TPDataTier;
using Welbeto.TPDBConnection;

namespace ZenvaVex.Data
{
  /// <summary>
  /// BSTier for browsing the journal of the demo database.
  /// </summary>
  public class BSTJournal : BSTier
  {
    /// <summary>
    /// Null until EstablishProvider runs. The cast in ProviderRef holds because every object
    /// GetProvider returns derives from ProviderDemo, which is a Provider.
    /// </summary>
    private IDemo mIDemo = null;
    protected override Provider ProviderRef { get { return (Provider)mIDemo; } }

    private IGetData mIGetDataJournal = null;
    private IGetData mIGetDataUser    = null;

    protected ISetupParams mISetupParams;

    public BSTJournal()
    {
      mDeleteEnabled = false;
      mRequeryEnable = true;
      mAppendEnable  = false;
      mRefreshEnable = false;
      mIsNewAddInViews = false;
      mAddInViewAssem  = "WelbetoLabSpeedStandardDemoView";
    }

    protected override void EstablishDataTiers()
    {
      if (mIDemo != null)
      {
        mIGetDataJournal = mIDemo.GetJournal();
        mIGetDataUser    = mIDemo.GetDataUser();
      }
    }

    protected override IBSTierSetup InvokeBSTierSetup()
    {
      return new JournalBrowserDlg(this, mISetupParams);
    }

    protected override ISetupParams EstablishSetupParams()
    {
      mISetupParams = new JournalBrowserParam();
      return mISetupParams;
    }

    protected override ISetupParams EstablishSetupParams(Stream stream)
    {
      try
      {
        // Any exception while reading or casting the stream becomes a BSTierException that keeps
        // the original as its inner exception.
        mISetupParams = (JournalBrowserParam)new BinaryFormatter { Binder = new SetupParamsBinder(typeof(JournalBrowserParam)) }.Deserialize(stream);
      }
      catch (Exception exc)
      {
        throw new BSTierException("Failed reading Query Parameters", exc);
      }
      return mISetupParams;
    }

    protected override void EstablishDepSessionObjects()
    {
    }

    protected override DataSet GetData()
    {
      DataSet dataSet = new DataSet();
      try
      {
        mIGetDataJournal.GetSessionData(dataSet, mISetupParams);
        // Both getters write into the same DataSet with the same params. The journal getters
        // answer a session request with the browser query, so the session and browser data come
        // out alike here.
        mIGetDataUser.GetSessionData(dataSet, mISetupParams);
      }
      catch (DataTierException exc)
      {
        throw new BSTierException("Failed getting Session Data", exc);
      }
      return dataSet;
    }

    public override void EstablishProvider(DBConnection dbCon)
    {
      mIDemo = ProviderDemo.GetProvider(dbCon);
      if (mIDemo == null)
        throw new BSTierException("Failed to get a valid database provider");
    }

    public override DataSet GetBrowserData()
    {
      DataSet dataSet = new DataSet();
      try
      {
        mIGetDataJournal.GetBrowserData(dataSet, mISetupParams);
        mIGetDataUser.GetBrowserData(dataSet, mISetupParams);
      }
      catch (DataTierException exc)
      {
        throw new BSTierException("Failed getting Browser Data", exc);
      }
      return dataSet;
    }

    public override ProviderType[] GetProviderList()
    {
      // These are the only two types for which ProviderDemo.GetProvider returns a provider; every
      // other type gives null there, and EstablishProvider then throws.
      return new ProviderType[] { ProviderType.OleDb, ProviderType.DemoOracleTest };
    }

    public override void TestConnection()
    {
      try
      {
        ((IWelbeto)mIDemo).GetGenPurpose().TestConnection();
      }
      catch (DataTierException exc)
      {
        throw new BSTierException(exc.Message);
      }
    }
  }
}
