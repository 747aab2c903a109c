// Stand-in for the host's browser dialog base and its date choice control: a grid of what the
// derived dialog selects from the browser data, its filter panel and the Apply / Get All /
// Get Selected / Cancel buttons. Not the host itself.
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Sherpa.BSTierInterface;
using Sherpa.DataTierInterface;

namespace Sherpa.SherpaBSTier
{
	public class BrowserDlg : Form, IBSTierSetup
	{
		protected Button btnApply = new Button();
		protected Button btnGetAll = new Button();
		private Button btnGetSelected = new Button();
		private Panel mPanelSelect = new Panel();
		private DataGridView mGrid = new DataGridView();
		private BSTier mBSTier;
		private BrowserParam mParam;
		private DataSet mBrowserData;

		public BrowserDlg() { }

		public BrowserDlg(BSTier bsTier, ISetupParams setupParams)
		{
			mBSTier = bsTier;
			mParam = (BrowserParam)setupParams;
			Text = "Browser";
			mGrid.Name = "grdBrowser";
			mGrid.Dock = DockStyle.Fill;
			mGrid.ReadOnly = true;
			mGrid.AllowUserToAddRows = false;
			mGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			mPanelSelect.Dock = DockStyle.Left;
			mPanelSelect.Width = 220;
			FlowLayoutPanel buttons = new FlowLayoutPanel();
			buttons.Dock = DockStyle.Bottom;
			buttons.Height = 36;
			buttons.FlowDirection = FlowDirection.RightToLeft;
			Button btnCancel = AddButton(buttons, new Button(), "btnCancel", "Cancel", delegate { DialogResult = DialogResult.Cancel; });
			AddButton(buttons, btnGetSelected, "btnGetSelected", "Get Selected", delegate { Finish(SelectedIDs()); });
			AddButton(buttons, btnGetAll, "btnGetAll", "Get All", delegate { Finish(new ArrayList()); });
			AddButton(buttons, btnApply, "btnApply", "Apply", delegate { Apply(); });
			CancelButton = btnCancel;
			Controls.Add(mGrid);
			Controls.Add(mPanelSelect);
			Controls.Add(buttons);
		}

		private static Button AddButton(Control parent, Button button, string name, string text, EventHandler click)
		{
			button.Name = name;
			button.Text = text;
			button.Width = 100;
			button.Click += click;
			parent.Controls.Add(button);
			return button;
		}

		protected Panel PanelSelect { get { return mPanelSelect; } }

		protected virtual DataTable SelectTable(DataSet dataSet) { return null; }
		protected virtual string DefineManualSelectKey() { return null; }
		protected virtual void InitDerivedBrowserParam() { }
		protected virtual void InitDerivedSelectionParam() { }

		protected DataTable GetTable(string tableName)
		{
			return mBrowserData != null && mBrowserData.Tables.Contains(tableName) ? mBrowserData.Tables[tableName] : null;
		}

		protected void SetColumnWidth(int band, string colName, int width)
		{
			if (mGrid.Columns.Contains(colName))
				mGrid.Columns[colName].Width = width;
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			if (mBSTier != null)
				Apply();
		}

		/// <summary>Writes the choices into the params, fetches the browser data again and lists it.</summary>
		private void Apply()
		{
			InitDerivedBrowserParam();
			mBrowserData = mBSTier.GetBrowserData();
			mGrid.DataSource = SelectTable(mBrowserData);
			InitDerivedSelectionParam();
			btnApply.Enabled = false;
			btnGetAll.Enabled = true;
			btnGetSelected.Enabled = DefineManualSelectKey() != null;
		}

		private ArrayList SelectedIDs()
		{
			ArrayList ids = new ArrayList();
			foreach (DataGridViewRow row in mGrid.SelectedRows)
				ids.Insert(0, ((DataRowView)row.DataBoundItem).Row[DefineManualSelectKey()]);
			return ids;
		}

		private void Finish(ArrayList sampleIDs)
		{
			mParam.SampleIDs = sampleIDs;
			DialogResult = DialogResult.OK;
		}
	}

	/// <summary>All dates, the last N days, the last N weeks, or a range; writes the DateTimeParams it was given.</summary>
	public class DateTimeSelectorUC : UserControl
	{
		public delegate void ChangeEventHandler(object sender, EventArgs e);
		public event ChangeEventHandler mChangeEvent;

		private RadioButton[] mChoices = new RadioButton[4];
		private NumericUpDown mDays = new NumericUpDown(), mWeeks = new NumericUpDown();
		private DateTimePicker mStart = new DateTimePicker(), mEnd = new DateTimePicker();
		private DateTimeParams mParams;

		public DateTimeSelectorUC()
		{
			string[] labels = { "All", "Last days", "Last weeks", "Range" };
			Control[] editors = { null, mDays, mWeeks, mStart };
			for (int i = 0; i < 4; i++)
			{
				mChoices[i] = new RadioButton();
				mChoices[i].Text = labels[i];
				mChoices[i].SetBounds(0, i * 56, 180, 22);
				mChoices[i].CheckedChanged += Changed;
				Controls.Add(mChoices[i]);
				if (editors[i] != null)
				{
					editors[i].SetBounds(20, i * 56 + 24, 160, 22);
					Controls.Add(editors[i]);
				}
			}
			mEnd.SetBounds(20, 4 * 56, 160, 22);
			Controls.Add(mEnd);
			mDays.Maximum = mWeeks.Maximum = 10000;
			mDays.ValueChanged += Changed;
			mWeeks.ValueChanged += Changed;
			mStart.ValueChanged += Changed;
			mEnd.ValueChanged += Changed;
		}

		public void InitializeUC(DateTimeParams dateTimeParams)
		{
			mParams = null;
			mDays.Value = dateTimeParams.Days;
			mWeeks.Value = dateTimeParams.Weeks;
			if (dateTimeParams.Select == DateSelect.Range)
			{
				mStart.Value = dateTimeParams.StartDate;
				mEnd.Value = dateTimeParams.EndDate;
			}
			mChoices[(int)dateTimeParams.Select].Checked = true;
			mParams = dateTimeParams;
		}

		private void Changed(object sender, EventArgs e)
		{
			if (mParams == null || (sender is RadioButton && !((RadioButton)sender).Checked))
				return;
			mParams.Select = (DateSelect)Array.FindIndex(mChoices, delegate(RadioButton r) { return r.Checked; });
			mParams.Days = (int)mDays.Value;
			mParams.Weeks = (int)mWeeks.Value;
			mParams.StartDate = mStart.Value;
			mParams.EndDate = mEnd.Value;
			if (mChangeEvent != null)
				mChangeEvent(this, e);
		}
	}
}
