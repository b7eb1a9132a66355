/*
 * Exposes a job search's UJobData collection, its selected job, a Ring of search types and a call
 * that clears its filter.
 */
using Evvinia.CEApp.Processes;
using Evvinia.Utils;
using Evvinia.CEApp.Processes.Search;

namespace Evvinia.CEApp.ProcessControl {
    internal interface IJobSearch {
        BraneRio.UJobData SelectedJob { get;  }
        BraneRio.UJobDataCollection JobDataCollection { get; set; }
        Ring<SearchTypeBase> SearchTypes { get; set; }
        void ClearFilter();
    }
}
