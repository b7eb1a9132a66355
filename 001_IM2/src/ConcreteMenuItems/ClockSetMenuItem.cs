/*
 * Clock Set menu entry that shows the current Clock time as day/month/year hours:minutes while
 * active, refreshed every second.
 */
using System;
using System.Windows.Forms;
using Evvinia.CEApp.Menu;
using Evvinia.Resources;
using MenuItem = Evvinia.CEApp.Menu.MenuItem;

namespace Evvinia.CEApp.ConcreteMenuItems
{
	 internal class ClockSetMenuItem : MenuItem
	{
		private Timer timer;

		public ClockSetMenuItem()
		{
			Title = Translator.Translate("Title", "Clock Set");
			Icon = MenuIcons.SetClock;
		}

		private void ShowClock()
		{
			SubTitle = Clock.Now.ToString("dd/MM/yyyy HH:mm");
		}

		public override void Activate()
		{
			// Each Activate creates a new one-second Windows Forms timer. DeActivate disables and
			// disposes it, so DeActivate must only follow an Activate.
			timer = new Timer {Interval = 1000, Enabled = true};
			timer.Tick += timer_Tick;
			ShowClock();
		    base.Activate();
		}

		public override void DeActivate()
		{
			timer.Enabled = false;
			timer.Tick -= timer_Tick;
			timer.Dispose();
		}

		private void timer_Tick(object sender, EventArgs e)
		{
			ShowClock();
			Update();
		}
	}
}
