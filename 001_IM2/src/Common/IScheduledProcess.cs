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

	/// <summary>
	/// Represents a method that is triggered as a result of a scheduled process.
	/// </summary>
	/// <param name="args">The process arguments.</param>
	public delegate void TimerHandlerDelegate(TimerHandlerEventArgs args);
}
