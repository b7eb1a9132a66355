/*
 * A workflow result is a pair: a ProcessResults value, and an integer index that says which
 * outcome of a step was chosen, for example CF_YES or CF_NO on a confirm step. Implicit
 * conversions let code assign a bare ProcessResults, which gets index 0. Converting back yields
 * only the ProcessResults and drops the index.
 */
using log4net;
using Evvinia.Utils;

namespace Evvinia.CEApp.ProcessControl
{
    public class WorkflowResults : Pair<ProcessResults, int>
    {
        public override string ToString()
        {
            return string.Format("{0} - {1}", this.First, this.Second);
        }
        
        public WorkflowResults(ProcessResults processResult, int processResultIndex) : base(processResult, processResultIndex)
        {
        }

        public WorkflowResults(ProcessResults processResult) : base(processResult, 0)
        {
        }

        /// <summary>
        /// The second enum is stored as its integer value, so it serves only as an index.
        /// </summary>
        public WorkflowResults(ProcessResults processResult, ProcessResults processResultIndex) : base(processResult, (int)processResultIndex)
        {
        }

        /// <summary>
        /// Any integer is cast to ProcessResults without a range check.
        /// </summary>
        public WorkflowResults(int processResult, int processResultIndex) : base((ProcessResults)processResult, processResultIndex)
        {
        }

        /// <summary>
        /// Result indexes of a yes/no (confirm) step.
        /// </summary>
        public const int CF_YES = 0;
        public const int CF_NO = 1;

        public static implicit operator WorkflowResults(ProcessResults processResult) {
            return new WorkflowResults(processResult);
        }

        public static implicit operator ProcessResults(WorkflowResults workflowResult) {
            return workflowResult.First;
        }
    }
}
