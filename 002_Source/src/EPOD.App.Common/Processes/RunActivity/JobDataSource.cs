/*
 * Wraps one job's data as a data source named epod.job.
 */
using BraneRio;

using static Evvinia.CEApp.Processes.VehicleActivity;

namespace Evvinia.CEApp.DataSources
{
    public class Job : ValueWrapper
    {
        public Job(UJobData jobData) : base(jobData, "epod.job") { }
    }
}
