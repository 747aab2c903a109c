// Stand-in for the host program: it does the host's part and no more. It creates the ZenvaVex.Data
// BSTier named on the command line, connects it, shows its setup dialog, acquires, and shows the
// view that the tier's view add-in makes, with Setup, Refresh and the add-in's own view list.
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Sherpa.Branding;
using Sherpa.BSTierInterface;
using Sherpa.BusinessProxy;
using Sherpa.SherpaBSTier;
using Sherpa.View;
using Welbeto.DatabaseTypes;
using Welbeto.SessionTypes;
using Welbeto.TPDBConnection;

namespace SherpaHost
{
	public class HostForm : Form
	{
		private BSTier mBSTier;
		private IViewAddInMgr mViewAddInMgr;
		private Session mSession;

		[STAThread]
		public static int Main(string[] args)
		{
			if (args.Length < 4)
			{
				Console.Error.WriteLine("usage: SherpaHost.exe BSTIER PROVIDERTYPE \"Data Source=FILE\" VIEWTYPE [VIEWFILE]");
				return 2;
			}
			try
			{
				BSTier bsTier = (BSTier)Activator.CreateInstance(typeof(ZenvaVex.Data.IDemo).Assembly.GetType("ZenvaVex.Data." + args[0], true));
				bsTier.Connect(new DBConnection((ProviderType)Enum.Parse(typeof(ProviderType), args[1]), SourceHandler.SourceFromUser, args[2]));
				bsTier.TestConnection();
				bsTier.NewSetupParams();
				if (bsTier.Setup().ShowDialog() != DialogResult.OK)
					return 0;
				bsTier.Acquire(AcquisitionType.Query);
				Application.Run(new HostForm(bsTier, args[3], args.Length > 4 ? args[4] : null));
				return 0;
			}
			catch (Exception e)
			{
				Console.Error.WriteLine(e.Message + (e.InnerException == null ? "" : ": " + e.InnerException.Message));
				return 1;
			}
		}

		public HostForm(BSTier bsTier, string viewType, string viewFile)
		{
			mBSTier = bsTier;
			mSession = new Session(bsTier);
			Assembly addIn = Assembly.Load(bsTier.AddInViewAssembly);
			foreach (Type type in addIn.GetTypes())
				if (typeof(IViewAddInMgr).IsAssignableFrom(type))
					mViewAddInMgr = (IViewAddInMgr)Activator.CreateInstance(type);
			Text = Brand.BrandedString(Brand.BrandName) + " - " + bsTier.GetType().Name;
			IsMdiContainer = true;
			SetBounds(0, 0, 1200, 860);
			MenuStrip menu = new MenuStrip();
			menu.Items.Add("Setup", null, delegate { Run(Requery); });
			menu.Items.Add("Refresh", null, delegate { Run(delegate { ShowData(mBSTier.Refresh(), ViewDataState.Refresh); }); });
			ToolStripMenuItem views = new ToolStripMenuItem("Views");
			foreach (ViewInfo info in mViewAddInMgr.GetViewList(null))
			{
				ViewInfo viewInfo = info;
				views.DropDownItems.Add(info.Description, null, delegate { Run(delegate { OpenView(viewInfo, null); }); });
			}
			menu.Items.Add(views);
			Controls.Add(menu);
			MainMenuStrip = menu;
			OpenView(new ViewInfo(null, null, viewType, viewType, null, false), viewFile);
		}

		private void Run(MethodInvoker command)
		{
			try
			{
				command();
			}
			catch (Exception e)
			{
				MessageBox.Show(this, e.Message, Text);
			}
		}

		private void Requery()
		{
			if (mBSTier.Setup().ShowDialog() == DialogResult.OK)
				ShowData(mBSTier.Acquire(AcquisitionType.Requery), ViewDataState.Requery);
		}

		private void ShowData(System.Data.DataSet dataSet, ViewDataState state)
		{
			foreach (Form child in MdiChildren)
				((SherpaView)child).InitializeView(dataSet, state);
		}

		/// <summary>A new view, or one restored from viewFile when it exists and saved there on exit.</summary>
		private void OpenView(ViewInfo viewInfo, string viewFile)
		{
			SherpaView view;
			if (viewFile != null && File.Exists(viewFile))
				using (Stream stream = File.OpenRead(viewFile))
					view = mViewAddInMgr.GetView(stream, viewInfo, mSession);
			else
				view = mViewAddInMgr.GetView(null, viewInfo, mSession);
			if (view == null)
				throw new ArgumentException("The view add-in has no view " + viewInfo.ViewTypeName);
			if (viewFile != null)
				view.FormClosing += delegate
				{
					using (Stream stream = File.Create(viewFile))
						view.ViewProp.SaveProp(stream);
				};
			view.MdiParent = this;
			view.InitializeView(mBSTier.DataSetRef, ViewDataState.Init);
			view.WindowState = FormWindowState.Maximized;
			view.Show();
		}
	}
}
