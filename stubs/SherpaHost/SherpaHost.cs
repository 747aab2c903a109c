// Stand-in for the host program: it does the host's part and no more. It creates the ZenvaVex.Data
// BSTier named on the command line, connects it, shows its setup dialog, acquires, and shows the
// view that the tier's view add-in makes, with Setup, Refresh, "Refresh new samples" and the add-in's
// own view list. VIEWFILE is the session file: the setup params, then the view properties.
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Sherpa.Branding;
using Sherpa.BSTierInterface;
using Sherpa.BusinessProxy;
using Sherpa.DataTierInterface;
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
		private BrowserParam mSetupParams;

		[STAThread]
		public static int Main(string[] args)
		{
			if (args.Length < 4)
			{
				Console.Error.WriteLine("usage: SherpaHost.exe BSTIER PROVIDERTYPE \"Data Source=FILE\"|registry VIEWTYPE [VIEWFILE]");
				return 2;
			}
			try
			{
				BSTier bsTier = (BSTier)Activator.CreateInstance(typeof(ZenvaVex.Data.IDemo).Assembly.GetType("ZenvaVex.Data." + args[0], true));
				string[] providers = Array.ConvertAll(bsTier.GetProviderList(), delegate(ProviderType type) { return type.ToString(); });
				if (Array.IndexOf(providers, args[1]) < 0)
				{
					Console.Error.WriteLine(args[0] + " takes only the provider types: " + string.Join(", ", providers));
					return 2;
				}
				bool fromRegistry = args[2] == "registry" && bsTier.HasAddinConnectionHandler();
				bsTier.Connect(new DBConnection((ProviderType)Enum.Parse(typeof(ProviderType), args[1]),
					fromRegistry ? SourceHandler.SourceFromRegistry : SourceHandler.SourceFromUser, fromRegistry ? null : args[2]));
				bsTier.TestConnection();
				string sessionFile = args.Length > 4 ? args[4] : null;
				Stream session = sessionFile != null && File.Exists(sessionFile) ? new MemoryStream(File.ReadAllBytes(sessionFile)) : null;
				BrowserParam setupParams = (BrowserParam)(session != null ? bsTier.LoadSetupParams(session) : bsTier.NewSetupParams());
				if (bsTier.Setup().ShowDialog() != DialogResult.OK)
					return 0;
				bsTier.Acquire(AcquisitionType.Query);
				Application.Run(new HostForm(bsTier, setupParams, args[3], sessionFile, session));
				return 0;
			}
			catch (Exception e)
			{
				Console.Error.WriteLine(e.Message + (e.InnerException == null ? "" : ": " + e.InnerException.Message));
				return 1;
			}
		}

		public HostForm(BSTier bsTier, BrowserParam setupParams, string viewType, string sessionFile, Stream session)
		{
			mBSTier = bsTier;
			mSetupParams = setupParams;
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
			ToolStripMenuItem refreshNew = new ToolStripMenuItem("Refresh new samples");
			refreshNew.Checked = setupParams.IsRefreshNewSamplesState;
			refreshNew.CheckOnClick = true;
			refreshNew.CheckedChanged += delegate { Run(delegate { mBSTier.SetRefreshNewSamples(refreshNew.Checked, sessionFile); }); };
			menu.Items.Add(new ToolStripMenuItem("Options", null, refreshNew));
			ToolStripMenuItem views = new ToolStripMenuItem("Views");
			foreach (ViewInfo info in mViewAddInMgr.GetViewList(null))
			{
				ViewInfo viewInfo = info;
				views.DropDownItems.Add(info.Description, null, delegate { Run(delegate { OpenView(viewInfo, null, null); }); });
			}
			menu.Items.Add(views);
			Controls.Add(menu);
			MainMenuStrip = menu;
			OpenView(new ViewInfo(null, null, viewType, viewType, null, false), session, sessionFile);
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

		/// <summary>A new view, or one restored from the rest of the session; with a session file, the
		/// setup params and then the view properties are saved there on exit.</summary>
		private void OpenView(ViewInfo viewInfo, Stream session, string sessionFile)
		{
			SherpaView view = mViewAddInMgr.GetView(session, viewInfo, mSession);
			if (view == null)
				throw new ArgumentException("The view add-in has no view " + viewInfo.ViewTypeName);
			if (sessionFile != null)
				view.FormClosing += delegate
				{
					using (Stream stream = File.Create(sessionFile))
					{
						mSetupParams.Save(stream);
						view.ViewProp.SaveProp(stream);
					}
				};
			view.MdiParent = this;
			view.InitializeView(mBSTier.DataSetRef, ViewDataState.Init);
			view.WindowState = FormWindowState.Maximized;
			view.Show();
		}
	}
}
