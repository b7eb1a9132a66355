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

        public static implicit operator WorkflowResults(ProcessResults processResult) {
            return new WorkflowResults(processResult);
        }

        public static implicit operator ProcessResults(WorkflowResults workflowResult) {
            return workflowResult.First;
        }
    }
}
