/*
 * Lets the user pick a failure status for the selected task. On Ok, it writes the status code, the
 * UTC time, the latest GPS fix, any photo image group and an optional StatusComment attribute into
 * the captured task record, then saves the job. It returns Back whether or not a status was
 * chosen.
 */
using Evvinia.CEApp.ProcessControl;
using Evvinia.CEApp.ProcessControl.ProcessControllerBases;
using Evvinia.CEApp.Process;
using System.Xml;
using Evvinia.Utils;
using Evvinia.CEApp;
using Evvinia.CEApp.Processes;

namespace Evvinia.CEApp.Processes
{
  class FailWholeTaskReasonProcess : SimpleProcessControlLogic
  {
    public override void Run()
    {
      DisplayCategorySelectionScreens();
    }

    private void DisplayCategorySelectionScreens()
    {
      StatusCodeSelectionProcess statusCodeSelectionProcess = new StatusCodeSelectionProcess();

      IStatusSelectionProcessObserver statusCodeSearchDataSource = statusCodeSelectionProcess;
      statusCodeSearchDataSource.ScreenTitle = Translator.Text("ScreenTitle");
      statusCodeSearchDataSource.ApplicableStatusFunction = ApplicableFunctions.TaskStatus;
      statusCodeSearchDataSource.CategoryTitle = Translator.Text("CategoryTitle");
      statusCodeSearchDataSource.StatusTitle = Translator.Text("StatusTitle");
      statusCodeSearchDataSource.CategoryHelpText = Translator.Text("CategoryListHelpText");
      statusCodeSearchDataSource.StatusHelpText = Translator.Text("StatusListHelpText");

      // The direct cast means Observer must be a TaskProcessControllerBase. Its job type and the
      // selected task's type are both passed to the selection screens.
      TaskProcessControllerBase controller = (TaskProcessControllerBase)Observer;
      statusCodeSearchDataSource.ApplicableJobType = controller.JobController.JobInfo.JobType;
      statusCodeSearchDataSource.ApplicableTaskType = controller.SelectedTask.TaskType;

      statusCodeSelectionProcess.ProcessFlow();
      ProcessResults pr = statusCodeSelectionProcess.WorkFlowResult;
      if (pr == ProcessResults.Ok)
      {
        controller.CapturedTaskRecord.TaskStatus = statusCodeSearchDataSource.SelectedStatus.StatusCode.StatusCodeID;
        controller.CapturedTaskRecord.TaskStatusTime = Clock.UtcNow;
        controller.CapturedTaskRecord.TaskStatusGPS = AppGlobals.RecordLatestGPS();
        // The photo group is overwritten only when the chosen status has one, so otherwise any
        // earlier value stays.
        if (statusCodeSearchDataSource.SelectedStatus.ImageGroupID != null)
        {
          controller.CapturedTaskRecord.PhotoImageGroupID = statusCodeSearchDataSource.SelectedStatus.ImageGroupID;
        }

        string statusComment = "";
        if (statusCodeSearchDataSource.SelectedStatus.StatusComment != null)
        {
          statusComment = statusCodeSearchDataSource.SelectedStatus.StatusComment.Text;
        }
        // A new empty document replaces TaskAttributes as a whole, so attributes stored earlier on
        // the record are dropped. Without a comment, an empty document is stored.
        XmlDocument taskAttributes = new XmlDocument();
        if (!string.IsNullOrEmpty(statusComment))
        {
          taskAttributes.UpdateXMLNode("StatusComment", statusComment);
        }
        controller.CapturedTaskRecord.TaskAttributes = taskAttributes.ConvertToString();
        controller.JobController.JobAPI.SaveJob();
      }
      // Back is returned in every case, so the caller returns to the previous screen once the
      // record is saved, or after a cancel.
      WorkflowResult = new WorkflowResults(ProcessResults.Back);
    }
  }
}
