/*
 * Lets the user pick a job-level failure status, then fails the whole job with it. On Ok, it calls
 * FailWholeJob, records JobFailed and JobDataChanged events with the job's InternalJobID as
 * context, finalizes the job and returns JobFailed. Every other result returns Back and changes
 * nothing.
 */
using Evvinia.CEApp.ProcessControl;
using Evvinia.CEApp.ProcessControl.ProcessControllerBases;
using Evvinia.CEApp.Process;
using Evvinia.EPOD;

namespace Evvinia.CEApp.Processes
{
  class FailWholeJobReasonProcess : SimpleProcessControlLogic
  {
    public override void Run()
    {
      DisplayCategorySelectionScreens();
    }

    private void DisplayCategorySelectionScreens()
    {
      StatusCodeSelectionProcess statusCodeSelectionProcess = new StatusCodeSelectionProcess();
      WorkResult wr;

      IStatusSelectionProcessObserver statusCodeSearchDataSource = statusCodeSelectionProcess;
      // The controller must be a JobProcessControllerBase, because its JobInfo and JobAPI are used
      // without a null check.
      JobProcessControllerBase controller = this.Observer as JobProcessControllerBase;

      statusCodeSearchDataSource.ScreenTitle = Translator.Text("ScreenTitle");
      statusCodeSearchDataSource.ApplicableStatusFunction = ApplicableFunctions.JobStatus;
      statusCodeSearchDataSource.CategoryTitle = Translator.Text("CategoryTitle");
      statusCodeSearchDataSource.StatusTitle = Translator.Text("StatusTitle");
      statusCodeSearchDataSource.CategoryHelpText = Translator.Text("CategoryListHelpText");
      statusCodeSearchDataSource.StatusHelpText = Translator.Text("StatusListHelpText");
      statusCodeSearchDataSource.ApplicableJobType = controller.JobInfo.JobType;

      statusCodeSelectionProcess.ProcessFlow();

      ProcessResults pr = statusCodeSelectionProcess.WorkFlowResult;
      if (pr == ProcessResults.Ok)
      {
        Status selectedStatus = statusCodeSearchDataSource.SelectedStatus;
        // The whole Status object is passed, not just its code, so FailWholeJob receives any
        // comment or image data the status holds.
        controller.JobAPI.FailWholeJob(selectedStatus);
        // Record the Job Failed event.
        Context eventContext = new Context { { "InternalJobID", controller.JobInfo.InternalJobID } };
        EventRecording.Instant(Evvinia.EPOD.Events.Instant.JobFailed, EventData.Empty, eventContext);
				// Record the Job Data Changed event.
				EventRecording.Instant(Evvinia.EPOD.Events.Instant.JobDataChanged, EventData.Empty, eventContext);
        // Send through to the submit job form.
        controller.FinalizeJob();
        // The job is finalized only after the failure and both events are recorded, and then
        // JobFailed moves the flow on.
        wr = WorkResult.JobFailed;
      }
      else
      {
        // Back and Abort both end here with Back, so the job is left unfailed.
        wr = WorkResult.Back;
      }
      WorkflowResult = new WorkflowResults(ProcessResults.Ok, wr);
    }
  }
}
