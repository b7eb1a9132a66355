/*
 * Workflow step that runs the platform touch-screen calibration through
 * NativeMethods.Input.TouchCalibrate and always reports Next, building a new result each time
 * WorkFlowResult is read.
 */
using Evvinia.CEApp.ProcessControl;

namespace Evvinia.CEApp.Processes
{
    public class ScreenCalibrationProcess : IWorkFlow
    {
        public string Name
        {
            get { return "ScreenCalibrationProcess"; }
        }

        public Evvinia.CEApp.ProcessControl.WorkflowResults WorkFlowResult
        {
            get { return new WorkflowResults(ProcessResults.Next); }
        }
        #region IWorkFlow Members

        public void ProcessFlow()
        {
            NativeMethods.Input.TouchCalibrate();
        }

        #endregion
    }
}
