/*
 * Connectivity menu entry whose subtitle shows profile and connection status from
 * ConnectivityFmtProv. It is refreshed on Activate and then every ten seconds while active.
 */
using System;
using System.Windows.Forms;
using Evvinia.CEApp.FormatProviders;
using Evvinia.CEApp.Menu;
using Evvinia.Resources;
using MenuItem = Evvinia.CEApp.Menu.MenuItem;

namespace Evvinia.CEApp.ConcreteMenuItems
{
	 internal class ConnectivityMenuItem : MenuItem
	{
		private Timer timer;
		private readonly ConnectivityFmtProv fmtProv = new ConnectivityFmtProv();

		public ConnectivityMenuItem()
		{
			Title = Translator.Translate("Title", "Connectivity");
			Icon = MenuIcons.Connectivity;
		}

		public override void Activate()
		{
			timer = new Timer {Interval = 10000, Enabled = true};
			timer.Tick += timer_Tick;

			ShowStatus();
		    base.Activate();
		}

		public override void DeActivate()
		{
			timer.Enabled = false;
			timer.Tick -= timer_Tick;
			timer.Dispose();
		}

		public void ShowStatus()
		{
			// Both placeholders format the same empty-string argument and differ only in their
			// specifiers, so ConnectivityFmtProv supplies all of the text, giving the shape
			// "profile (connection)".
			SubTitle = string.Format(fmtProv, "{0:profile} ({0:connection})", "");
		}

		private void timer_Tick(object sender, EventArgs e)
		{
			ShowStatus();
			Update();
		}
	}
}
