namespace Evvinia.CEApp.Processes
{
	/// <summary>
	/// Result of a step of the job process or of the job search, passed on as the branch id of the workflow
	/// result (WorkflowResult_IDs and the job controller's own ids).
	/// </summary>
	public struct WorkResult
	{
		private readonly int branchId;

		private WorkResult(int branchId)
		{
			this.branchId = branchId;
		}

		/// <summary>Step finished, nothing more to route.</summary>
		public static readonly WorkResult Done = new WorkResult(0);
		/// <summary>A job was picked on the search screen.</summary>
		public static readonly WorkResult SelectionMade = new WorkResult(1);
		/// <summary>Back to the screen the step was started from (the controller's return id).</summary>
		public static readonly WorkResult Back = new WorkResult(10);
		/// <summary>Nothing changed: show the task list.</summary>
		public static readonly WorkResult Okay = new WorkResult(WorkflowResult_IDs.TASK_LIST);
		public static readonly WorkResult NoNextItemToStart = new WorkResult(WorkflowResult_IDs.TASK_LIST);
		public static readonly WorkResult StartTask = new WorkResult(WorkflowResult_IDs.TASK_SELECTED);
		public static readonly WorkResult TaskCompleted = new WorkResult(WorkflowResult_IDs.JOB_SUMMARY);
		public static readonly WorkResult JobFailed = new WorkResult(WorkflowResult_IDs.SYNC);
		public static readonly WorkResult TransferReasonRequired = new WorkResult(WorkflowResult_IDs.TRANSFER_SELECT);
		public static readonly WorkResult ETAChangeReasonRequired = new WorkResult(WorkflowResult_IDs.ETA_UPDATE_STATUS);

		public static implicit operator int(WorkResult result)
		{
			return result.branchId;
		}

		public override string ToString()
		{
			return branchId.ToString();
		}
	}
}
