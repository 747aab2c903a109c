// Stand-in for the host's view bases: a view is a Form over the session's DataSet; a research
// view shows each table in a grid beside its field list. Not the host itself.
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Sherpa.BSTierInterface;
using Sherpa.BusinessProxy.Interface;
using Sherpa.SherpaBSTier;
using Welbeto.Security;
using Welbeto.SessionTypes;

namespace Sherpa.BusinessProxy.Interface
{
	/// <summary>A view's way to its BSTier.</summary>
	public interface ISession
	{
		ICfr21BSTier GetCfr21BSTier();
	}
}

namespace Sherpa.BusinessProxy
{
	public class Session : ISession
	{
		private BSTier mBSTier;
		public Session(BSTier bsTier) { mBSTier = bsTier; }
		public ICfr21BSTier GetCfr21BSTier() { return mBSTier.GetCfr21BSTier(); }
	}
}

namespace Sherpa.View
{
	public interface IViewAddInMgr
	{
		SherpaView GetView(Stream stream, ViewInfo viewInfo, ISession iSess);
		ViewInfo[] GetViewList(string dataTypeName);
	}

	public class ViewInfo
	{
		public ViewInfo(string addInName, string viewType, string viewTypeName, string description, object image, bool isDefault)
		{
			ViewType = viewType;
			ViewTypeName = viewTypeName;
			Description = description;
		}
		public string ViewType { get; set; }
		public string ViewTypeName { get; private set; }
		public string Description { get; private set; }
	}

	[Serializable]
	public class SherpaViewProp : ISerializable
	{
		public string Name;

		public SherpaViewProp() { }

		protected SherpaViewProp(SerializationInfo info, StreamingContext ctxt)
		{
			Name = info.GetString("Name");
		}

		public virtual void GetObjectData(SerializationInfo info, StreamingContext ctxt)
		{
			info.AddValue("Name", Name);
		}

		public virtual void SaveProp(Stream stream)
		{
			new BinaryFormatter().Serialize(stream, this);
		}
	}

	public class SherpaView : Form
	{
		private SherpaViewProp mProp;
		private ISession mSession;

		public SherpaView() { }

		public SherpaView(SherpaViewProp prop, ISession iSess)
		{
			mProp = prop;
			mSession = iSess;
			Text = prop.Name;
		}

		public SherpaViewProp ViewProp { get { return mProp; } }
		protected ISession SessionRef { get { return mSession; } }
		public bool DesignerViewEnabled { get; set; }

		public virtual void InitializeView(DataSet dataSet, ViewDataState dataInit) { }
	}
}

namespace Sherpa.View.Research
{
	[Serializable]
	public class ResearchProp : SherpaViewProp
	{
		public ResearchProp() { }
		protected ResearchProp(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt) { }
	}

	/// <summary>One grid a table of the session DataSet, and the list of the view's fields.</summary>
	public class ResearchView : SherpaView
	{
		private TabControl mTables = new TabControl();
		private ListBox mFields = new ListBox();
		private ArrayList mHidden = new ArrayList();
		protected DataSet mDataSet;

		public ResearchView() { }

		public ResearchView(SherpaViewProp prop, ISession iSess) : base(prop, iSess)
		{
			mTables.Dock = DockStyle.Fill;
			mFields.Name = "lstFields";
			mFields.Dock = DockStyle.Right;
			mFields.Width = 200;
			Controls.Add(mTables);
			Controls.Add(mFields);
		}

		public override void InitializeView(DataSet dataSet, ViewDataState dataInit)
		{
			mDataSet = dataSet;
			mTables.TabPages.Clear();
			mFields.Items.Clear();
			mHidden.Clear();
			foreach (DataTable table in dataSet.Tables)
			{
				TabPage page = new TabPage(table.TableName);
				DataGridView grid = new DataGridView();
				grid.Name = table.TableName;
				grid.Dock = DockStyle.Fill;
				grid.ReadOnly = true;
				grid.AllowUserToAddRows = false;
				grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
				page.Controls.Add(grid);
				mTables.TabPages.Add(page);
				grid.DataBindingComplete += delegate { HideColumns(grid); };
				grid.DataSource = table;
				foreach (DataColumn column in table.Columns)
					mFields.Items.Add(table.TableName + "." + column.ColumnName);
			}
		}

