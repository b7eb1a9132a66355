/*
 * Reboot menu entry whose subtitle shows device uptime in days, hours and minutes. It is refreshed
 * on Activate and every 30 seconds while active.
 */
using System;
using System.Windows.Forms;
using Evvinia.CEApp.Menu;
using Evvinia.Resources;
using MenuItem = Evvinia.CEApp.Menu.MenuItem;

namespace Evvinia.CEApp.ConcreteMenuItems
{
	 internal class RebootMenuItem : MenuItem
	{
		private Timer timer;

		public RebootMenuItem()
		{
			Title = Translator.Translate("Title", "Reboot");
			Icon = MenuIcons.Reboot;
		}

		public override void Activate()
		{
			timer = new Timer {Interval = 30000, Enabled = true};
			timer.Tick += timer_Tick;

			ShowUpTime();
			base.Activate();
		}

		public override void DeActivate()
		{
			timer.Enabled = false;
			timer.Tick -= timer_Tick;
			timer.Dispose();
		}

		public void ShowUpTime()
		{
			// Days is the whole-day count, and Hours and Minutes are the remainders. For example,
			// 26 h 5 min of uptime reads "Device uptime 1d 2h 5m" with the default template.
			var upTime = Clock.DeviceUpTime;
			SubTitle = Translator.TranslateFormat("UpTimeFormat", "Device uptime {0}d {1}h {2}m", upTime.Days, upTime.Hours,
			                                      upTime.Minutes);
		}

		private void timer_Tick(object sender, EventArgs e)
		{
			ShowUpTime();
		}
	}
}
