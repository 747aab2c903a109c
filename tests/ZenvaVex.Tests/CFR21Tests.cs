/*
 * Exercises the electronic-signature tier against a fresh demo database. The tests cover which
 * samples come back with signatures, signing from the view, refusing a signer who is not in Users,
 * taking the connection from the registry, and guarding the signature calls on session state.
 * Acquire builds the database, can add the current Windows user to Users, connects the tier, puts
 * the given ids into the setup params and runs a query. Each test starts from that state.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Sherpa.BSTierInterface;
using Sherpa.BusinessProxy;
using Sherpa.View;
using Welbeto.DatabaseTypes;
using Welbeto.Security;
using Welbeto.SessionTypes;
using Welbeto.TPDBConnection;
using Welbeto.WelbetoExceptions;
using Xunit;
using ZenvaVex.Data;
using ZenvaVex.View;

namespace ZenvaVex.Tests
{
	public class CFR21Tests
	{
		/// <summary>
		/// A Users row for the current user is what lets Save21CFRData accept a signature, and
		/// without it signing throws. Passing no ids leaves SampleIDs empty.
		/// </summary>
		private static BST21CFR Acquire(bool userInDatabase, out string file, params int[] sampleIDs)
		{
			file = DemoDb.Make(DemoDb.Access);
			if (userInDatabase)
				DemoDb.Run(file, "INSERT INTO Users VALUES (3, ?)", Environment.UserName);
			BST21CFR tier = new BST21CFR();
			tier.Connect(DemoDb.Connection(DemoDb.Access, file));
			// NewSetupParams hands back the params object the tier queries with. Setting SampleIDs
			// on it before Acquire is what shapes the query.
			SampleBrowserParam param = (SampleBrowserParam)tier.NewSetupParams();
			param.SampleIDs = new ArrayList(sampleIDs);
			tier.Acquire(AcquisitionType.Query);
			return tier;
		}

		[Fact]
		public void OnlySignedSamplesComeWithTheirSignatures()
		{
			string file;
			DataSet ds = Acquire(false, out file).DataSetRef;
			// With no ids chosen, only samples 2 and 3 come back. These are the signed ones, each
			// with one child signature row, and their 4 element lines come with them.
			Assert.Equal(new object[] { 2, 3 }, SampleDataTests.Column(ds.Tables["Samples"], "Id"));
			Assert.Equal("Approved", ds.Tables["Samples"].Rows.Find(2).GetChildRows("21CFRSignatureData").Single()["Meaning"]);
			Assert.Equal(4, ds.Tables["ElementLines"].Rows.Count);
		}

		[Fact]
		public void SigningInTheViewStoresTheSignatureAndTheSampleShowsSigned()
		{
			string file;
			BST21CFR tier = Acquire(true, out file, 2, 5);
			SherpaView view = new ViewAddInMgr().GetView(null, new ViewInfo(null, null, "CFR21Part11View", null, null, false), new Session(tier));
			view.InitializeView(tier.DataSetRef, ViewDataState.Init);
			view.Show();
			DataGridView samples = SampleBrowserDlgTests.Find<DataGridView>(view, "Samples");
			// The rows hold ids 2 and 5, so index 1 selects sample 5, the unsigned one, and the
			// click signs it.
			samples.CurrentCell = samples.Rows[1].Cells[0];
			SampleBrowserDlgTests.Find<TextBox>(view, "txtMeaning").Text = "Released";
			SampleBrowserDlgTests.Find<Button>(view, "btnSign").PerformClick();
			view.Close();

			DataRow signature = tier.DataSetRef.Tables["Samples"].Rows.Find(5).GetChildRows("21CFRSignatureData").Single();
			Assert.Equal("Released", signature["Meaning"]);
			Assert.Equal(Environment.UserName, signature["SignedBy"]);
			((SampleBrowserParam)tier.NewSetupParams()).SampleIDs.Clear();
			Assert.Equal(new object[] { 2, 3, 5 }, SampleDataTests.Column(tier.Acquire(AcquisitionType.Requery).Tables["Samples"], "Id"));
		}

		[Fact]
		public void SigningFailsForAUserWhoIsNotInUsers()
		{
			string file;
			BST21CFR tier = Acquire(false, out file, 5);
			// No Users row matches the current user, so the save throws and no signature row is
			// added.
			Assert.Throws<BSTierException>(() => tier.Save21CFRData(new CFR21("Released"), 5));
			Assert.Empty(tier.DataSetRef.Tables["21CFR_Signature"].Rows);
		}

		[Fact]
		public void ConnectionFromTheRegistryIsTakenOrRefused()
		{
			string file = DemoDb.Make(DemoDb.Access);
			// With the key removed, a connection that takes its source from the registry is
			// refused at Connect.
			Registry.CurrentUser.DeleteSubKeyTree(DBRegistry.KeyName, false);
			DBConnection dbCon = new DBConnection(ProviderType.OleDb, SourceHandler.SourceFromRegistry, null);
			Assert.Throws<BSTierException>(() => new BST21CFR().Connect(dbCon));

			// The key is under HKEY_CURRENT_USER. The finally block deletes it so later tests see
			// no leftover connection string.
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(DBRegistry.KeyName))
				key.SetValue("ConnectionString", "Data Source=" + file);
			try
			{
				BST21CFR tier = new BST21CFR();
				tier.Connect(dbCon);
				tier.TestConnection();
				Assert.Equal("Data Source=" + file, dbCon.ConnectionString);
			}
			finally
			{
				Registry.CurrentUser.DeleteSubKeyTree(DBRegistry.KeyName, false);
			}
		}

		[Fact]
		public void SignaturesNeedAConnectedSessionAndAnExistingSample()
		{
			string file;
			BST21CFR tier = Acquire(false, out file);
			Assert.Same(tier, tier.GetCfr21BSTier());
			Assert.True(tier.Validate21CFRData(5));
			Assert.False(tier.Validate21CFRData(99));
			// Marking the session as stored in a file makes GetCfr21BSTier refuse the tier.
			tier.BSTierInfoRef.OriginalStorageType = StorageType.StorageIsFile;
			Assert.Throws<BSTierException>(() => tier.GetCfr21BSTier());
		}
	}
}
