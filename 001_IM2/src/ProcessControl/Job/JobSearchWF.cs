/*
 * Job search branches; BranchBack shares the value 10 with the inherited BranchToStart.
 */
namespace Evvinia.CEApp.Process
{
	public class JobSearchWF : WF
	{
		public const int BranchBack = 10;
		public const int BranchToAutoJobSelect = 13;
	}
}
