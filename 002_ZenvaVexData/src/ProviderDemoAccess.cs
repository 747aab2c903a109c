/*
 * Access side of the demo data. The constructor makes a single OleDbConnection from the connection
 * string without opening it, and every getter hands that same connection to a new getter object.
 * Get21CFR and GetData21CFR each build their own CFR21DataAccess, so the signature saver and the
 * signature loader are separate objects on one connection.
 */
extern alias jet;
using System;
using jet::System.Data.OleDb;
using Sherpa.DataTierInterface;
using Welbeto.TPDataTier;
using Welbeto.TPDBConnection;

namespace ZenvaVex.Data
{
	/// <summary>
	/// Getters of the Access demo database.
	/// </summary>
	public class ProviderDemoAccess : ProviderDemo
	{
		/// <summary>
		/// Created once for each provider and shared by every getter it makes.
		/// </summary>
		private OleDbConnection mConnection;

		public ProviderDemoAccess(DBConnection dbCon): base(dbCon)
		{
			mConnection = new OleDbConnection(dbCon.ConnectionString);
		}

		public override IGetData GetSample() { return new SampleAccess(mConnection); }
		public override IGetData GetElements() { return new ElementsAccess(mConnection); }
		public override IGetData GetRepeats() { return new RepeatsAccess(mConnection); }
		public override IGetData GetMethodData() { return new MethodDataAccess(mConnection); }
		public override IGetData GetLibrary() { return new LibraryAccess(mConnection); }
		public override IGetData GetDataUser() { return new UserAccess(mConnection); }
		public override IGetData GetInstrument() { return new InstrumentAccess(mConnection); }
		public override IGetData GetJournal() { return new JournalAccess(mConnection); }
		public override IGetData GetData21CFR() { return new CFR21DataAccess(mConnection); }
		public override ICFR21 Get21CFR() { return new CFR21DataAccess(mConnection); }
		public override IGetDataMonitor GetMonitorSample() { return new AccessMonitorSample(mConnection); }
	}
}
