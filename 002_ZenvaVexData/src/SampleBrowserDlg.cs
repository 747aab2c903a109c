/*
 * Filter panel of the sample browser. The constructor copies a SampleBrowserParam into the check
 * boxes and combos. InitDerivedBrowserParam copies the controls back into the same object before a
 * query, and InitDerivedSelectionParam refills the four combos from the browser tables afterwards.
 * Any change to a box or combo enables Apply; a date change also disables Get All. On Load, the
 * designer-built panel is moved into the base dialog's PanelSelect and docked to fill it.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Sherpa.SherpaBSTier;
using Sherpa.BSTierInterface;
using Sherpa.DataTierInterface;
using System.Data;

namespace ZenvaVex.Data
{
	/// <summary>
	/// Browser dialog for samples: date range, sample types, data to get, and user, folder,
	/// method and instrument choices, all kept in a SampleBrowserParam.
	/// </summary>
	public class SampleBrowserDlg : BrowserDlg
	{
		/// <summary>
		/// Always item 0 of each combo. It is never copied into a param list, so choosing it
		/// removes that filter.
		/// </summary>
		private const string mAllString = "All";

		#region Windows Designer reserved variables
		private Infragistics.Win.UltraWinTabControl.UltraTabControl ultraTabControl1;
		private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl1;
		private System.Windows.Forms.Label label3;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.CheckBox cbxUnknowns;
		private System.Windows.Forms.CheckBox cbxQCs;
		private System.Windows.Forms.CheckBox cbxCalStandards;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.CheckBox cbxGetElements;
		private System.Windows.Forms.CheckBox cbxGetRepeats;
		private System.Windows.Forms.CheckBox cbxGetMethodData;
		private System.Windows.Forms.Label lblUser;
		private System.Windows.Forms.ComboBox cmbUser;
		private System.Windows.Forms.Label lblFolder;
		private System.Windows.Forms.ComboBox cmbFolder;
		private System.Windows.Forms.Label lblMethod;
		private System.Windows.Forms.ComboBox cmbMethod;
		private System.Windows.Forms.Label lblInstrument;
		private System.Windows.Forms.ComboBox cmbInstrument;
		private System.Windows.Forms.Panel panelSelect;
		private DateTimeSelectorUC dateTimeSelectorUC1;
		#endregion

		private SampleBrowserParam mSampleBrowserParam;

		/// <summary>
		/// This constructor leaves mSampleBrowserParam null and does not call InitializeComponent.
		/// </summary>
		public SampleBrowserDlg() {}

		public SampleBrowserDlg(BSTier bsTier, ISetupParams smplParam) : base(bsTier, smplParam)
		{
			mSampleBrowserParam = (SampleBrowserParam) smplParam;
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this.dateTimeSelectorUC1.InitializeUC(mSampleBrowserParam.RefDateTimeParams);
			this.dateTimeSelectorUC1.mChangeEvent += new DateTimeSelectorUC.ChangeEventHandler(Event_DateChanged);

			cbxUnknowns.Checked = mSampleBrowserParam.Unknowns;
			cbxQCs.Checked = mSampleBrowserParam.QCs;
			cbxCalStandards.Checked = mSampleBrowserParam.CalStandards;
			cbxGetElements.Checked = mSampleBrowserParam.GetElements;
			cbxGetRepeats.Checked = mSampleBrowserParam.GetRepeats;
			cbxGetMethodData.Checked = mSampleBrowserParam.GetMethodData;

			InitSelectionParam(cmbUser, mSampleBrowserParam.UserList);
			InitSelectionParam(cmbFolder, mSampleBrowserParam.FolderList);
			InitSelectionParam(cmbMethod, mSampleBrowserParam.MethodList);
			InitSelectionParam(cmbInstrument, mSampleBrowserParam.InstrumentList);
		}

		/// <summary>
		/// Puts "All" in the combo and selects it, then adds the stored names and selects the last.
		/// </summary>
		private void InitSelectionParam(ComboBox cmb, ArrayList names)
		{
			cmb.Items.Clear();
			cmb.Items.Add(mAllString);
			cmb.SelectedIndex = 0;
			// Each name is selected as it is added, so the last one ends up selected; with an
			// empty list, "All" stays selected. For example, names {A, B} give the items All, A, B
			// with B selected.
			foreach(object name in names)
			{
				cmb.Items.Add(name);
				cmb.SelectedItem = name;
			}
		}

		/// <summary>
		/// Refills the combo with "All" and the first column of the browser table, keeping the
		/// current choice when it is still there and falling back to "All" otherwise.
		/// </summary>
		private void RefillSelection(ComboBox cmb, string tableName)
		{
			// Saved here because InitSelectionParam clears the items.
			object currentItem = cmb.SelectedItem;
			InitSelectionParam(cmb, new ArrayList());
			DataTable table = base.GetTable(tableName);
			if(table != null)
			{
				foreach(DataRow row in table.Rows)
				{
					// Only the first column is listed: Name in the folder and instrument queries,
					// and the method name in the method query.
					cmb.Items.Add(row.ItemArray[0]);
				}
			}
			try
			{
				// If the saved item is no longer listed, the index can fall below 0, and the check
				// below restores "All". The empty catch keeps a failed set from stopping the
				// refill.
				cmb.SelectedItem = currentItem;
			}
			catch{}
			if(cmb.SelectedIndex < 0)
			{
				cmb.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// Clears the list and adds the combo's choice unless it is "All".
		/// </summary>
		private void InitBrowserList(ArrayList list, ComboBox cmb)
		{
			list.Clear();
			// The comparison uses the string "All", so a real entry named All would also mean no
			// filter.
			if(cmb.SelectedItem != null && !mAllString.Equals(cmb.SelectedItem))
			{
				list.Add(cmb.SelectedItem);
			}
		}

		protected override DataTable SelectTable(DataSet dataSet)
		{
			return dataSet.Tables["Samples"];
		}

		protected override string DefineManualSelectKey()
		{
			return "Id";
		}

		protected override void InitDerivedBrowserParam()
		{
			// The dates are set first, then the check boxes, then the four lists; each list is
			// cleared and holds at most one name afterwards.
			mSampleBrowserParam.InitStartEndDates();
			mSampleBrowserParam.Unknowns = this.cbxUnknowns.Checked;
			mSampleBrowserParam.QCs = this.cbxQCs.Checked;
			mSampleBrowserParam.CalStandards = this.cbxCalStandards.Checked;
			mSampleBrowserParam.GetElements = this.cbxGetElements.Checked;
			mSampleBrowserParam.GetRepeats = this.cbxGetRepeats.Checked;
			mSampleBrowserParam.GetMethodData = this.cbxGetMethodData.Checked;
			InitBrowserList(mSampleBrowserParam.UserList, cmbUser);
			InitBrowserList(mSampleBrowserParam.FolderList, cmbFolder);
			InitBrowserList(mSampleBrowserParam.MethodList, cmbMethod);
			InitBrowserList(mSampleBrowserParam.InstrumentList, cmbInstrument);
		}

		protected override void InitDerivedSelectionParam()
		{
			// These names must match the names the getters give their tables, such as "Method" for
			// the method getter rather than "Methods"; a missing table leaves only "All".
			RefillSelection(cmbUser, "Users");
			RefillSelection(cmbFolder, "Library");
			RefillSelection(cmbMethod, "Method");
			RefillSelection(cmbInstrument, "Instruments");
			base.SetColumnWidth(0, "SampleName", 140);
			base.SetColumnWidth(0, "AcquireDate", 140);
			base.SetColumnWidth(0, "Comment", 200);
		}

		private void Event_DateChanged(object sender, EventArgs e)
		{
			btnApply.Enabled = true;
			btnGetAll.Enabled = false;
		}

		private void InitializeComponent()
		{
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
			this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.label3 = new System.Windows.Forms.Label();
			this.dateTimeSelectorUC1 = new Sherpa.SherpaBSTier.DateTimeSelectorUC();
			this.ultraTabPageControl2 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.label1 = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.cbxUnknowns = new System.Windows.Forms.CheckBox();
			this.cbxQCs = new System.Windows.Forms.CheckBox();
			this.cbxCalStandards = new System.Windows.Forms.CheckBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.cbxGetElements = new System.Windows.Forms.CheckBox();
			this.cbxGetRepeats = new System.Windows.Forms.CheckBox();
			this.cbxGetMethodData = new System.Windows.Forms.CheckBox();
			this.lblUser = new System.Windows.Forms.Label();
			this.cmbUser = new System.Windows.Forms.ComboBox();
			this.lblFolder = new System.Windows.Forms.Label();
			this.cmbFolder = new System.Windows.Forms.ComboBox();
			this.lblMethod = new System.Windows.Forms.Label();
			this.cmbMethod = new System.Windows.Forms.ComboBox();
			this.lblInstrument = new System.Windows.Forms.Label();
			this.cmbInstrument = new System.Windows.Forms.ComboBox();
			this.ultraTabControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
			this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
			this.panelSelect = new System.Windows.Forms.Panel();
			this.ultraTabPageControl1.SuspendLayout();
			this.ultraTabPageControl2.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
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
			// dateTimeSelectorUC1
			// 
			this.dateTimeSelectorUC1.Location = new System.Drawing.Point(16, 120);
			this.dateTimeSelectorUC1.Name = "dateTimeSelectorUC1";
			this.dateTimeSelectorUC1.Size = new System.Drawing.Size(184, 264);
			this.dateTimeSelectorUC1.TabIndex = 28;
			// 
			// ultraTabPageControl2
			// 
			this.ultraTabPageControl2.Controls.Add(this.label1);
			this.ultraTabPageControl2.Controls.Add(this.groupBox1);
			this.ultraTabPageControl2.Controls.Add(this.groupBox2);
			this.ultraTabPageControl2.Controls.Add(this.lblUser);
			this.ultraTabPageControl2.Controls.Add(this.cmbUser);
			this.ultraTabPageControl2.Controls.Add(this.lblFolder);
			this.ultraTabPageControl2.Controls.Add(this.cmbFolder);
			this.ultraTabPageControl2.Controls.Add(this.lblMethod);
			this.ultraTabPageControl2.Controls.Add(this.cmbMethod);
			this.ultraTabPageControl2.Controls.Add(this.lblInstrument);
			this.ultraTabPageControl2.Controls.Add(this.cmbInstrument);
			this.ultraTabPageControl2.Location = new System.Drawing.Point(-10000, -10000);
			this.ultraTabPageControl2.Name = "ultraTabPageControl2";
			this.ultraTabPageControl2.Size = new System.Drawing.Size(212, 486);
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.Color.Transparent;
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.Location = new System.Drawing.Point(16, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(184, 23);
			this.label1.TabIndex = 0;
			this.label1.Text = "Advanced Search Options";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox1.BackColor = System.Drawing.Color.Transparent;
			this.groupBox1.Controls.Add(this.cbxUnknowns);
			this.groupBox1.Controls.Add(this.cbxQCs);
			this.groupBox1.Controls.Add(this.cbxCalStandards);
			this.groupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.groupBox1.Location = new System.Drawing.Point(24, 40);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(168, 96);
			this.groupBox1.TabIndex = 1;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Sample Type";
			// 
			// cbxUnknowns
			// 
			this.cbxUnknowns.Location = new System.Drawing.Point(16, 24);
			this.cbxUnknowns.Name = "cbxUnknowns";
			this.cbxUnknowns.Size = new System.Drawing.Size(144, 20);
			this.cbxUnknowns.TabIndex = 0;
			this.cbxUnknowns.Text = "Unknowns";
			this.cbxUnknowns.CheckedChanged += new System.EventHandler(this.cbx_CheckedChanged);
			// 
			// cbxQCs
			// 
			this.cbxQCs.Location = new System.Drawing.Point(16, 46);
			this.cbxQCs.Name = "cbxQCs";
			this.cbxQCs.Size = new System.Drawing.Size(144, 20);
			this.cbxQCs.TabIndex = 1;
			this.cbxQCs.Text = "QCs";
			this.cbxQCs.CheckedChanged += new System.EventHandler(this.cbx_CheckedChanged);
			// 
			// cbxCalStandards
			// 
			this.cbxCalStandards.Location = new System.Drawing.Point(16, 68);
			this.cbxCalStandards.Name = "cbxCalStandards";
			this.cbxCalStandards.Size = new System.Drawing.Size(144, 20);
			this.cbxCalStandards.TabIndex = 2;
			this.cbxCalStandards.Text = "Cal Standards";
			this.cbxCalStandards.CheckedChanged += new System.EventHandler(this.cbx_CheckedChanged);
			// 
			// groupBox2
			// 
			this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox2.BackColor = System.Drawing.Color.Transparent;
			this.groupBox2.Controls.Add(this.cbxGetElements);
			this.groupBox2.Controls.Add(this.cbxGetRepeats);
			this.groupBox2.Controls.Add(this.cbxGetMethodData);
			this.groupBox2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.groupBox2.Location = new System.Drawing.Point(24, 144);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(168, 96);
			this.groupBox2.TabIndex = 2;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Data";
			// 
			// cbxGetElements
			// 
			this.cbxGetElements.Location = new System.Drawing.Point(16, 24);
			this.cbxGetElements.Name = "cbxGetElements";
			this.cbxGetElements.Size = new System.Drawing.Size(144, 20);
			this.cbxGetElements.TabIndex = 0;
			this.cbxGetElements.Text = "Get Elements";
			this.cbxGetElements.CheckedChanged += new System.EventHandler(this.cbx_CheckedChanged);
			// 
			// cbxGetRepeats
			// 
			this.cbxGetRepeats.Location = new System.Drawing.Point(16, 46);
			this.cbxGetRepeats.Name = "cbxGetRepeats";
			this.cbxGetRepeats.Size = new System.Drawing.Size(144, 20);
			this.cbxGetRepeats.TabIndex = 1;
			this.cbxGetRepeats.Text = "Get Repeats";
			this.cbxGetRepeats.CheckedChanged += new System.EventHandler(this.cbx_CheckedChanged);
			// 
			// cbxGetMethodData
			// 
			this.cbxGetMethodData.Location = new System.Drawing.Point(16, 68);
			this.cbxGetMethodData.Name = "cbxGetMethodData";
			this.cbxGetMethodData.Size = new System.Drawing.Size(144, 20);
			this.cbxGetMethodData.TabIndex = 2;
			this.cbxGetMethodData.Text = "Get Method Data";
			this.cbxGetMethodData.CheckedChanged += new System.EventHandler(this.cbx_CheckedChanged);
			// 
			// lblUser
			// 
			this.lblUser.BackColor = System.Drawing.Color.Transparent;
			this.lblUser.Location = new System.Drawing.Point(24, 256);
			this.lblUser.Name = "lblUser";
			this.lblUser.Size = new System.Drawing.Size(168, 16);
			this.lblUser.TabIndex = 3;
			this.lblUser.Text = "User";
			// 
			// cmbUser
			// 
			this.cmbUser.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.cmbUser.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbUser.Location = new System.Drawing.Point(24, 274);
			this.cmbUser.MaxDropDownItems = 20;
			this.cmbUser.Name = "cmbUser";
			this.cmbUser.Size = new System.Drawing.Size(168, 21);
			this.cmbUser.TabIndex = 4;
			this.cmbUser.SelectedIndexChanged += new System.EventHandler(this.cmb_SelectedIndexChanged);
			// 
			// lblFolder
			// 
			this.lblFolder.BackColor = System.Drawing.Color.Transparent;
			this.lblFolder.Location = new System.Drawing.Point(24, 304);
			this.lblFolder.Name = "lblFolder";
			this.lblFolder.Size = new System.Drawing.Size(168, 16);
			this.lblFolder.TabIndex = 5;
			this.lblFolder.Text = "Folder";
			// 
			// cmbFolder
			// 
			this.cmbFolder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.cmbFolder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbFolder.Location = new System.Drawing.Point(24, 322);
			this.cmbFolder.MaxDropDownItems = 20;
			this.cmbFolder.Name = "cmbFolder";
			this.cmbFolder.Size = new System.Drawing.Size(168, 21);
			this.cmbFolder.TabIndex = 6;
			this.cmbFolder.SelectedIndexChanged += new System.EventHandler(this.cmb_SelectedIndexChanged);
			// 
			// lblMethod
			// 
			this.lblMethod.BackColor = System.Drawing.Color.Transparent;
			this.lblMethod.Location = new System.Drawing.Point(24, 352);
			this.lblMethod.Name = "lblMethod";
			this.lblMethod.Size = new System.Drawing.Size(168, 16);
			this.lblMethod.TabIndex = 7;
			this.lblMethod.Text = "Method";
			// 
			// cmbMethod
			// 
			this.cmbMethod.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.cmbMethod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbMethod.Location = new System.Drawing.Point(24, 370);
			this.cmbMethod.MaxDropDownItems = 20;
			this.cmbMethod.Name = "cmbMethod";
			this.cmbMethod.Size = new System.Drawing.Size(168, 21);
			this.cmbMethod.TabIndex = 8;
			this.cmbMethod.SelectedIndexChanged += new System.EventHandler(this.cmb_SelectedIndexChanged);
			// 
			// lblInstrument
			// 
			this.lblInstrument.BackColor = System.Drawing.Color.Transparent;
			this.lblInstrument.Location = new System.Drawing.Point(24, 400);
			this.lblInstrument.Name = "lblInstrument";
			this.lblInstrument.Size = new System.Drawing.Size(168, 16);
			this.lblInstrument.TabIndex = 9;
			this.lblInstrument.Text = "Instrument";
			// 
			// cmbInstrument
			// 
			this.cmbInstrument.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.cmbInstrument.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbInstrument.Location = new System.Drawing.Point(24, 418);
			this.cmbInstrument.MaxDropDownItems = 20;
			this.cmbInstrument.Name = "cmbInstrument";
			this.cmbInstrument.Size = new System.Drawing.Size(168, 21);
			this.cmbInstrument.TabIndex = 10;
			this.cmbInstrument.SelectedIndexChanged += new System.EventHandler(this.cmb_SelectedIndexChanged);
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
			// SampleBrowserDlg
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(1056, 646);
			this.Controls.Add(this.panelSelect);
			this.Name = "SampleBrowserDlg";
			this.Load += new System.EventHandler(this.SampleBrowserDlg_Load);
			this.ultraTabPageControl1.ResumeLayout(false);
			this.ultraTabPageControl2.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).EndInit();
			this.ultraTabControl1.ResumeLayout(false);
			this.panelSelect.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		private void cmb_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.btnApply.Enabled = true;
		}

		private void cbx_CheckedChanged(object sender, EventArgs e)
		{
			this.btnApply.Enabled = true;
		}

		private void SampleBrowserDlg_Load(object sender, EventArgs e)
		{
			// This runs on Load, after construction. From here on the Fill docking sizes the
			// panel, not the designer's fixed size.
			Controls.Remove(panelSelect);
			this.PanelSelect.Controls.Add(panelSelect);
			panelSelect.Dock = DockStyle.Fill;
		}
	}
}
