using Evvinia.CEApp.Processes;

namespace Evvinia.CEApp.Processes
{
	/// <summary>
	/// Contract used between the sat nav process controller and the observer
	/// </summary>
	public interface ISatNavProcessObserver
	{
		string PostCode
		{
			get;
			set;
		}
	}
}
