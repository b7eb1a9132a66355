/*
 * Uses the saved entered run ID as the internal job set ID as-is, and never flags an error as
 * retryable.
 */
namespace Evvinia.CEApp.Processes.RunActivities
{
    class BasicJobSetSelectionStrategy : JobSetSelectionStrategyBase
    {
        protected override string ConfigurationName { get { return "BasicStrategy"; } }

        public override string GetNewInternalJobSetID(out bool canRetryError)
        {
            canRetryError = false;

            string internalJobSetID = AppRecording.Load(SystemName, "RunID");

            return internalJobSetID;
        }
    }
}
