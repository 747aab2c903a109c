/*
 * Tests the view add-in manager. Each view type opens under a counted name and is rebuilt from its
 * saved properties. The samples view hides its id columns, typed rich text survives a save and
 * restore, and streams with foreign or unreadable properties raise ViewException. Restore saves a
 * view's properties to a stream, rewinds it, and asks the same manager for a view of that type
 * built from the stream.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Sherpa.BSTierInterface;
using Sherpa.BusinessProxy;
using Sherpa.View;
using Sherpa.View.Research;
using Welbeto.SessionTypes;
using Welbeto.SherpaExceptions;
using Xunit;
using ZenvaVex.Data;
using ZenvaVex.View;

namespace ZenvaVex.Tests
{
	public class ViewTests
	{
		/// <summary>
		/// Only the view type name is filled in; the other ViewInfo arguments are null or false.
		/// </summary>
		private static ViewInfo Info(string viewTypeName)
		{
			return new ViewInfo(null, null, viewTypeName, null, null, false);
		}

		private static SherpaView Restore(ViewAddInMgr manager, SherpaView view, string viewTypeName)
		{
			MemoryStream stream = new MemoryStream();
			view.ViewProp.SaveProp(stream);
			stream.Position = 0;
			// No session is passed, because restoring needs only the stream and the type name.
			return manager.GetView(stream, Info(viewTypeName), null);
		}

		[Theory]
		[InlineData("LabSpeedDemoSamplesView", "Research 2")]
		[InlineData("JournalView", "Research 2")]
		[InlineData("CFR21Part11View", "Research 2")]
		[InlineData("StdDemoRichTextView", "Rich Text View 2")]
		public void ViewsOpenNewAsCountedAndRestoredFromTheirProperties(string viewTypeName, string secondName)
		{
			ViewAddInMgr manager = new ViewAddInMgr();
			// The first view takes the first name, so the second view from the same manager is
			// numbered 2.
			manager.GetView(null, Info(viewTypeName), null);
			SherpaView view = manager.GetView(null, Info(viewTypeName), null);
			Assert.Equal(secondName, view.ViewProp.Name);
			// The type name given in ViewInfo is also the class name of the view that is built.
			Assert.Equal(viewTypeName, view.GetType().Name);

			SherpaView restored = Restore(manager, view, viewTypeName);
			// The restored view keeps the saved name instead of taking a third number.
			Assert.Equal(secondName, restored.ViewProp.Name);
			Assert.Equal(view.GetType(), restored.GetType());
		}

		[Fact]
		public void SamplesViewHidesTheInternalIds()
		{
			string file;
			BSTSample tier = DemoDb.Connect<BSTSample>(DemoDb.Access, out file);
			tier.NewSetupParams();
			tier.Acquire(AcquisitionType.Query);
			SherpaView view = new ViewAddInMgr().GetView(null, Info("LabSpeedDemoSamplesView"), new Session(tier));
			view.InitializeView(tier.DataSetRef, ViewDataState.Init);
			view.Show();

			DataGridView grid = SampleBrowserDlgTests.Find<DataGridView>(view, "Samples");
			string[] shown = grid.Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).Select(c => c.Name).ToArray();
			object[] fields = SampleBrowserDlgTests.Find<ListBox>(view, "lstFields").Items.Cast<object>().ToArray();
			// Internal key columns are neither visible in the grid nor offered as Table.Column
			// entries in lstFields.
			foreach (string id in new[] { "Id", "LibraryId", "MethodId", "UserId", "SampleTypeId" })
			{
				Assert.DoesNotContain(id, shown);
				Assert.DoesNotContain("Samples." + id, fields);
			}
			Assert.Contains("SampleName", shown);
			Assert.Contains("Samples.SampleName", fields);
			// ElementLines.LineKey is also kept out of the field list.
			Assert.DoesNotContain("ElementLines.LineKey", fields);
			view.Close();
		}

		[Fact]
		public void TypedRichTextComesBackAfterSaveAndRestore()
		{
			ViewAddInMgr manager = new ViewAddInMgr();
			SherpaView view = manager.GetView(null, Info("StdDemoRichTextView"), null);
			SampleBrowserDlgTests.Find<RichTextBox>(view, "richTextBox1").Text = "Calibration checked";
			SherpaView restored = Restore(manager, view, "StdDemoRichTextView");
			// Trailing newlines are dropped before comparing, since the restored text may end with
			// one.
			Assert.Equal("Calibration checked", SampleBrowserDlgTests.Find<RichTextBox>(restored, "richTextBox1").Text.TrimEnd('\n'));
		}

		/// <summary>View properties of a type that no view of the add-in saves.</summary>
		[Serializable]
		private class OtherProp : ResearchProp
		{
			public OtherProp() { }
			protected OtherProp(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt) { }
		}

		[Fact]
		public void PropertiesOfAnotherTypeAreRefused()
		{
			MemoryStream stream = new MemoryStream();
			new OtherProp().SaveProp(stream);
			stream.Position = 0;
			// OtherProp derives from ResearchProp, yet the manager refuses it, because no view of
			// the add-in saves that type.
			Assert.Throws<ViewException>(() => new ViewAddInMgr().GetView(stream, Info("LabSpeedDemoSamplesView"), null));
		}

		[Fact]
		public void StreamWithoutViewPropertiesGivesViewException()
		{
			// Three bytes that do not form a properties stream raise ViewException.
			Assert.Throws<ViewException>(() => new ViewAddInMgr().GetView(new MemoryStream(new byte[] { 1, 2, 3 }), Info("LabSpeedDemoSamplesView"), null));
		}
	}
}
