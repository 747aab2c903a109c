/*
 * Implements a business tier for a sample browser limited to 21 CFR samples, with a separate path
 * for recording and checking 21 CFR signatures. EstablishProvider stores the provider in mIDemo,
 * and the other setup methods use it. EstablishDataTiers fetches the data access objects from it,
 * and EstablishDepSessionObjects loads the current user through it. GetData then fills one DataSet
 * with samples and their signatures, plus element lines, repeats and method data when the setup
 * parameters ask for them, and links the tables with relations. The ICfr21BSTier methods save
 * signatures under the loaded user and validate samples through the sample data object.
 */
using System;
using System.Data;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Reflection;
using System.Windows.Forms;

using Welbeto.Security;
using Welbeto.DatabaseTypes;
using Welbeto.WelbetoExceptions;
using Welbeto.Utilities;
using Welbeto.TPDBConnection;
using Welbeto.TPDataTier;
using Welbeto.TPBSTSecurity;
using Sherpa.DataTierInterface;
using Sherpa.BSTierInterface;
using Sherpa.SherpaBSTier;

namespace ZenvaVex.Data
{
	public class BST21CFR : BSTier, ICfr21BSTier
	{
		/// <summary>
		/// Provider set by EstablishProvider; every data access object below is obtained from it,
		/// and it is cast to Provider or IWelbeto where needed.
		/// </summary>
		private IDemo		mIDemo;
		private IValidateData mIValidateData;
		/// <summary>
		/// Each IGetData field stays null until EstablishDataTiers runs with a provider present.
		/// </summary>
		private IGetData	mIGetDataSample;
		private IGetData	mIGetDataElements;
		private IGetData	mIGetDataRepeats;
		private IGetData	mIGetDataMethod;
		private IGetData	mIGetDataLibrary;
		private IGetData	mIGetDataUser;
		private IGetData	mIGetDataInstrument;
		private IGetData	mIGetData21CFR;
		private ICFR21		mIGetSave21CFR;
		
		private BSTUser		mBstUser;
		private User mUser;
		/// <summary>
		/// Set to a fixed 5 when the user is loaded, and returned by Get21CFRPasswordAttempts.
		/// </summary>
		private int mMaxPasswordAttempts;
		
		private ISetupParams	mISetupParams;
		
		public BST21CFR ()
		{
			mRequeryEnable = true;
			
			mIsNewAddInViews = false;
			mAddInViewAssem = "WelbetoLabSpeedStandardDemoView";
		}
		
		protected override Provider ProviderRef
		{
			get
			{
				// Null until EstablishProvider succeeds; the cast throws if the provider object is
				// not a Provider.
				return (Provider) mIDemo;
			}
		}

		public User UserInfo
		{
			get
			{
				return mUser;
			}
		}


		protected override ISetupParams EstablishSetupParams ()
		{
			SampleBrowserParam sampleBrowserParam = new SampleBrowserParam ();
			// Freshly built parameters always restrict the browser to 21 CFR samples.
			sampleBrowserParam.CFR21SamplesOnly = true;
			mISetupParams = sampleBrowserParam;
			
			return mISetupParams;
		}

		protected override ISetupParams EstablishSetupParams ( Stream stream )
		{
			SampleBrowserParam sampleBrowserParam = null;
			
			try {
				BinaryFormatter formatter = new BinaryFormatter ();
				// The result is cast to SampleBrowserParam, so a stream holding another type fails
				// with an InvalidCastException, which the SystemException handler below wraps.
				formatter.Binder = new SetupParamsBinder ( typeof ( SampleBrowserParam ) );
				sampleBrowserParam = ( SampleBrowserParam ) formatter.Deserialize ( stream );
				
				if ( sampleBrowserParam != null ) {
					// The flag is forced on whatever value was stored in the stream.
					sampleBrowserParam.CFR21SamplesOnly = true;
					mISetupParams = sampleBrowserParam;
				} else {
					throw new BSTierException ( "Failed reading Query Parameters" );
				}
			} catch ( SerializationException e ) {
				// Every failure gets the same message; the inner exception keeps the real cause.
				throw new BSTierException ( "Failed reading Query Parameters", e);
			} catch( TargetInvocationException e ) {
				throw new BSTierException ( "Failed reading Query Parameters", e );
			} catch ( SystemException e ) {
				throw new BSTierException ( "Failed reading Query Parameters", e );
			}
			
			return mISetupParams;
		}

