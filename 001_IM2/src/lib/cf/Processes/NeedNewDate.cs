using System;
using Evvinia.CEApp.Forms;
using Evvinia.CEApp.ProcessControl;

namespace Evvinia.CEApp.Processes
{
    /// <summary>
    /// This process will determine if the Systems clock is a reasonable value
    /// </summary>
    public class NeedNewDate : SimpleProcessControlLogic
    {
        /// <summary>Result index when the clock is before any conceivable date and must be set.</summary>
        public const int ContinueWithNewDate = 0;

        public override void Run()
        {
            DateTime currtime = Clock.UtcNow;
            DateTime checkTime = new DateTime(AppGlobals.EarliestConceivableYear, 1, 2);
            // 1st January is 'default' year, 2nd January gets us round the ever so slight 'not quite midnight'
            WorkflowResult = new WorkflowResults(ProcessResults.Next, currtime < checkTime ? 0 : 1);
        }
    }
}
