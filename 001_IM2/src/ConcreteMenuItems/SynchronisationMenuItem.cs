/*
 * Synchronisation menu entry whose subtitle summarises the sync processes registered as Full and
 * Main: in progress, failed, or how long ago Main finished. The status is recomputed on Activate
 * and every 15 seconds by a timer that DeActivate disposes.
 */
using System;
using System.Windows.Forms;
using Evvinia.CEApp.Menu;
using Evvinia.CEApp.Processes;
using Evvinia.Resources;
using MenuItem = Evvinia.CEApp.Menu.MenuItem;

namespace Evvinia.CEApp.ConcreteMenuItems
{
	internal class SynchronisationMenuItem : MenuItem
	{
		/// <summary>
		/// All display strings are translated once in the constructor. The "ago" formats render
		/// their double argument with no decimals.
		/// </summary>
		private Timer _timer;
		private readonly string _inProgress;
		private readonly string _syncFailed;
		private readonly string _syncCompleted;
		private readonly string _secondsAgoFormat;
		private readonly string _minutesAgoFormat;
		private readonly string _hoursAgoFormat;
		private readonly string _daysAgoFormat;

		public SynchronisationMenuItem()
		{
			Title = Translator.Translate("Title", "Synchronisation");
			Icon = MenuIcons.Synchronisation;
			_inProgress = Translator.Translate("InProgress", "In Progress");
			_syncFailed = Translator.Translate("SyncFailed", "Synchronisation Failed");
			_syncCompleted = Translator.Translate("SyncCompleted", "Synchronisation Completed");
			_secondsAgoFormat = Translator.Translate("SecondsAgoFormat", "{0:0} seconds ago");
			_minutesAgoFormat = Translator.Translate("MinutesAgoFormat", "{0:0} minutes ago");
			_hoursAgoFormat = Translator.Translate("HoursAgoFormat", "{0:0} hours ago");
			_daysAgoFormat = Translator.Translate("DaysAgoFormat", "{0:0} days ago");
		}

		/// <summary>
		/// A Full process in progress takes priority. Otherwise Main's failure count and then its
		/// completion time decide the text. If Full exists but Main does not, SubTitle keeps its
		/// previous text.
		/// </summary>
		private void UpdateStatus()
		{
			var fullProcess = SynchronisationControl.Lookup(@"Full");
			var mainProcess = SynchronisationControl.Lookup(@"Main");

			if (fullProcess != null)
			{
				if (fullProcess.InProgess)
				{
					SubTitle = _inProgress;
				}
				else
				{
					if (mainProcess != null)
					{
						if (mainProcess.Completed.HasValue)
						{
							if (mainProcess.ProfileFailureCount > 0)
							{
								SubTitle = _syncFailed;
							}
							else
							{
								// The time since Main completed picks the wording. Under 30 s,
								// including a negative difference, shows the completed text. With
								// the default formats, 45 s gives "45 seconds ago", 10.4 min gives
								// "10 minutes ago", 75 min gives "1 hours ago" and 50 h gives "2
								// days ago".
								var diff = Clock.UtcNow.Subtract(mainProcess.Completed.Value);
								if (diff.TotalSeconds < 30)
								{
									SubTitle = _syncCompleted;
								}
								else if (diff.TotalMinutes < 1)
								{
									SubTitle = string.Format(_secondsAgoFormat, diff.TotalSeconds);
								}
								else if (diff.TotalHours < 1)
								{
									SubTitle = string.Format(_minutesAgoFormat, diff.TotalMinutes);
								}
								else if (diff.TotalHours < 24)
								{
									SubTitle = string.Format(_hoursAgoFormat, diff.TotalHours);
								}
								else
								{
									SubTitle = string.Format(_daysAgoFormat, diff.TotalDays);
								}
							}
						}
						else
						{
							// Main has not completed yet, so nothing is shown.
							SubTitle = "";
						}
					}
				}
			}
			else
			{
				SubTitle = "";
			}
		}

		public override void Activate()
		{
			_timer = new Timer {Interval = 15000, Enabled = true};
			_timer.Tick += TimerTick;
			UpdateStatus();
			base.Activate();
		}

		public override void DeActivate()
		{
			_timer.Enabled = false;
			_timer.Tick -= TimerTick;
			_timer.Dispose();
		}

		private void TimerTick(object sender, EventArgs e)
		{
			UpdateStatus();
			Update();
		}
	}
}
