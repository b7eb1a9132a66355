/*
 * Logon step for a new user. Depending on configuration it ends any active journey and clears the
 * current run, then always continues with Next. Its event time is the current UTC clock.
 */
using System;
using Evvinia.CEApp.ProcessControl.ProcessControllerBases;
using Evvinia.CEApp.ProcessControl;
using Evvinia.CEApp.Forms;
using static Evvinia.CEApp.Processes.RunActivity;


namespace Evvinia.CEApp.Processes.UserActivities
{
    public class EPODNewUserLoggedOnActions : SimpleProcessControlLogic, IEventTimeSource
    {
        public override void Run()
        {
            var cl = new ConfigurationLoader("Config");
            // Values 1 and 2 both end an active journey. A value of 0, a missing setting (default
            // 0) or any other value does nothing.
            switch (cl.IntConfigValue("EndJourneyOnLogon", 0))
            {
                case 1:
                case 2:
                    if (JobSetStrategy.OnJourney)
                        JobSetStrategy.EndJourney(Clock.UtcNow, null);
                    
                    break;
                case 0:
                default:
                    break;
            }
            // Defaults to true, so the current run is cleared unless the setting turns it off.
            if (cl.BoolConfigValue("ClearJobSetOnNewUserLogon", true))
            {
                JobSetStrategy.ClearCurrentRun();
            }

            WorkflowResult = ProcessResults.Next;
        }

        DateTime IEventTimeSource.EventTime
        {
            get
            {
                return Clock.UtcNow;
            }
        }
    }
}
