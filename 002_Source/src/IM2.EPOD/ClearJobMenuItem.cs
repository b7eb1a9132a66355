/*
 * Menu entry labelled "Clear Job Data" with the data maintenance icon; when activated it shows the
 * current job set's displayed ID and local date as its subtitle.
 */
using Evvinia.CEApp.Menu;
using static Evvinia.CEApp.Processes.RunActivity;

namespace Evvinia.CEApp.ConcreteMenuItems
{
    public class ClearJobMenuItem : MenuItem
    {
        public ClearJobMenuItem()
        {
            Title = Translator.Translate("Title", "Clear Job Data");
            Icon = Evvinia.Resources.MenuIcons.DataMaintenance;
        }

        /// <summary>
        /// Without a current job set the subtitle is empty; otherwise the date is converted to
        /// local time and formatted with the translated RunDateFormat, or day/month/year by
        /// default.
        /// </summary>
        public override void Activate()
        {
            var data = JobSetStrategy.GetCurrentJobSet();
            string subTitle = "";
            if(data!=null)
            {
            var time = data.JobSetDate.Value;
            string timeformat = Translator.TextWithDefault("RunDateFormat", "dd/MM/yyyy");
            subTitle = data.DisplayedJobSetID + " - " + time.ToLocalTime().ToString(timeformat);
            }
            SubTitle = string.IsNullOrEmpty(subTitle) ? "" : subTitle;
        }
    }
}