		protected override void EstablishDataTiers()
		{
			if (mIDemo != null)
			{
				mIGetDataSample = mIDemo.GetSample();
				mIGetDataElements = mIDemo.GetElements();
				mIGetDataRepeats = mIDemo.GetRepeats();
				mIGetDataMethod = mIDemo.GetMethodData();
				mIGetDataLibrary = mIDemo.GetLibrary();
				mIGetDataUser	= mIDemo.GetDataUser();
				mIGetDataInstrument = mIDemo.GetInstrument();
				mIGetDataSample = mIDemo.GetSample();
				// The sample data object must also implement IValidateData, or this cast throws;
				// Validate21CFRData relies on it.
				mIValidateData = (IValidateData) mIGetDataSample;
				mIGetData21CFR = mIDemo.GetData21CFR();
				mIGetSave21CFR = mIDemo.Get21CFR();
			}
		}

		protected override void EstablishDepSessionObjects ()
		{
			try
			{
				String sUserName = Utils.Username;
				// mUser.UserID is later checked against -1 by Save21CFRData to tell whether the
				// user was found.
				mUser = new User ( true );
				mBstUser = new BSTUser ( (Provider) mIDemo, null );
				mBstUser.LoadUser(mUser, sUserName);

				mMaxPasswordAttempts = 5;
			}			
			catch (Welbeto.TPDataTier.DataTierException e)
			{
				throw new BSTierException("Failed getting User Data", e);
			}
			catch( SystemException e )
			{
				throw new BSTierException("Failed getting User Data", e);
			}
		}

		protected override IBSTierSetup InvokeBSTierSetup() 
		{	
			// The dialog receives this tier and the current parameters object, not a copy made
			// here.
			IBSTierSetup sampleBrowserSetup = new SampleBrowserDlg ( this, mISetupParams );
			
			return sampleBrowserSetup;
		}
		
