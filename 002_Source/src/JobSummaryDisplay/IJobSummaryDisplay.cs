using Evvinia.CEApp.Forms;

namespace Evvinia.CEApp.Processes {
	/// <summary>
	/// Contract for something preparing summary info for a job
	/// </summary>
	public interface IJobSummaryDisplay {
		SummaryBindingList GetJobSummaryRows(IJobInfo jobInfo);

		SummaryBindingList GetRejectJobRows(IJobInfo jobInfo);
	}
}
