/*
 * Tests the sample tier's queries against both demo scripts. The tests cover date range and type
 * filters with their element lines, repeats and methods, and the browser choice tables. They also
 * cover a missing database, refreshing only new samples, and how an empty type choice differs
 * between providers. The rest check ids overriding filters, several list filters at once, and the
 * Access monitor's row count and range. Connect creates the database and the params, and each test
 * edits those params in place before querying.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;
using Sherpa.BSTierInterface;
using Sherpa.DataTierInterface;
using Welbeto.WelbetoExceptions;
using Xunit;
using ZenvaVex.Data;

namespace ZenvaVex.Tests
{
	public class SampleDataTests
	{
		private static BSTSample Connect(string script, out SampleBrowserParam param, out string file)
		{
			BSTSample tier = DemoDb.Connect<BSTSample>(script, out file);
			param = (SampleBrowserParam)tier.NewSetupParams();
			return tier;
		}

		/// <summary>
		/// Reads one column from every row in row order, giving boxed values that the tests compare
		/// with arrays of boxed values.
		/// </summary>
		public static object[] Column(DataTable table, string column)
		{
			return table.Rows.Cast<DataRow>().Select(r => r[column]).ToArray();
		}

		[Theory]
		[InlineData(DemoDb.Access)]
		[InlineData(DemoDb.Sql)]
		public void SamplesOfADateRangeAndTypeComeWithTheirLinesRepeatsAndMethods(string script)
		{
			SampleBrowserParam param;
			string file;
			BSTSample tier = Connect(script, out param, out file);
			param.QCs = param.CalStandards = false;
			param.GetMethodData = true;
			param.RefDateTimeParams.Select = DateSelect.Range;
			// The window runs from 4.5 to 2.5 days ago in UTC. With QCs and CalStandards off, it
			// selects three unknowns.
			param.RefDateTimeParams.StartDate = DateTime.UtcNow.AddDays(-4.5);
			param.RefDateTimeParams.EndDate = DateTime.UtcNow.AddDays(-2.5);
			param.InitStartEndDates();

			DataSet ds = tier.Acquire(AcquisitionType.Query);

			DataTable samples = ds.Tables["Samples"];
			Assert.Equal(new object[] { "River 12", "River 13", "Tap 7" }, Column(samples, "SampleName"));
			// Each of the three samples has 2 element lines with 3 repeats each, which gives 6
			// lines and 18 repeats.
			Assert.Equal(6, ds.Tables["ElementLines"].Rows.Count);
			Assert.Equal(18, ds.Tables["ResultRepeats"].Rows.Count);
			foreach (DataRow sample in samples.Rows)
			{
				DataRow[] lines = sample.GetChildRows("SamplesElementLines");
				Assert.Equal(2, lines.Length);
				Assert.All(lines, line => Assert.Equal(3, line.GetChildRows("ElementLinesResultRepeats").Length));
				// Every sample has exactly one MethodData child row, and its Method matches the
				// sample's own.
				Assert.Equal(sample["Method"], sample.GetChildRows("MethodData").Single()["Method"]);
			}
		}

		[Theory]
		[InlineData(DemoDb.Access)]
		[InlineData(DemoDb.Sql)]
		public void BrowserDataHoldsTheSamplesAndTheirChoices(string script)
		{
			SampleBrowserParam param;
			string file;
			DataSet ds = Connect(script, out param, out file).GetBrowserData();

			// The tables come in this order: the samples, then the choice lists for folders
			// (Library), users, instruments and methods.
			Assert.Equal(new[] { "Samples", "Library", "Users", "Instruments", "Method" }, ds.Tables.Cast<DataTable>().Select(t => t.TableName));
			Assert.Equal(8, ds.Tables["Samples"].Rows.Count);
			// The Users table is read by its first column, whatever that column is named.
			Assert.Equal(new object[] { "analyst", "supervisor" }, Column(ds.Tables["Users"], ds.Tables["Users"].Columns[0].ColumnName));
			Assert.Equal(new object[] { "Research", "Routine" }, Column(ds.Tables["Library"], "Name"));
		}

		[Fact]
		public void TestConnectionFailsForAMissingDatabase()
		{
			BSTSample tier = new BSTSample();
			string missing = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid() + ".db");
			tier.Connect(DemoDb.Connection(DemoDb.Access, missing));
			Assert.Throws<BSTierException>(() => tier.TestConnection());
			// Testing the connection must not create a database file at the missing path.
			Assert.False(System.IO.File.Exists(missing));
		}

		[Theory]
		[InlineData(DemoDb.Access)]
		[InlineData(DemoDb.Sql)]
		public void RefreshOfNewSamplesFetchesOnlyTheNewestAndMergesThem(string script)
		{
			SampleBrowserParam param;
			string file;
			BSTSample tier = Connect(script, out param, out file);
			// In the refresh state with ICP-1 chosen, Refresh fetches only samples newer than
			// those already held.
			param.IsRefreshNewSamplesState = true;
			param.InstrumentList.Add("ICP-1");
			tier.Acquire(AcquisitionType.Query);
			Assert.Null(tier.Refresh().Tables["Samples"].Rows.Find(10));

			// Samples 10 and 11 differ only in InstrumentId. Only sample 10 passes the ICP-1
			// filter.
			DemoDb.Run(file, "INSERT INTO Samples (Id, Name, SampleTypeId, AcquireDate, StorageDate, MethodId, UserId, LibraryId, InstrumentId)"
				+ " VALUES (10, 'New 1', 1, datetime('now'), datetime('now'), 1, 1, 1, 1), (11, 'New 2', 1, datetime('now'), datetime('now'), 1, 1, 1, 2)");
			DataSet ds = tier.Refresh();

			// Six rows: the five already held plus sample 10 merged in.
			Assert.Equal(6, ds.Tables["Samples"].Rows.Count);
			Assert.Equal("New 1", ds.Tables["Samples"].Rows.Find(10)["SampleName"]);
			Assert.Null(ds.Tables["Samples"].Rows.Find(11));
			Assert.Contains(10, param.SampleIDs.Cast<int>());
			// Afterwards the params' id list holds only ids above 5, the new 10 among them.
			Assert.All(param.SampleIDs.Cast<int>(), id => Assert.True(id > 5));
		}

		[Theory]
		[InlineData(DemoDb.Access, 0)]
		[InlineData(DemoDb.Sql, 8)]
		public void NoSampleTypeChosenMeansNoneInAccessAndAllInSqlServer(string script, int count)
		{
			SampleBrowserParam param;
			string file;
			BSTSample tier = Connect(script, out param, out file);
			param.Unknowns = param.QCs = param.CalStandards = false;
			Assert.Equal(count, tier.GetBrowserData().Tables["Samples"].Rows.Count);
		}

		[Theory]
		[InlineData(DemoDb.Access)]
		[InlineData(DemoDb.Sql)]
		public void ChosenSampleIdsOverrideTheFilters(string script)
		{
			SampleBrowserParam param;
			string file;
			BSTSample tier = Connect(script, out param, out file);
			param.Unknowns = param.CalStandards = false;
			param.FolderList.Add("Research");
			// Both ids come back even though the type and folder filters are also set.
			param.SampleIDs = new ArrayList { 1, 3 };
			Assert.Equal(new object[] { 1, 3 }, Column(tier.Acquire(AcquisitionType.Query).Tables["Samples"], "Id"));
		}

		[Theory]
		[InlineData(DemoDb.Access)]
		[InlineData(DemoDb.Sql)]
		public void SeveralFilterListsBindToTheirMarkers(string script)
		{
			SampleBrowserParam param;
			string file;
			BSTSample tier = Connect(script, out param, out file);
			param.MethodList.Add("Water");
			param.FolderList.Add("Research");
			param.UserList.Add("supervisor");
			// Each list binds to its own markers. The name nobody matches no samples and simply
			// adds no rows.
			param.UserList.Add("nobody");
			param.InstrumentList.Add("ICP-2");
			Assert.Equal(new object[] { 4, 5 }, Column(tier.GetBrowserData().Tables["Samples"], "Id"));
		}

		[Fact]
		public void AccessMonitorFindsTheFirstFilteredSampleAfterAnIdAndKeepsToSignedSamples()
		{
			IDemo demo = ProviderDemo.GetProvider(DemoDb.Connection(DemoDb.Access, DemoDb.Make(DemoDb.Access)));
			SampleBrowserParam param = new SampleBrowserParam();
			param.MethodList.Add("Water");
			param.InstrumentList.Add("ICP-2");
			// Given id 2, GetRowCount returns 4, the first sample after id 2 that matches both the
			// Water and ICP-2 filters.
			Assert.Equal(4, ((AccessMonitorSample)demo.GetMonitorSample()).GetRowCount(new DataTable(), param, 2));

			SampleBrowserParam signed = new SampleBrowserParam();
			signed.CFR21SamplesOnly = true;
			DataTable table = new DataTable();
			// With CFR21SamplesOnly set, the range 0 to 8 yields only the signed samples 2 and 3.
			demo.GetMonitorSample().GetDataRowRange(table, signed, 0, 8);
			Assert.Equal(new object[] { 2, 3 }, Column(table, "Id"));
		}
	}
}
