/*
 * SQL Server side of the demo data, built like the Access provider. A single SqlConnection made
 * from the connection string is shared by every getter this provider creates, and
 * ProviderDemo.GetProvider returns this provider for ProviderType.DemoOracleTest. The two
 * signature getters return null, so callers must check for null before they use signatures with
 * this provider.
 */
using System;
using System.Data.SqlClient;
using Sherpa.DataTierInterface;
using Welbeto.TPDataTier;
using Welbeto.TPDBConnection;

namespace ZenvaVex.Data
{
	/// <summary>
	/// Getters of the SQL Server demo database. It keeps no 21 CFR signatures.
	/// </summary>
	public class ProviderDemoSQL : ProviderDemo
	{
		/// <summary>
		/// Created once for each provider and shared by every getter it makes.
		/// </summary>
		private SqlConnection mConnection;

		public ProviderDemoSQL(DBConnection dbCon): base(dbCon)
		{
			mConnection = new SqlConnection(dbCon.ConnectionString);
		}

		public override IGetData GetSample() { return new SampleSQL(mConnection); }
		public override IGetData GetElements() { return new ElementsSQL(mConnection); }
		public override IGetData GetRepeats() { return new RepeatsSQL(mConnection); }
		public override IGetData GetMethodData() { return new MethodDataSQL(mConnection); }
		public override IGetData GetLibrary() { return new LibrarySQL(mConnection); }
		public override IGetData GetDataUser() { return new UserSQL(mConnection); }
		public override IGetData GetInstrument() { return new InstrumentSQL(mConnection); }
		public override IGetData GetJournal() { return new JournalSQL(mConnection); }
		public override IGetData GetData21CFR() { return null; }
		public override ICFR21 Get21CFR() { return null; }
		public override IGetDataMonitor GetMonitorSample() { return new SQLMonitorSample(mConnection); }
	}
}
