/*
 * Carries a default run ID and default date for job set selection.
 */
using System;
using Evvinia.CEApp.ProcessControl;

namespace Evvinia.CEApp.Processes.RunActivities
{
    public class JobSetSelectionData
    {
        public string DefaultRunID;
        public DateTime DefaultDate;
    }
}
