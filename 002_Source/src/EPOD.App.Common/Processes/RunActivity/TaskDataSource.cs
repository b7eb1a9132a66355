/*
 * Wraps a task's data as a data source named epod.task.
 */
using BraneRio;

using static Evvinia.CEApp.Processes.VehicleActivity;

namespace Evvinia.CEApp.DataSources
{
    public class Task : ValueWrapper
    {
        public Task(MTaskData currentTask) : base(currentTask, "epod.task") { }
    }
}
