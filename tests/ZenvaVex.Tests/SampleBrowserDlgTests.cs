/*
 * Drives the sample setup dialog through its controls. The tests narrow the list by sample type
 * and folder, hand the chosen rows or the whole filtered list to the session, and check that
 * choosing All empties the folder list. Find and Listed are also used by the other test classes to
 * reach controls by name and read a grid column.
 */
using System.Collections;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Sherpa.BSTierInterface;
using Xunit;
using ZenvaVex.Data;

namespace ZenvaVex.Tests
{
	public class SampleBrowserDlgTests
	{
		/// <summary>
		/// Searches all nested controls. It throws IndexOutOfRangeException when no control has the
		/// name, and InvalidCastException when the control is of another type.
		/// </summary>
		public static T Find<T>(Control root, string name) where T : Control
		{
			return (T)root.Controls.Find(name, true)[0];
		}

		public static object[] Listed(Form dlg, string column)
		{
			// Reads the named column from every row of the grdBrowser grid, in display order.
			return Find<DataGridView>(dlg, "grdBrowser").Rows.Cast<DataGridViewRow>().Select(r => r.Cells[column].Value).ToArray();
		}

		[Fact]
		public void DialogNarrowsTheSamplesAndHandsTheChosenOnesToTheSession()
		{
			string file;
			BSTSample tier = DemoDb.Connect<BSTSample>(DemoDb.Access, out file);
			tier.NewSetupParams();
			using (Form dlg = (Form)tier.Setup())
			{
				dlg.Show();
				// The defaults list all eight demo samples.
				Assert.Equal(8, Listed(dlg, "Id").Length);

				Find<CheckBox>(dlg, "cbxUnknowns").Checked = false;
				Find<CheckBox>(dlg, "cbxCalStandards").Checked = false;
				Find<Button>(dlg, "btnApply").PerformClick();
				// With Unknowns and CalStandards off, only the two QC samples remain.
				Assert.Equal(new object[] { "QC Check 1", "QC Check 2" }, Listed(dlg, "SampleName"));

				Find<CheckBox>(dlg, "cbxUnknowns").Checked = true;
				Find<ComboBox>(dlg, "cmbFolder").SelectedItem = "Routine";
				Find<Button>(dlg, "btnApply").PerformClick();
				Assert.Equal(new object[] { 2, 3, 6, 8 }, Listed(dlg, "Id"));

				DataGridView grid = Find<DataGridView>(dlg, "grdBrowser");
				grid.ClearSelection();
				// Rows 1 and 2 of ids 2, 3, 6 and 8 are samples 3 and 6. Get Selected passes just
				// those ids on and closes with OK.
				grid.Rows[1].Selected = grid.Rows[2].Selected = true;
				Find<Button>(dlg, "btnGetSelected").PerformClick();
				Assert.Equal(DialogResult.OK, dlg.DialogResult);
			}
			Assert.Equal(new object[] { 3, 6 }, SampleDataTests.Column(tier.Acquire(AcquisitionType.Query).Tables["Samples"], "Id"));

			using (Form dlg = (Form)tier.Setup())
			{
				dlg.Show();
				// Get All drops the chosen ids but keeps the filters, so the requery returns all
				// four filtered samples.
				Find<Button>(dlg, "btnGetAll").PerformClick();
			}
			Assert.Equal(new object[] { 2, 3, 6, 8 }, SampleDataTests.Column(tier.Acquire(AcquisitionType.Requery).Tables["Samples"], "Id"));
		}

		[Fact]
		public void AllChoiceLeavesItsListEmpty()
		{
			string file;
			BSTSample tier = DemoDb.Connect<BSTSample>(DemoDb.Access, out file);
			SampleBrowserParam param = (SampleBrowserParam)tier.NewSetupParams();
			param.FolderList.Add("Research");
			using (Form dlg = (Form)tier.Setup())
			{
				dlg.Show();
				ComboBox folders = Find<ComboBox>(dlg, "cmbFolder");
				// The list starts with All followed by the folder names, and opens on the folder
				// already in FolderList.
				Assert.Equal(new object[] { "All", "Research", "Routine" }, folders.Items.Cast<object>());
				Assert.Equal("Research", folders.SelectedItem);
				Assert.Equal(new ArrayList { "Research" }, param.FolderList);

				folders.SelectedItem = "All";
				Find<Button>(dlg, "btnApply").PerformClick();
				Assert.Empty(param.FolderList);
				Assert.Equal(8, Listed(dlg, "Id").Length);
			}
		}
	}
}
