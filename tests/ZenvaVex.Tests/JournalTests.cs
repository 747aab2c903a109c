/*
 * Tests the journal tier. The dialog test filters entries by severity and user, then checks that
 * the chosen filter carries into a query shown in the journal view. The second test shows how
 * severity flags and the user list combine in browser data. The theory runs once per demo script
 * so both provider modes are covered.
 */
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Sherpa.BSTierInterface;
using Sherpa.BusinessProxy;
using Sherpa.View;
using Welbeto.SessionTypes;
using Xunit;
using ZenvaVex.Data;
using ZenvaVex.View;

namespace ZenvaVex.Tests
{
	public class JournalTests
	{
		[Theory]
		[InlineData(DemoDb.Access)]
		[InlineData(DemoDb.Sql)]
		public void JournalDialogFiltersTheEntriesAndTheSessionShowsInJournalView(string script)
		{
			string file;
			BSTJournal tier = DemoDb.Connect<BSTJournal>(script, out file);
			// NewSetupParams runs before Setup, and the dialog then works on those params.
			tier.NewSetupParams();
			using (Form dlg = (Form)tier.Setup())
			{
				dlg.Show();
				// With the default filters, the Info, Alert and Error entries are listed and the
				// Debug entry is left out.
				Assert.Equal(new object[] { "Info", "Alert", "Info", "Error", "Info" }, SampleBrowserDlgTests.Listed(dlg, "Severity"));

				SampleBrowserDlgTests.Find<CheckBox>(dlg, "cbxInfo").Checked = false;
				SampleBrowserDlgTests.Find<Button>(dlg, "btnApply").PerformClick();
				Assert.Equal(new object[] { "Alert", "Error" }, SampleBrowserDlgTests.Listed(dlg, "Severity"));

				SampleBrowserDlgTests.Find<ComboBox>(dlg, "cmbUser").SelectedItem = "supervisor";
				SampleBrowserDlgTests.Find<Button>(dlg, "btnApply").PerformClick();
				Assert.Equal(new object[] { "Plasma off" }, SampleBrowserDlgTests.Listed(dlg, "Description"));
				// Get All closes the dialog but keeps the supervisor and no-Info filters, so the
				// query below puts Plasma off first.
				SampleBrowserDlgTests.Find<Button>(dlg, "btnGetAll").PerformClick();
			}
			DataSet ds = tier.Acquire(AcquisitionType.Query);

			SherpaView view = new ViewAddInMgr().GetView(null, new ViewInfo(null, null, "JournalView", null, null, false), new Session(tier));
			view.InitializeView(ds, ViewDataState.Init);
			view.Show();
			Assert.Equal("Plasma off", SampleBrowserDlgTests.Find<DataGridView>(view, "Journal").Rows[0].Cells["Description"].Value);
			view.Close();
		}

		[Fact]
		public void SeverityAndUserFiltersCombine()
		{
			string file;
			BSTJournal tier = DemoDb.Connect<BSTJournal>(DemoDb.Access, out file);
			JournalBrowserParam param = (JournalBrowserParam)tier.NewSetupParams();
			// With every severity off nothing matches, so the result is empty.
			param.InfoSeverity = param.AlertSeverity = param.ErrorSeverity = false;
			Assert.Empty(tier.GetBrowserData().Tables["Journal"].Rows);

			param.DebugSeverity = true;
			Assert.Equal(new object[] { "Detector read" }, SampleDataTests.Column(tier.GetBrowserData().Tables["Journal"], "Description"));

			param.InfoSeverity = true;
			param.DebugSeverity = false;
			param.UserList.Add("analyst");
			param.UserList.Add("supervisor");
			// Severity and users combine with AND. Info, Alert and Error entries by analyst or
			// supervisor give three rows, and dropping supervisor leaves entries 1 and 3.
			Assert.Equal(3, tier.GetBrowserData().Tables["Journal"].Rows.Count);
			param.UserList.RemoveAt(1);
			Assert.Equal(new object[] { 1, 3 }, SampleDataTests.Column(tier.GetBrowserData().Tables["Journal"], "Id"));
		}
	}
}
