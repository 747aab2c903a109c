using System;
using Sherpa.DataTierInterface;
using Welbeto.TPDataTier;

namespace ZenvaVex.Data
{
	/// <summary>
	/// The demo database's data getters, one a table.
	/// </summary>
	public interface IDemo
	{
		IGetData GetSample();
		IGetData GetElements();
		IGetData GetRepeats();
		IGetData GetMethodData();
		IGetData GetLibrary();
		IGetData GetDataUser();
		IGetData GetInstrument();
		IGetData GetJournal();
		IGetData GetData21CFR();
		ICFR21 Get21CFR();
		IGetDataMonitor GetMonitorSample();
	}
}
