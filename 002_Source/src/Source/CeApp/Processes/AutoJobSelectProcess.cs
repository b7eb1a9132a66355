/*
 * Looks up the job the search controller chose by comparing it with Equals against each loaded
 * job. It makes that job the current job for the phone screen and runs its job process. The result
 * is Done in every case, whether or not a match was found.
 */
using System;
using Evvinia.CEApp.Process;
using Evvinia.CEApp.ProcessControl;
using Evvinia.CEApp.ProcessControl.ProcessControllerBases;
using BraneRio;
using Evvinia.Controls;
using Evvinia.CEApp.AppWide;

namespace Evvinia.CEApp.Processes
{
  public class AutoJobSelectProcess : JobSelectProcessBase
  {
    public override void Run()
    {
      IJobSearchController controller = this.Observer as IJobSearchController;
      // If the observer is not an IJobSearchController, or the job data is not loaded yet, no job
      // runs, but the result is still Done.
      if ((controller != null)&&(JobStatusHelper.Loaded))
      {
        UJobData selected = null;
        foreach (UJobData data in JobStatusHelper.JobData)
        {
            if (data.Equals(controller.JobSelected))
            {
                selected = data;
                break;
            }
        }

        if (selected != null)
        {
            EPODGlobals.CurrentJobForPhoneScreen = selected;
            RunJobProcess(selected);
        }
      }

      this.WorkflowResult = new WorkflowResults(ProcessResults.Ok, WorkResult.Done);
    }
  }
}
