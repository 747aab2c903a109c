// Stand-in for the host's BSTier base: the members the add-in tiers override and use, and the few
// public calls with which the host runs them, in the host's order. Not the host itself.
using System;
using System.Collections;
using System.Data;
using System.IO;
using Sherpa.BSTierInterface;
using Sherpa.DataTierInterface;
using Welbeto.DatabaseTypes;
using Welbeto.TPDataTier;
using Welbeto.TPDBConnection;

namespace Sherpa.SherpaBSTier
{
	public class BSTierInfo
	{
		public StorageType OriginalStorageType = StorageType.StorageIsFile;
	}

	public class AddInUtils
	{
		/// <summary>The values of column colName, one a row.</summary>
		public static ArrayList BuildSampleIDList(DataTable table, string colName)
		{
			ArrayList ids = new ArrayList();
			foreach (DataRow row in table.Rows)
				ids.Add(row[colName]);
			return ids;
		}
	}

	public abstract class BSTier
	{
		protected bool mRequeryEnable, mDeleteEnabled, mAppendEnable, mRefreshEnable, mIsNewAddInViews;
		protected string mAddInViewAssem;
		protected AcquisitionType mAcquisitionType;
		protected DataSet mDataSet;
		private BSTierInfo mBSTierInfo = new BSTierInfo();
		private ISetupParams mSetupParams;
		private bool mRefreshNewSamples;

		protected abstract Provider ProviderRef { get; }
		public BSTierInfo BSTierInfoRef { get { return mBSTierInfo; } }
		public string AddInViewAssembly { get { return mAddInViewAssem; } }
		public DataSet DataSetRef { get { return mDataSet; } }

		public virtual void EstablishConParam(DBConnection dbCon) { }
		public abstract void EstablishProvider(DBConnection dbCon);
		protected abstract void EstablishDataTiers();
		protected abstract ISetupParams EstablishSetupParams();
		protected abstract ISetupParams EstablishSetupParams(Stream stream);
		protected abstract IBSTierSetup InvokeBSTierSetup();
		protected abstract void EstablishDepSessionObjects();
		protected abstract DataSet GetData();
		protected virtual DataSet GetRefreshData() { return null; }
		public abstract DataSet GetBrowserData();
		public abstract ProviderType[] GetProviderList();
		public abstract void TestConnection();
		public virtual bool HasAddinConnectionHandler() { return false; }
		public virtual ICfr21BSTier GetCfr21BSTier() { return null; }

		/// <summary>Hands the host's refresh setting to the setup params; true when there are some.</summary>
		public virtual bool RefreshSetupParams(string templateName)
		{
			BrowserParam browserParam = mSetupParams as BrowserParam;
			if (browserParam != null)
				browserParam.IsRefreshNewSamplesState = mRefreshNewSamples;
			return browserParam != null;
		}

		/// <summary>Relates two tables once, without constraints.</summary>
		protected void AddRelation(DataSet dataSet, string parentTable, string parentCol, string childTable, string childCol, string name, bool createConstraints)
		{
			if (!dataSet.Relations.Contains(name))
				dataSet.Relations.Add(name, dataSet.Tables[parentTable].Columns[parentCol], dataSet.Tables[childTable].Columns[childCol], createConstraints);
		}

		#region Host calls
		public void Connect(DBConnection dbCon)
		{
			EstablishConParam(dbCon);
			EstablishProvider(dbCon);
			EstablishDataTiers();
			mBSTierInfo.OriginalStorageType = StorageType.StorageIsDatabase;
		}

		public ISetupParams NewSetupParams() { return mSetupParams = EstablishSetupParams(); }

		public ISetupParams LoadSetupParams(Stream stream) { return mSetupParams = EstablishSetupParams(stream); }

		/// <summary>The host's "Refresh new samples" setting, handed on through the tier's RefreshSetupParams.</summary>
		public bool SetRefreshNewSamples(bool refreshNewSamples, string templateName)
		{
			mRefreshNewSamples = refreshNewSamples;
			return RefreshSetupParams(templateName);
		}

		public IBSTierSetup Setup() { return InvokeBSTierSetup(); }

		public DataSet Acquire(AcquisitionType acquisitionType)
		{
			mAcquisitionType = acquisitionType;
			EstablishDepSessionObjects();
			mDataSet = GetData();
			return mDataSet;
		}

		/// <summary>Merges what the tier's refresh returns into the session data.</summary>
		public DataSet Refresh()
		{
			mAcquisitionType = AcquisitionType.Refresh;
			DataSet dataSet = GetRefreshData();
			if (dataSet != null && dataSet != mDataSet)
				mDataSet.Merge(dataSet);
			return mDataSet;
		}
		#endregion
	}
}
