using System;
using Sherpa.DataTierInterface;
using Welbeto.DatabaseTypes;
using Welbeto.TPDataTier;
using Welbeto.TPDBConnection;

namespace ZenvaVex.Data
{
	/// <summary>
	/// Provider of the demo database getters: Access through OleDb, or SQL Server.
	/// </summary>
	public abstract class ProviderDemo : Provider, IDemo
	{
		protected ProviderDemo(DBConnection dbCon): base(dbCon)
		{
		}

		/// <summary>
		/// The provider for the connection's provider type; null for a type the demo does not know.
		/// </summary>
		public static ProviderDemo GetProvider(DBConnection dbCon)
		{
			switch (dbCon.ProvType)
			{
				case ProviderType.OleDb:
					return new ProviderDemoAccess(dbCon);
				case ProviderType.DemoOracleTest:
					return new ProviderDemoSQL(dbCon);
				default:
					return null;
			}
		}

		public abstract IGetData GetSample();
		public abstract IGetData GetElements();
		public abstract IGetData GetRepeats();
		public abstract IGetData GetMethodData();
		public abstract IGetData GetLibrary();
		public abstract IGetData GetInstrument();
		public abstract IGetData GetJournal();
		public abstract IGetData GetData21CFR();
		public abstract IGetDataMonitor GetMonitorSample();
	}
}
