using System;
using System.Collections.Generic;
using System.Linq;
using BraneRio;
using Evvinia.CEApp.ProcessControl;
using Evvinia.CEApp.Processes.ItemHandling;

namespace Evvinia.CEApp.Processes.JobSummary
{
	public class StartTask : SimpleProcessControlLogic
	{
		private readonly Dictionary<string, Predicate<JobProcessControllerBase>> executeTasks;

		private JobProcessControllerBase jobController;

		public StartTask()
		{
			this.executeTasks = new Dictionary<string, Predicate<JobProcessControllerBase>>();

			object taskMapper;
			taskMapper = FactoryX.CreateFromName("Evvinia.CEApp.Processes.TaskProvider");
			if (taskMapper != null)
			{
				ITaskProvider taskMapping = (ITaskProvider)taskMapper;
				taskMapping.Populate(this.executeTasks);
			}
		}

		public override void Run()
        {
			// Keep running whilst there are tasks to run and they're successful
			this.jobController = (JobProcessControllerBase)this.Observer;

			do 
			{
			} while (RunCurrentTask() && DetermineNextTaskToRun());
			
			// Return to job summary when chain finished
			this.WorkflowResult = new WorkflowResults(ProcessResults.Active);
		}

		private bool RunCurrentTask()
		{
			// Start the processing for the current task, returning whether the task processing succeeded
			bool taskRunSuccessfully = false;

			// For each task, call its ProcessFlow, and then determine if complete before continuing to the next task.
			// If successful (unaborted), then check if more tasks they need to be actioned
			Predicate<JobProcessControllerBase> evaluator;

			if (this.executeTasks.TryGetValue(this.jobController.TaskToRun.ClassName, out evaluator))
			{
				if (evaluator(this.jobController))
				{
					this.DisableTasksFollowingFailure();
					taskRunSuccessfully = true;
				}
			}

			return taskRunSuccessfully;
		}

		/// <summary>
		/// Check whether the status for the task just run is in the 'task failure' category.
		/// This status may have the optional RTNR behaviour which requires that all remaining tasks are updated to NA.
		/// </summary>
		private void DisableTasksFollowingFailure() 
		{
			string currentStatusCode = this.jobController.TaskToRun.CurrentTaskStatus;		
			Code taskStatus = CodesLoader.Code(currentStatusCode, ApplicableFunctions.TaskStatus);

			if ((taskStatus != null) && taskStatus.HasBehaviour("RTNR")) {
				foreach (MTaskData task in this.jobController.MTaskCollection) {
					if ((task.TaskDisplayOrder > this.jobController.TaskToRun.TaskDisplayOrder) && task.TaskDisplayOrder.HasValue && this.jobController.TaskToRun.TaskDisplayOrder.HasValue)
					{
						// If the NA code exists in the lookups then update the task to NA
						SetTaskToNotApplicable(task, task.TaskType, this.jobController.JobInfo.JobType);
					}
				}
			}
		}

		private void SetTaskToNotApplicable(MTaskData task, string taskType, string jobType)
		{
			// Retrieve NA code
			Code taskStatusCode = CodesLoader.Categories(ApplicableFunctions.TaskStatus, jobType, taskType).Code(DefaultCodes.NA);

			if (taskStatusCode != null)
			{
				// Determine current GPS position
				Guid? latestGPS = AppGlobals.RecordLatestGPS();

				CTaskData taskRecord = new CTaskData
				{
					Id = Guid.NewGuid(),
					InternalTaskID = task.InternalTaskID,
					InternalJobSetID = task.InternalJobSetID,
					JobCapturedID = this.jobController.JobAPI.CapturedJobRecordID,
					RecordCreateTime = Clock.UtcNow,
					TaskActualStart = Clock.UtcNow,
					TaskActualEnd = Clock.UtcNow,
					TaskStatus = taskStatusCode.StatusCodeID,
					TaskStatusTime = Clock.UtcNow,
					TaskActualStartGPS = latestGPS,
					TaskActualEndGPS = latestGPS,
					TaskStatusGPS = latestGPS
				};
				taskRecord.Save();

				// Update the main task
				UTaskData mTask = new UTaskData();
				mTask.LoadByPrimaryKey(task.InternalTaskID);
				mTask.CurrentCapturedRecordID = taskRecord.Id;
				mTask.Save();

				task.CurrentVisitCapturedTaskRecord = taskRecord;
			}
		}

		/// <summary>
		/// Determine the next task to be run
		/// </summary>
		/// <returns>Whether the next task is to be run next (i.e. there is one)</returns>
		private bool DetermineNextTaskToRun()
		{
			// The first incomplete task is run next if it has auto-start on
			if (jobController.TaskToRun.TaskDisplayOrder.HasValue) {
				MTaskData nextIncompleteTask = jobController.MTaskCollection.FirstOrDefault(task => !task.IsCurrentlyComplete);
				
				if ((nextIncompleteTask != null) && nextIncompleteTask.AutoStartTaskOverride) {
					AppSounds.AutoNextTask.Emit();

					jobController.TaskToRun = nextIncompleteTask;
					return true;
				}
			}

			return false; // Job summary has the workflow determine what to do next (taskSummaryRefreshRequiredExit = true)
		}
	}
}
