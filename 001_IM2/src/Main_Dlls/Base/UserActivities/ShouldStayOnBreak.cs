/*
 * Decides whether a break flow returns to the break screen. It reads the observer as a break
 * source and, only when a break is starting, looks up a "StayInBreakScreen" flag keyed by the
 * break type in the user-activities configuration, defaulting to false.
 */
using Evvinia.CEApp.ProcessControl;

namespace Evvinia.CEApp.Processes.UserActivities
{
    public class ShouldStayOnBreak : SimpleProcessControlLogic
    {
        #region IProcessControl

        public override void Run()
        {
            // The cast throws if the observer is not a break source.
            IStartEndBreakSource breakSrc = (IStartEndBreakSource)Observer;
            ConfigurationLoader cl = new ConfigurationLoader(ConfigurationLoader.GroupName.UserActivities);
            bool stayOnBreak = false;
            stayOnBreak = breakSrc.IsStart && cl.BoolConfigValue("StayInBreakScreen", breakSrc.BreakType.ToString(), false);

            // Branch 0 means stay on break and 1 means carry on; the break base flow routes only
            // branch 0, to ConfigureStayOnBreak.
            WorkflowResult = new WorkflowResults(ProcessResults.Next, stayOnBreak ? 0 : 1);
        }

        #endregion


    }
}
