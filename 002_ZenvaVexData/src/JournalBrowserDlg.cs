/*
 * Journal browser dialog built on BrowserDlg. It fills a user combo, three severity checkboxes and
 * a date-time selector from a JournalBrowserParam, and its overrides write the control values back
 * into that same object. InitDerivedSelectionParam rebuilds the user list from the "Users" table
 * and keeps the current choice. SelectTable picks the "Journal" table. Every control change
 * enables Apply. On Load the designer panel is moved into the base dialog's PanelSelect.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Sherpa.SherpaBSTier;
using Sherpa.BSTierInterface;
using Sherpa.DataTierInterface;
using System.Data;

namespace ZenvaVex.Data
{
	/// <summary>
	/// Summary description for JournalBrowserDlg.
	/// </summary>
	public class JournalBrowserDlg : BrowserDlg
	{
		/// <summary>
		/// The sentinel first combo item. When it is selected, InitDerivedBrowserParam leaves
		/// UserList empty instead of adding a name.
		/// </summary>
		private const string mAllString = "All";

		#region Windows Designer reserved variables
		private Infragistics.Win.UltraWinTabControl.UltraTabControl ultraTabControl1;
		private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl1;
		private System.Windows.Forms.Label label3;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl2;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label lblUser;
		private System.Windows.Forms.ComboBox cmbUser;
		private System.Windows.Forms.Panel panelSelect;
		private System.Windows.Forms.CheckBox cbxError;
		private System.Windows.Forms.CheckBox cbxAlert;
		private System.Windows.Forms.CheckBox cbxInfo;
		private DateTimeSelectorUC dateTimeSelectorUC1;
		#endregion

		/// <summary>
		/// The same object passed to the base constructor, so every change made here is seen by the
		/// caller's param.
		/// </summary>
		private JournalBrowserParam mJournalBrowserParam;

		/// <summary>
		/// This constructor skips InitializeComponent, so the controls and mJournalBrowserParam
		/// stay null.
		/// </summary>
		public JournalBrowserDlg() {}

		public JournalBrowserDlg(BSTier bsTier, ISetupParams smplParam) : base(bsTier, smplParam)
		{
			mJournalBrowserParam = (JournalBrowserParam) smplParam;
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			
			// Must run after InitializeComponent because it uses cmbUser. Clearing first drops the
			// "All" item the designer already added, so "All" does not appear twice.
			InitSelectionParam();
			this.dateTimeSelectorUC1.InitializeUC(mJournalBrowserParam.RefDateTimeParams);
			this.dateTimeSelectorUC1.mChangeEvent += new DateTimeSelectorUC.ChangeEventHandler(Event_DateChanged);

			// Only the last name in UserList ends up selected. For example, {"u1","u2"} gives the
			// items All, u1, u2 with u2 selected, and an empty list leaves "All" selected.
			string uName = null;
			foreach(string userName in mJournalBrowserParam.UserList)
			{
				uName = userName;
				cmbUser.Items.Add(uName);
			}
			if(uName != null)
			{
				cmbUser.SelectedItem = uName;
			}
			cbxAlert.Checked = mJournalBrowserParam.AlertSeverity;
			cbxError.Checked = mJournalBrowserParam.ErrorSeverity;
			cbxInfo.Checked = mJournalBrowserParam.InfoSeverity;
		}

		private void InitSelectionParam()
		{
			cmbUser.Items.Clear();
			cmbUser.Items.Add(mAllString);
			cmbUser.SelectedIndex = 0;
		}

		protected override DataTable SelectTable(DataSet dataSet)
		{
			return dataSet.Tables["Journal"];
		}

		protected override string DefineManualSelectKey()
		{
			return null;
		}

		protected override void InitDerivedBrowserParam()
		{
			// The dates are refreshed from the selector first, so StartDate and EndDate match what
			// the user chose before the query runs.
			mJournalBrowserParam.InitStartEndDates();
			mJournalBrowserParam.InfoSeverity = this.cbxInfo.Checked;
			mJournalBrowserParam.AlertSeverity = this.cbxAlert.Checked;
			mJournalBrowserParam.ErrorSeverity = this.cbxError.Checked;
			// This dialog never asks for debug entries, whatever was loaded from a saved session.
			mJournalBrowserParam.DebugSeverity = false;
			mJournalBrowserParam.UserList.Clear();
			if((string)cmbUser.SelectedItem != mAllString)
			{
				mJournalBrowserParam.UserList.Add(cmbUser.SelectedItem);
			}
		}

		protected override void InitDerivedSelectionParam()
		{
			int i;

			// Saved before InitSelectionParam resets the combo to "All", and restored after the
			// rebuild below.
			string currentItem = (string) cmbUser.SelectedItem;
			InitSelectionParam();
			DataTable table = base.GetTable("Users");
			if(table  != null)
			{
				for(i = 0; i < table.Rows.Count; i++)
				{
					// Only the first column of each Users row is shown.
					cmbUser.Items.Add(table.Rows[i].ItemArray[0]);
				}
			}
			// The empty catch stops a failed restore from skipping the column width setup that
			// follows.
			try
			{
				cmbUser.SelectedItem = currentItem;
			}
			catch{}
			base.SetColumnWidth(0, "DateTime", 140);
			base.SetColumnWidth(0, "Description", 300);
			base.SetColumnWidth(0, "Details", 200);
			base.SetColumnWidth(0, "Severity", 50);
		}

			
		/// <summary>
		/// Unlike the other change handlers, a date change also turns off Get All.
		/// </summary>
		private void Event_DateChanged(object sender, EventArgs e)
		{
			btnApply.Enabled = true;
			btnGetAll.Enabled = false; ;
		}

		private void InitializeComponent()
		{
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
			this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.label3 = new System.Windows.Forms.Label();
			this.ultraTabPageControl2 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.cbxError = new System.Windows.Forms.CheckBox();
			this.cbxAlert = new System.Windows.Forms.CheckBox();
			this.cbxInfo = new System.Windows.Forms.CheckBox();
			this.label1 = new System.Windows.Forms.Label();
			this.lblUser = new System.Windows.Forms.Label();
			this.cmbUser = new System.Windows.Forms.ComboBox();
			this.ultraTabControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
			this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
			this.panelSelect = new System.Windows.Forms.Panel();
			this.dateTimeSelectorUC1 = new Sherpa.SherpaBSTier.DateTimeSelectorUC();
			this.ultraTabPageControl1.SuspendLayout();
			this.ultraTabPageControl2.SuspendLayout();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).BeginInit();
			this.ultraTabControl1.SuspendLayout();
			this.panelSelect.SuspendLayout();
			this.SuspendLayout();
			// 
			// ultraTabPageControl1
			// 
			this.ultraTabPageControl1.Controls.Add(this.dateTimeSelectorUC1);
			this.ultraTabPageControl1.Controls.Add(this.label3);
			this.ultraTabPageControl1.Location = new System.Drawing.Point(1, 1);
			this.ultraTabPageControl1.Name = "ultraTabPageControl1";
			this.ultraTabPageControl1.Size = new System.Drawing.Size(212, 486);
			// 
			// label3
			// 
			this.label3.BackColor = System.Drawing.Color.Transparent;
			this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label3.Location = new System.Drawing.Point(16, 32);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(184, 23);
			this.label3.TabIndex = 27;
			this.label3.Text = "Date-Time Search Options";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// ultraTabPageControl2
			// 
			this.ultraTabPageControl2.Controls.Add(this.groupBox1);
			this.ultraTabPageControl2.Controls.Add(this.label1);
			this.ultraTabPageControl2.Controls.Add(this.lblUser);
			this.ultraTabPageControl2.Controls.Add(this.cmbUser);
			this.ultraTabPageControl2.Location = new System.Drawing.Point(-10000, -10000);
			this.ultraTabPageControl2.Name = "ultraTabPageControl2";
			this.ultraTabPageControl2.Size = new System.Drawing.Size(212, 486);
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox1.BackColor = System.Drawing.Color.Transparent;
			this.groupBox1.Controls.Add(this.cbxError);
			this.groupBox1.Controls.Add(this.cbxAlert);
			this.groupBox1.Controls.Add(this.cbxInfo);
			this.groupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.groupBox1.Location = new System.Drawing.Point(24, 192);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(168, 120);
			this.groupBox1.TabIndex = 27;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Journal Type";
			// 
			// cbxError
			// 
			this.cbxError.Checked = true;
			this.cbxError.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbxError.Location = new System.Drawing.Point(24, 80);
			this.cbxError.Name = "cbxError";
			this.cbxError.Size = new System.Drawing.Size(144, 20);
			this.cbxError.TabIndex = 2;
			this.cbxError.Text = "Error";
			this.cbxError.CheckedChanged += new System.EventHandler(this.cbxError_CheckedChanged);
			// 
			// cbxAlert
			// 
			this.cbxAlert.Checked = true;
			this.cbxAlert.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbxAlert.Location = new System.Drawing.Point(24, 56);
			this.cbxAlert.Name = "cbxAlert";
			this.cbxAlert.Size = new System.Drawing.Size(144, 20);
			this.cbxAlert.TabIndex = 1;
			this.cbxAlert.Text = "Alert";
			this.cbxAlert.CheckedChanged += new System.EventHandler(this.cbxAlert_CheckedChanged);
			// 
			// cbxInfo
			// 
			this.cbxInfo.Checked = true;
			this.cbxInfo.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbxInfo.Location = new System.Drawing.Point(24, 32);
			this.cbxInfo.Name = "cbxInfo";
			this.cbxInfo.Size = new System.Drawing.Size(144, 20);
			this.cbxInfo.TabIndex = 0;
			this.cbxInfo.Text = "Info";
			this.cbxInfo.CheckedChanged += new System.EventHandler(this.cbxInfo_CheckedChanged);
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.Color.Transparent;
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.Location = new System.Drawing.Point(16, 32);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(184, 23);
			this.label1.TabIndex = 26;
			this.label1.Text = "Advanced Search Options";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lblUser
			// 
			this.lblUser.BackColor = System.Drawing.Color.Transparent;
			this.lblUser.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblUser.Location = new System.Drawing.Point(24, 112);
			this.lblUser.Name = "lblUser";
			this.lblUser.Size = new System.Drawing.Size(168, 16);
			this.lblUser.TabIndex = 25;
			this.lblUser.Text = "User";
			// 
			// cmbUser
			// 
			this.cmbUser.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.cmbUser.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbUser.Items.AddRange(new object[] {
														 "All"});
			this.cmbUser.Location = new System.Drawing.Point(24, 136);
			this.cmbUser.MaxDropDownItems = 20;
			this.cmbUser.Name = "cmbUser";
			this.cmbUser.Size = new System.Drawing.Size(168, 21);
			this.cmbUser.TabIndex = 24;
			this.cmbUser.SelectedIndexChanged += new System.EventHandler(this.cmbUser_SelectedIndexChanged);
			// 
			// ultraTabControl1
			// 
			this.ultraTabControl1.Controls.Add(this.ultraTabSharedControlsPage1);
			this.ultraTabControl1.Controls.Add(this.ultraTabPageControl1);
			this.ultraTabControl1.Controls.Add(this.ultraTabPageControl2);
			this.ultraTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ultraTabControl1.Location = new System.Drawing.Point(0, 0);
			this.ultraTabControl1.Name = "ultraTabControl1";
			this.ultraTabControl1.SharedControlsPage = this.ultraTabSharedControlsPage1;
			this.ultraTabControl1.Size = new System.Drawing.Size(216, 512);
			this.ultraTabControl1.TabButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsXPCommandButton;
			this.ultraTabControl1.TabIndex = 1;
			this.ultraTabControl1.TabOrientation = Infragistics.Win.UltraWinTabs.TabOrientation.Bottom;
			ultraTab1.TabPage = this.ultraTabPageControl1;
			ultraTab1.Text = "Date Range";
			ultraTab2.TabPage = this.ultraTabPageControl2;
			ultraTab2.Text = "Advanced Search";
			this.ultraTabControl1.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
																									   ultraTab1,
																									   ultraTab2});
			// 
			// ultraTabSharedControlsPage1
			// 
			this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
			this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
			this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(212, 486);
			// 
			// panelSelect
			// 
			this.panelSelect.Controls.Add(this.ultraTabControl1);
			this.panelSelect.Location = new System.Drawing.Point(56, 32);
			this.panelSelect.Name = "panelSelect";
			this.panelSelect.Size = new System.Drawing.Size(216, 512);
			this.panelSelect.TabIndex = 2;
			// 
			// dateTimeSelectorUC1
			// 
			this.dateTimeSelectorUC1.Location = new System.Drawing.Point(16, 120);
			this.dateTimeSelectorUC1.Name = "dateTimeSelectorUC1";
			this.dateTimeSelectorUC1.Size = new System.Drawing.Size(184, 264);
			this.dateTimeSelectorUC1.TabIndex = 28;
			// 
			// JournalBrowserDlg
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(1056, 646);
			this.Controls.Add(this.panelSelect);
			this.Name = "JournalBrowserDlg";
			this.Load += new System.EventHandler(this.JournalBrowserDlg_Load);
			this.ultraTabPageControl1.ResumeLayout(false);
			this.ultraTabPageControl2.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).EndInit();
			this.ultraTabControl1.ResumeLayout(false);
			this.panelSelect.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		private void ultraTabControl1_SelectedTabChanged(object sender, Infragistics.Win.UltraWinTabControl.SelectedTabChangedEventArgs e)
		{
			btnApply.Enabled = true;
		}

		private void cmbFolder_SelectedIndexChanged(object sender, EventArgs e)
		{
			btnApply.Enabled = true;
		}

		private void cmbUser_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.btnApply.Enabled = true;
		}

		private void cbxInfo_CheckedChanged(object sender, EventArgs e)
		{
			this.btnApply.Enabled = true;
		}

		private void cbxAlert_CheckedChanged(object sender, EventArgs e)
		{
			this.btnApply.Enabled = true;
		}

		private void cbxError_CheckedChanged(object sender, EventArgs e)
		{
			this.btnApply.Enabled = true;
		}

		private void JournalBrowserDlg_Load(object sender, EventArgs e)
		{
			// Removing the panel from the form before adding it to PanelSelect moves it. Fill
			// docking then sizes it to the base dialog's area.
			Controls.Remove(panelSelect);
			this.PanelSelect.Controls.Add(panelSelect);
			panelSelect.Dock = DockStyle.Fill;
		}
	}
}
