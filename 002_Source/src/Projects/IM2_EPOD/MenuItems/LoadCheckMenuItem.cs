/*
 * Shows when the load was last checked, as a subtitle under a translated title. Activate
 * subscribes to the shared LoadCheckMonitor's StatusChanged event and then builds the subtitle.
 * Each event rebuilds the subtitle and calls Update. DeActivate removes the handler, so the
 * monitor stops calling this item.
 */
using Evvinia.CEApp.AppWide;
using Evvinia.CEApp.AppWide.LoadCheck;
using Evvinia.CEApp.Menu;
using IM2.EPOD.Resources;
using static Evvinia.CEApp.Processes.RunActivity;
using static Evvinia.CEApp.Processes.UserActivity;
using static Evvinia.EPOD.EntryPoint;

namespace Evvinia.CEApp.ConcreteMenuItems
{
    public class LoadCheckMenuItem : MenuItem
    {
        private readonly string checkedAtSubMenuFormat;
        private readonly string uncheckedSubMenuText;
        private readonly string uncheckableSubMenuText;

        public LoadCheckMenuItem()
        {
            Title = Translator.Text("Title");
            
            checkedAtSubMenuFormat = Translator.Text("SubTitle_CheckedAt");
            uncheckedSubMenuText = Translator.Text("SubTitle_Unchecked");
            uncheckableSubMenuText = Translator.Text("SubTitle_Uncheckable");
        }

        #region Status

        /// <summary>
        /// Picks one of three texts. The uncheckable text is shown unless a current internal job
        /// set ID, a primary user and loaded job status all exist. Otherwise the unchecked text is
        /// shown when the monitor has no latest check time, and the checked-at format filled with
        /// that time is shown when it has one.
        /// </summary>
        public void UpdateStatus()
        {
            // The icon is set at the start of every call, so any other value put on Icon is
            // replaced at each refresh.
            Icon = MenuIcons.LoadCheck;

            if (!string.IsNullOrEmpty(JobSetStrategy.CurrentInternalJobSetID) &&
                UserAPI.PrimaryUser != null &&
                JobStatusHelper.Loaded)
            {
                var latestLoadCheckTime = Evvinia.EPOD.EntryPoint.LoadCheckMonitor.LatestLoadCheckTime;
                if (latestLoadCheckTime != null)
                {
                    // The stored time is converted to local time and formatted relative to today
                    // in the Ago style before it is passed as the first format argument.
                    var loadCheckTimeStr = DateFormatting.SimpleDateTimeFormatter(
                       latestLoadCheckTime.Value.ToLocalTime(),
                       DateFormatting.TodayFormat.Ago);
                    SubTitle = string.Format(checkedAtSubMenuFormat,loadCheckTimeStr);
                }
                else
                {
                    SubTitle = uncheckedSubMenuText;
                }
            }
            else
            {
                SubTitle = uncheckableSubMenuText;
            }
        }

        #endregion

        #region Overrides of MenuItem

        public override void Activate()
        {
            Evvinia.EPOD.EntryPoint.LoadCheckMonitor.StatusChanged += LoadCheckStatusChanged;
            UpdateStatus();
        }

        public override void DeActivate()
        {
            Evvinia.EPOD.EntryPoint.LoadCheckMonitor.StatusChanged -= LoadCheckStatusChanged;
        }

        private void LoadCheckStatusChanged(object sender, LoadCheckStatusChangedEventArgs loadCheckStatusChangedEventArgs)
        {
            UpdateStatus();
            Update();
        }

        #endregion      
    }
}
