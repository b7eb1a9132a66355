using Evvinia.CEApp.ProcessControl;
using BraneRio;

namespace Evvinia.CEApp.Processes
{
    /// <summary>
    /// A convenience base class for the classes used to selectively execute jobs
    /// </summary>
    public abstract class JobSelectProcessBase : SimpleProcessControlLogic
    {
        protected void RunJobProcess(UJobData jobData)
        {
            using (var jobProcess = new JobProcessControllerBase(jobData.ClassName))
            {
                if (jobProcess.SetupJobData(jobData))
                    jobProcess.Run();
            }
        }
    }
}
