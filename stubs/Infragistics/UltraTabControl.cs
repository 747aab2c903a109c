// Stand-in for the third-party tab control: a plain WinForms TabControl with the members the
// dialogs call. Not the vendor's control.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win
{
	public enum UIElementButtonStyle { Default, WindowsXPCommandButton }
}

namespace Infragistics.Win.UltraWinTabs
{
	public enum TabOrientation { Top, Bottom }
}

namespace Infragistics.Win.UltraWinTabControl
{
	public class UltraTabPageControl : TabPage { }

	public class UltraTabSharedControlsPage : UltraTabPageControl { }

	public class UltraTab
	{
		public UltraTabPageControl TabPage;
		public string Text;
	}

	public class SelectedTabChangedEventArgs : EventArgs { }

	public delegate void SelectedTabChangedEventHandler(object sender, SelectedTabChangedEventArgs e);

	/// <summary>Shows one page a tab in Tabs order; the shared controls page is not shown.</summary>
	public class UltraTabControl : TabControl, ISupportInitialize
	{
		public List<UltraTab> Tabs = new List<UltraTab>();
		public UltraTabSharedControlsPage SharedControlsPage;
		public UIElementButtonStyle TabButtonStyle;
		public event SelectedTabChangedEventHandler SelectedTabChanged;

		public Infragistics.Win.UltraWinTabs.TabOrientation TabOrientation
		{
			set { Alignment = value == Infragistics.Win.UltraWinTabs.TabOrientation.Bottom ? TabAlignment.Bottom : TabAlignment.Top; }
		}

		public void BeginInit() { }

		public void EndInit()
		{
			TabPages.Clear();
			foreach (UltraTab tab in Tabs)
			{
				tab.TabPage.Text = tab.Text;
				TabPages.Add(tab.TabPage);
			}
		}

		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			base.OnSelectedIndexChanged(e);
			if (SelectedTabChanged != null)
				SelectedTabChanged(this, new SelectedTabChangedEventArgs());
		}
	}
}
