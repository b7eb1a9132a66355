/*
 * Gives a task process its job controller, selected and captured task records, and a
 * default-done-status setter.
 */
using Evvinia.CEApp.Processes;
using BraneRio;

namespace Evvinia.CEApp.ProcessControl.ProcessControllerBases {
	public interface ITaskProcessObserver {
		JobProcessControllerBase JobController { get; }
		MTaskData SelectedTask { get; }
		CTaskData CapturedTaskRecord { get; }
		void SetDefaultDoneStatus();
	}
}
