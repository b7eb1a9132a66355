using System.Collections.Generic;


namespace Evvinia.CEApp.ProcessControl {
	/// <summary>
	/// Contract used between the process controller and the observer
	/// </summary>
	public interface IAdditionalInformationProcessObserver : IProcessObserver {
		IEnumerable<string> Lines { get; }
		string Header { get; }
		bool Alert { get; }
	}
}
