/*
 * Lets callers read the UJobData a job search controller has selected.
 */
namespace Evvinia.CEApp.Processes {
    internal interface IJobSearchController {
        BraneRio.UJobData JobSelected { get; }
    }
}