		protected override DataSet GetData ()
		{
			DataSet ds = new DataSet ();
			
			try 
			{
				// Both tables must be filled before the Samples-to-signature relation can be
				// added.
				mIGetDataSample.GetSessionData ( ds, mISetupParams );
				mIGetData21CFR.GetSessionData ( ds, mISetupParams );
				AddRelation ( ds, "Samples", "Id", "21CFR_Signature", "SampleID", "21CFRSignatureData", false );
				
				SampleBrowserParam sampleBrowserParam = ( SampleBrowserParam ) mISetupParams;
				
				if ( sampleBrowserParam.GetElements ) 
				{
					mIGetDataElements.GetSessionData ( ds, mISetupParams );					
					AddRelation ( ds, "Samples", "Id", "ElementLines", "SampleId", "SamplesElementLines", false );	
				}
				
				if ( sampleBrowserParam.GetRepeats ) {
					mIGetDataRepeats.GetSessionData(ds, mISetupParams);
					
					int iLineKeyColumnIndex;
					int iSampleIdColumnIndex;
					int iLineIndexColumnIndex;
					
					// This branch reads the ElementLines table and assumes it is already in the
					// DataSet.
					DataTable dtElementLines = ds.Tables [ "ElementLines" ];
					
					//add line key column to use in relation
					if ( !dtElementLines.Columns.Contains("LineKey") )
					{
						DataColumn newColumn = new DataColumn();
						newColumn.DataType = System.Type.GetType("System.Int64");
						newColumn.AllowDBNull = false;
						newColumn.ColumnName = "LineKey";
						newColumn.DefaultValue = 0;
						dtElementLines.Columns.Add(newColumn);
					}
					
					//key column value is composed of the corr. sample's id plus line index
					iLineKeyColumnIndex = dtElementLines.Columns.IndexOf("LineKey");
					iSampleIdColumnIndex = dtElementLines.Columns.IndexOf("SampleId");
					iLineIndexColumnIndex = dtElementLines.Columns.IndexOf("LineIndex");
					 
					foreach (DataRow row in dtElementLines.Rows)
					{
						// Only rows still holding the default 0 get a key, so rows keyed on an
						// earlier pass keep theirs. For SampleId 42 and LineIndex 7 the key is 42
						// * 1000 + 7 = 42007. Keys stay distinct per sample while LineIndex is
						// below 1000. The unboxing casts require SampleId stored as Int32 and
						// LineIndex as Int16.
						if ((long)row[iLineKeyColumnIndex] == 0)
						{
							row[iLineKeyColumnIndex] = (int)row[iSampleIdColumnIndex] * 1000 + (short)row[iLineIndexColumnIndex];
						}
					}
					
					// ResultRepeats gets the same composite key, so each repeat row matches its
					// element line in the relation below.
					DataTable dtResultRepeats = ds.Tables[ "ResultRepeats" ];
					
					if ( !dtResultRepeats.Columns.Contains("LineKey") ) 
					{
						DataColumn newColumn = new DataColumn();
						newColumn.DataType = System.Type.GetType("System.Int64");
						newColumn.AllowDBNull = false;
						newColumn.ColumnName = "LineKey";
						newColumn.DefaultValue = 0;
						dtResultRepeats.Columns.Add(newColumn);
					}
					
					iLineKeyColumnIndex = dtResultRepeats.Columns.IndexOf("LineKey");
					iSampleIdColumnIndex = dtResultRepeats.Columns.IndexOf("SampleId");
					iLineIndexColumnIndex = dtResultRepeats.Columns.IndexOf("LineIndex");
					
					foreach (DataRow row in dtResultRepeats.Rows)
					{
						if ((long)row[iLineKeyColumnIndex] == 0)
						{
							row[iLineKeyColumnIndex] = (int)row[iSampleIdColumnIndex] * 1000 + (short)row[iLineIndexColumnIndex];
						}
					}
					
					//actually add relation
					AddRelation ( ds, "ElementLines", "LineKey", "ResultRepeats", "LineKey", "ElementLinesResultRepeats", false );
				}
				
				if (sampleBrowserParam.GetMethodData) 
				{
					mIGetDataMethod.GetSessionData (ds, mISetupParams );
					// Links each sample's MethodId to the matching Method row's Id.
					AddRelation ( ds, "Samples", "MethodId", "Method", "Id", "MethodData", false );
				}
			}	
			catch ( DataTierException e ) 
			{
				throw new BSTierException ( "Failed getting Session Data", e );
			}
			
			return ds;
		}

		public override void EstablishConParam ( DBConnection dbCon )
		{
			// Only OleDb connections whose settings come from the registry are filled in here; any
			// other connection is left unchanged.
			if ( dbCon.ConnectionHandler.Equals ( SourceHandler.SourceFromRegistry ) && dbCon.ProvType.Equals ( ProviderType.OleDb )) 
			{
				try
				{
					DBRegistry.InitDBConnFromRegistry ( dbCon );
				} 
				catch (BSTierException e) 
				{
					throw new BSTierException ( "Failed to establish database connection parameters", "Possible Causes: Invalid Client selection for this Template or the Database Connection info needs to be supplied by the Instrument Application" , e );
				}
			}
		}

		public override void EstablishProvider ( DBConnection dbCon )
		{	
			mIDemo = ProviderDemo.GetProvider ( dbCon );
			
			if ( mIDemo == null )
			{
				// A null provider stops setup here, before any method that casts mIDemo.
				throw new BSTierException ( "Failed to get a valid database provider" );
			}
		}

