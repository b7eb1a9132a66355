namespace Evvinia.CEApp.Processes
{
    /// <summary>
    /// Result indexes of the steps of the job process (JobSummaryProcess). The numbers the steps give
    /// literally are kept: 11 job reject (CanShowJobRejectFormFwd), 17 back to the task list (TaskSelected),
    /// 24 task selected (TaskListForm), 25 save job (PrepareForTasks), 34 not rejectable, carry on; 10, 26, 27
    /// and 37 are the process's own ReturnResult, AutoStartResult, StartTaskResult and TaskInfoResult.
    /// </summary>
    public static class WorkflowResult_IDs
    {
        public const int JOB_REJECT = 11;
        public const int JOB_SUMMARY = 13;
        public const int ADDITIONAL_INFO = 14;
        public const int ADD_INFO_VIEW = 15;
        public const int TRANSFER_REQ = 16;
        public const int TASK_LIST = 17;
        public const int TRANSFER_SELECT = 18;
        public const int REJECT_JOB_FORWARD = 19;
        public const int REJECT_JOB_BAD = 20;
        public const int ETA_UPDATE = 21;
        public const int ETA_UPDATE_STATUS = 22;
        public const int FAIL_JOB = 23;
        public const int TASK_SELECTED = 24;
        public const int SAVE_JOB = 25;
        public const int SHOW_COD_NARRATIVE = 28;
        public const int SYNC = 29;
        public const int SATNAV_LAUNCH = 30;
        public const int TASK_LIST_DONE = 31;
        public const int NEXT = 34;
        public const int PREVIOUS = 35;
    }
}
