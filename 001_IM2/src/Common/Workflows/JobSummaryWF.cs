/*
 * Names the integer branch values that job summary workflow steps report and route on, so steps
 * and workflow definitions can share one name per value. The values are assigned by hand and start
 * at 10. They have gaps: 20, 21, 28 to 32 and 42 to 47 are unused. A new branch needs a value that
 * is not already listed here, because a duplicate would make two branches indistinguishable.
 */
using Evvinia.CEApp.Process;
using Evvinia.CEApp.ProcessControl;
using Evvinia.CEApp.Processes.Events;
using Evvinia.CEApp.Processes;

namespace Evvinia.CEApp.Process
{
    public class JobSummaryWF : WF
    {
        #region Branches

        public const int BranchBack = 10;
        public const int BranchNextPage = 11;
        public const int BranchPrevPage = 12;
        public const int BranchFailJob = 13;
        public const int BranchUpdateETA = 14;
        public const int BranchFailTask = 15;
        public const int BranchJobSummary = 16;
        public const int BranchTaskList = 17;
        public const int BranchAdditionalData = 18;
        public const int BranchRejectJob = 19;
        public const int BranchShowSatNav = 22;
        public const int BranchShowPhoneList = 23;
        public const int BranchTaskSelected = 24;
        public const int BranchJobList = 25;
        public const int BranchTaskListOrStartTask = 26;
        public const int BranchStartTask = 27;
        public const int BranchTransferRequest = 33;
        public const int BranchShowJobRejectForm = 34;
        public const int BranchShowCatSelection = 35;
        public const int BranchJobListSaveCapReq = 36;
        public const int BranchTaskInfoForm = 37;
        public const int BranchShowETACatSelection = 38;
        public const int BranchAllTasksCompleted = 39;
        public const int BranchAgain = 40;
        public const int BranchAdditionalJobInfo = 41;
        public const int BranchPauseCheck = 48;
        public const int BranchSynchJobset = 49;

        #endregion
    }
}
