/*
 * Research view over a "Samples" table and an "ElementLines" table, built by ViewAddInMgr for the
 * "LabSpeedDemoSamplesView" type name. After the base class initializes the view from the data
 * set, InitializeView hides the id and key columns of both tables and removes them as fields, so
 * only the remaining columns stay visible and usable.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

using Sherpa;
using Sherpa.View;
using Sherpa.View.Research;
using Sherpa.BusinessProxy.Interface;

using Welbeto.SessionTypes;
using Welbeto.SherpaExceptions;

namespace ZenvaVex.View
{
    /// <summary>
    /// Research view of the demo samples.
    /// </summary>
    public class LabSpeedDemoSamplesView : ResearchView
    {
        /// <summary>
        /// Table name shared by every Samples hide and remove call in InitializeView.
        /// </summary>
        private const string mParentTable = "Samples";

        private System.ComponentModel.IContainer components;

        public LabSpeedDemoSamplesView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Unlike the journal and 21 CFR views, this constructor does not set DesignerViewEnabled.
        /// </summary>
        public LabSpeedDemoSamplesView(SherpaViewProp prop, ISession iSess) : base(prop, iSess)
        {
            InitializeComponent();
        }
        #region Dispose
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }
        #endregion
        #region Initialize View
        /// <summary>
        /// Hide and remove the internal id columns
        /// </summary>
        /// <param name="dataSet"></param>
        public override void InitializeView(DataSet dataSet, ViewDataState dataInit)
        {
            // The base call comes first, and the hide and remove calls below then adjust the view
            // it has set up.
            base.InitializeView(dataSet, dataInit);
            
            // Each column is both hidden and removed as a field. The two calls are kept in pairs,
            // so a column added to one list belongs in the other too.
            HideColumn(mParentTable, "Id");
            HideColumn(mParentTable, "LibraryId");
            HideColumn(mParentTable, "MethodId");
            HideColumn(mParentTable, "UserId");
            HideColumn(mParentTable, "SampleTypeId");
            RemoveField(mParentTable, "Id");
            RemoveField(mParentTable, "LibraryId");
            RemoveField(mParentTable, "MethodId");
            RemoveField(mParentTable, "UserId");
            RemoveField(mParentTable, "SampleTypeId");

            // The same hide-and-remove pairing is applied to three ElementLines columns, with the
            // table named literally instead of through mParentTable.
            HideColumn("ElementLines", "SampleId");
            HideColumn("ElementLines", "LineIndex");
            HideColumn("ElementLines", "LineKey");
            RemoveField("ElementLines", "SampleId");
            RemoveField("ElementLines", "LineIndex");
            RemoveField("ElementLines", "LineKey");
        }
        #endregion
        #region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(LabSpeedDemoSamplesView));
			this.SuspendLayout();
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(1284, 868);
			this.Name = "DemoResearchView";
			this.ResumeLayout(false);
		}
		#endregion
    }
}
