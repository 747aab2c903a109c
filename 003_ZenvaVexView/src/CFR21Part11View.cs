/*
 * Specializes a CFR21ResearchView by naming the columns that hold a sample's id, name and
 * timestamp. The base class reads these through the three overridden properties. Construction with
 * properties and a session also turns off the designer view, while disposal and InitializeView
 * only forward to the base class.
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
	public class CFR21Part11View : CFR21ResearchView
	{
		private System.ComponentModel.IContainer components;
		public CFR21Part11View()
		{
			InitializeComponent();
		}
		public CFR21Part11View(SherpaViewProp prop, ISession iSess) : base(prop, iSess)
		{
			InitializeComponent();
            // Set after InitializeComponent has laid out the form. The parameterless constructor
            // does not set this flag.
            DesignerViewEnabled = false;
        }
		protected override void Dispose( bool disposing )
		{
			base.Dispose(disposing);
		}
		protected override string SampleIDField
		{
			get {return("Id");}
		}
		protected override string SampleNameField
		{
			get {return("SampleName");}
		}
		protected override string DateTimeField
		{
			get {return("StorageDate");}
		}
        public override void InitializeView(DataSet dataSet,ViewDataState dataInit)
        {
            base.InitializeView(dataSet, dataInit);
        }
        #region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CFR21ResearchView));
			this.SuspendLayout();
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(1284, 868);
			this.Name = "StarResearchView";
			this.ResumeLayout(false);
		}
		#endregion
    }
}
