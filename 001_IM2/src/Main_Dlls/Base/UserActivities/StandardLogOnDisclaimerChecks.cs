/*
 * Chooses the logon branch from the "LogOnShowDisclaimer" setting in the Config group. True leads
 * to ShowDisclaimer (1) and anything else to NoDisclaimer (2). Both results carry Next, so only
 * the branch number differs.
 */
namespace Evvinia.CEApp.Processes.UserActivities
{
    using Evvinia.CEApp.ProcessControl;
    using BraneRio;

    /// <summary>
    /// Check that we should be showing a disclaimer
    /// </summary>
    public class StandardLogOnDisclaimerChecks : SimpleProcessControlLogic
    {
        /// <summary>
        /// These branch numbers are what the owning flow's table must route on.
        /// </summary>
        public const int ShowDisclaimer = 1;
        public const int NoDisclaimer = 2;

        #region IProcessControl

        public override void Run()
        {
            ConfigurationLoader cfl = new ConfigurationLoader(@"Config");
            if (cfl.BoolConfigValue("LogOnShowDisclaimer") == true)
            {
                WorkflowResult = new WorkflowResults(ProcessResults.Next, ShowDisclaimer);
            }
            else
            {
                WorkflowResult = new WorkflowResults(ProcessResults.Next, NoDisclaimer);
            }            
        }

        #endregion
    }
}