		/// <summary>
		/// Save 21CFR data
		/// </summary>
		public void Save21CFRData ( CFR21 cfr21, int sampleID )
		{
			int iUserId = mUser.UserID;
			int newId = -1;

			try
			{
				if (iUserId == -1)
				{
					// A UserID of -1 means the user was not found when loaded, so no signature is
					// attributed.
					throw new BSTierException("Failed to Save or find User information");
				}

				BSTCFR21 bstCFR21 = new BSTCFR21((Provider) mIDemo, cfr21);
				// Save CFR21 data for the client
				newId = bstCFR21.SaveCFR21Signature(sampleID, iUserId);


				// SaveCFR21Signature returns -1 on failure. On success, the new id is used to
				// append the saved record to mDataSet, which requires the 21 CFR data object to be
				// a CFR21DataAccess.
				if (newId == -1)
				{
					throw new BSTierException("Failed Saving 21 CFR signature to database");
				}

				((CFR21DataAccess)mIGetData21CFR).AppendNewRecord(mDataSet, newId);

			}
			catch (DataTierException e)
			{
				throw new BSTierException("Failed Saving 21 CFR signature to database", e);
			}
			catch (SystemException e)
			{
				throw new BSTierException("Failed Saving 21 CFR signature to database", e);
			}
		}

		/// <summary>
		/// Returns the ICfr21BSTier interface.
		/// </summary>
		public override ICfr21BSTier GetCfr21BSTier()
		{
			ICfr21BSTier ret = null;
			
			// Signatures are offered only when the data came from the database; otherwise the
			// caller gets an exception, not null.
			if ( this.BSTierInfoRef.OriginalStorageType.Equals ( StorageType.StorageIsDatabase ) )
			{
				ret = this;
			}
			else
			{
				throw new BSTierException ("You can not add 21 CFR signatures while disconnected from the database");
			}
			
			return ret;
		}

		/// <summary>
		/// Returns the logged in <see cref="User"/>.
		/// </summary>
		public Welbeto.Security.User Get21CFRUser()
		{
			return mUser;
		}

		/// <summary>
		/// Returns the maximum number of password attempts that is allowed for this BSTier.
		/// </summary>
		public int Get21CFRPasswordAttempts()
		{
			// Always 5 once EstablishDepSessionObjects has run, and 0 before.
			return mMaxPasswordAttempts;
		}

		/// <summary>
		/// Validates 21 CFR data.
		/// </summary>
		/// <param name="sampleID">Id of the sample to validate.</param>
		/// <returns>True if data satisfies the 21 CFR validation, false otherwise.</returns>
		public bool Validate21CFRData(int sampleID)
		{
			bool ret = false;
			try
			{
				// Delegates to the sample data object, cast to IValidateData in
				// EstablishDataTiers.
				ret = mIValidateData.ValidateData(sampleID);
			}
			catch (DataTierException e)
			{
				throw new BSTierException ("Failed Validating 21 CFR data", e);
			}
			return ret;
		}

		public override DataSet GetBrowserData()
		{    
			DataSet dsBrowserLookUpTables = new DataSet ();
			
			try 
			{
				// Each data object adds its own lookup tables to the same DataSet.
				mIGetDataSample.GetBrowserData ( dsBrowserLookUpTables, mISetupParams );
				mIGetDataLibrary.GetBrowserData ( dsBrowserLookUpTables, mISetupParams );
				mIGetDataUser.GetBrowserData(dsBrowserLookUpTables, mISetupParams);
				mIGetDataInstrument.GetBrowserData ( dsBrowserLookUpTables, mISetupParams );
				mIGetDataMethod.GetBrowserData(dsBrowserLookUpTables, mISetupParams);
			}	
			catch ( DataTierException e ) 
			{
				throw new BSTierException ( "Failed getting Browser Data", e );
			}

			return dsBrowserLookUpTables;
		}

		public override ProviderType[] GetProviderList() 
		{			
			// OleDb is the only provider type offered, matching the OleDb check in
			// EstablishConParam.
			ProviderType[] providerTypes = new ProviderType[1];
			providerTypes[0] = ProviderType.OleDb;	
			return providerTypes;
		}

		public override bool HasAddinConnectionHandler()
		{
			return true;
		}

		public override void TestConnection() 
		{		
			// The provider must also implement IWelbeto; the general-purpose object performs the
			// test, and a DataTierException is rethrown with only its message.
			IGenPurpose iGenPurpose = ((IWelbeto) mIDemo).GetGenPurpose();

			try 
			{
				iGenPurpose.TestConnection();
			}
			catch ( DataTierException e ) 
			{
				// Could not initialize connection
				throw new BSTierException ( e.Message );
			} 
		}
		
	}
}
