/*
 * Reads two integer settings from a configuration loader once, at construction, and exposes them
 * as read-only job-set enforcement flags. Each setting accepts 0 for off and 1 or -1 for on. Any
 * other value throws, so a bad configuration fails when the object is built rather than when a
 * flag is read.
 */
namespace Evvinia.CEApp.Processes.RunActivities
{
    using System;

    public class JobSetEnforcementStrategy : IJobSetEnforcementStrategy
    {
        public JobSetEnforcementStrategy(ConfigurationLoader runActivity)
        {
            // Example: a stored value of -1 sets EnforceEndOfJourney to true, while 2 throws
            // ArgumentOutOfRangeException naming RunActivity.EnforceEndOfJourney.
            switch (runActivity.IntConfigValue("EnforceEndOfJourney"))
            {
                case 0:
                    EnforceEndOfJourney = false;
                    break;
                case 1:
                case -1:
                    EnforceEndOfJourney = true;
                    break;

                default:
                    throw new ArgumentOutOfRangeException("RunActivity.EnforceEndOfJourney");
            }

            switch (runActivity.IntConfigValue("EnforceClearJobData"))
            {
                case 0:
                    EnforceClearJobData = false;
                    break;
                case 1:
                case -1:
                    EnforceClearJobData = true;
                    break;

                default:
                    throw new ArgumentOutOfRangeException("RunActivity.EnforceClearJobData");
            }
        }

        /// <summary>
        /// These initial values never survive construction, because each switch above either
        /// assigns the flag or throws.
        /// </summary>
        private bool enforceEndOfJourney = false;
        public bool EnforceEndOfJourney 
        {
            get { return enforceEndOfJourney; }
            private set { enforceEndOfJourney = value; }
        }

        private bool enforceClearJobData = false;
        public bool EnforceClearJobData
        {
            get { return enforceClearJobData; }
            private set { enforceClearJobData = value; }
        }
    }
}
