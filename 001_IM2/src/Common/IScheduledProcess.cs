using System;
namespace Evvinia.CEApp.AppWide
{
	/// <summary>
	/// Represents a process that can be handled by the scheduled process engine.
	/// </summary>
	public interface IScheduledProcess
	{
		/// <summary>
		/// Runs the process.
		/// </summary>
		void Run(DateTime runAt);
	}
}
