/*
 * Small workflow steps used around printing. One runs the Bluetooth printer selection flow and
 * then moves on. The other two report the end of the print task to the observing
 * StandardPrintProcess, as Done or as Fail, and then complete the process.
 */
using Evvinia.CEApp.ProcessControl.ProcessControllerBases;
using Evvinia.CEApp.ProcessControl;
using Evvinia.CEApp.Forms;
using Evvinia.CEApp.Process;
using Evvinia.CEApp.Processes.Bluetooth;
using BraneRio;

namespace Evvinia.CEApp.Processes
{
    public class SetActivePrinter : SimpleProcessControlLogic
    {
        public override void Run()
        {
            var f = new BluetoothPrinterFormProcess();
            f.ProcessFlow();
            // The result is Next whatever happens inside the printer form flow.
            WorkflowResult = new WorkflowResults(ProcessResults.Next);
        }
    }

    class StandardPrintSucceeded : SimpleProcessControlLogic
    {
        public override void Run()
        {
            // ReSharper disable SuspiciousTypeConversion.Global
            var s = Observer as StandardPrintProcess;
            // ReSharper restore SuspiciousTypeConversion.Global
            if (s != null)
            {
                // TaskEnd runs only when the observer is a StandardPrintProcess. In every case the
                // step still completes the process.
                s.TaskEnd(DefaultCodes.Done);
            }
            WorkflowResult = ProcessResults.ProcessComplete;
        }
    }

    class StandardPrintFailed : SimpleProcessControlLogic
    {
        public override void Run()
        {
            // ReSharper disable SuspiciousTypeConversion.Global
            var s = Observer as StandardPrintProcess;
            // ReSharper restore SuspiciousTypeConversion.Global
            if (s != null)
            {
                // Same as the success step, but ends the task with the Fail code.
                s.TaskEnd(DefaultCodes.Fail);
            }

            WorkflowResult = ProcessResults.ProcessComplete;
        }
    }
}
