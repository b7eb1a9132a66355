using Evvinia.CEApp.AppWide;
using Evvinia.CEApp.AppWide.LoadCheck;
using Evvinia.CEApp.Menu;
using IM2.EPOD.Resources;
using Evvinia.CEApp.Processes.RunActivity;
using Evvinia.CEApp.Processes.UserActivity;
using Evvinia.EPOD.EntryPoint;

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

        public void UpdateStatus()
        {
            Icon = MenuIcons.LoadCheck;

            if (!string.IsNullOrEmpty(JobSetStrategy.CurrentInternalJobSetID) &&
                UserAPI.PrimaryUser != null &&
                JobStatusHelper.Loaded)
            {
                var latestLoadCheckTime = LoadCheckMonitor.LatestLoadCheckTime;
                if (latestLoadCheckTime != null)
                {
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
            LoadCheckMonitor.StatusChanged += LoadCheckStatusChanged;
            UpdateStatus();
        }

        public override void DeActivate()
        {
            LoadCheckMonitor.StatusChanged -= LoadCheckStatusChanged;
        }

        private void LoadCheckStatusChanged(object sender, LoadCheckStatusChangedEventArgs loadCheckStatusChangedEventArgs)
        {
            UpdateStatus();
            Update();
        }

        #endregion      
    }
}
