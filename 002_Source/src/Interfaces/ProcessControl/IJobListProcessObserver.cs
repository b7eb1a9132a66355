using BraneRio;

namespace Evvinia.CEApp.ProcessControl {
	/// <summary>
	/// Contract used between the process controller and the observer
	/// </summary>
	public interface IJobListProcessObserver : IProcessObserverX, IProcessObserver {
		void Signal(EPODLayoutBaseForm f,JobListSignals signal);
		UJobData SelectedRow { get; }
	}

	public enum JobListSignals { Filter1, Filter2, JobSelected, ScreenLock, RefreshData }
}
