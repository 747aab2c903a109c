/*
 * A view filled by one rich text box, which is loaded from its prop's RichText when built and
 * writes each edit back into that prop as RTF.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Sherpa.View;
using Sherpa.BusinessProxy.Interface;

namespace ZenvaVex.View
{
    /// <summary>
    /// Rich text view: shows and edits the rich text kept in its StdDemoRichTextProp.
    /// </summary>
    public class StdDemoRichTextView : SherpaView
    {
        private StdDemoRichTextProp mProp;
        private System.Windows.Forms.RichTextBox richTextBox1;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// This constructor leaves mProp null, so edits stay only in the box.
        /// </summary>
        public StdDemoRichTextView()
        {
            InitializeComponent();
        }

        public StdDemoRichTextView(SherpaViewProp prop, ISession iSess) : base(prop, iSess)
        {
            // This must run first, because it creates richTextBox1 and wires its TextChanged
            // handler.
            InitializeComponent();
            mProp = (StdDemoRichTextProp)prop;
            // With no saved text the box starts empty.
            if (mProp.RichText != null)
                richTextBox1.Rtf = mProp.RichText;
        }

        private void richTextBox1_TextChanged(object sender, EventArgs e)
        {
            // mProp is null only in a view built with the parameterless constructor.
            if (mProp != null)
                mProp.RichText = richTextBox1.Rtf;
        }
        #region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.richTextBox1 = new System.Windows.Forms.RichTextBox();
			this.SuspendLayout();
			this.richTextBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.richTextBox1.Name = "richTextBox1";
			this.richTextBox1.TextChanged += new System.EventHandler(this.richTextBox1_TextChanged);
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(800, 600);
			this.Controls.Add(this.richTextBox1);
			this.Name = "StdDemoRichTextView";
			this.ResumeLayout(false);
		}
		#endregion
    }
}
