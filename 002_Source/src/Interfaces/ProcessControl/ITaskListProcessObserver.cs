/*
 * Extends both observer contracts for the task list. It adds task selection, tracking of viewed
 * additional info by internal task id, and the task to run or start next. TaskListSignals holds
 * one signal, TaskSelected.
 */
using BraneRio;
using Evvinia.CEApp.ProcessControl.ProcessControllerBases;

namespace Evvinia.CEApp.ProcessControl {
	/// <summary>
	/// Contract used between the process controller and the observer
	/// </summary>
	public interface ITaskListProcessObserver : IProcessObserverX, IProcessObserver {
		TaskSelectionHandler TaskSelectionHandler { get; }
		bool IsAdditionalInfoViewed(string internalTaskId);
		void RecordAdditionalInfoViewed(string internalTaskId);
		MTaskDataCollection MTaskCollection { get; }
		MTaskData TaskToRun { get; set; }
		MTaskData NextTaskToStart { get; }
	}

	public enum TaskListSignals { TaskSelected }
}