		protected DataGridView GetGrid(string tableName)
		{
			Control[] found = mTables.Controls.Find(tableName, true);
			return found.Length > 0 ? (DataGridView)found[0] : null;
		}

		/// <summary>Hides the column now and whenever the grid binds its table again.</summary>
		protected void HideColumn(string tableName, string colName)
		{
			mHidden.Add(tableName + "." + colName);
			DataGridView grid = GetGrid(tableName);
			if (grid != null)
				HideColumns(grid);
		}

		private void HideColumns(DataGridView grid)
		{
			foreach (DataGridViewColumn column in grid.Columns)
				if (mHidden.Contains(grid.Name + "." + column.Name))
					column.Visible = false;
		}

		protected void RemoveField(string tableName, string colName)
		{
			mFields.Items.Remove(tableName + "." + colName);
		}
	}

	public class JournalResearchView : ResearchView
	{
		public JournalResearchView() { }
		public JournalResearchView(SherpaViewProp prop, ISession iSess) : base(prop, iSess) { }
	}

	/// <summary>A research view whose Sign action signs the selected sample (first table) for 21 CFR Part 11.</summary>
	public abstract class CFR21ResearchView : ResearchView
	{
		private Label mQuestion = new Label();
		private TextBox mMeaning = new TextBox();

		protected CFR21ResearchView() { }

		protected CFR21ResearchView(SherpaViewProp prop, ISession iSess) : base(prop, iSess)
		{
			Panel panel = new Panel();
			panel.Dock = DockStyle.Top;
			panel.Height = 30;
			Button sign = new Button();
			sign.Name = "btnSign";
			sign.Text = "Sign";
			sign.SetBounds(4, 4, 80, 22);
			sign.Click += delegate { Sign(); };
			mMeaning.Name = "txtMeaning";
			mMeaning.SetBounds(90, 4, 200, 22);
			mMeaning.Text = "Reviewed";
			mQuestion.SetBounds(300, 8, 600, 20);
			panel.Controls.AddRange(new Control[] { sign, mMeaning, mQuestion });
			Controls.Add(panel);
		}

		protected abstract string SampleIDField { get; }
		protected abstract string SampleNameField { get; }
		protected abstract string DateTimeField { get; }

		public override void InitializeView(DataSet dataSet, ViewDataState dataInit)
		{
			base.InitializeView(dataSet, dataInit);
			DataGridView grid = SampleGrid();
			if (grid != null)
				grid.SelectionChanged += delegate
				{
					DataRow row = SelectedSample();
					mQuestion.Text = row == null ? "" : "Sign " + row[SampleNameField] + " of " + row[DateTimeField] + "?";
				};
		}

		private DataGridView SampleGrid()
		{
			return mDataSet.Tables.Count > 0 ? GetGrid(mDataSet.Tables[0].TableName) : null;
		}

		private DataRow SelectedSample()
		{
			DataGridView grid = SampleGrid();
			return grid == null || grid.CurrentRow == null ? null : ((DataRowView)grid.CurrentRow.DataBoundItem).Row;
		}

		private void Sign()
		{
			DataRow row = SelectedSample();
			if (row == null)
				return;
			try
			{
				int sampleID = Convert.ToInt32(row[SampleIDField]);
				ICfr21BSTier cfr21BSTier = SessionRef.GetCfr21BSTier();
				if (!cfr21BSTier.Validate21CFRData(sampleID))
					mQuestion.Text = row[SampleNameField] + " can not be signed";
				else
				{
					cfr21BSTier.Save21CFRData(new CFR21(mMeaning.Text), sampleID);
					mQuestion.Text = "Signed " + row[SampleNameField];
				}
			}
			catch (Exception e)
			{
				mQuestion.Text = e.Message;
			}
		}
	}
}
