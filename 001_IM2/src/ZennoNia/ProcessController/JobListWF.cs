/*
 * Job list branches from 10 to 15; BranchJobSelect has the same value as the inherited
 * BranchToStart.
 */
namespace Evvinia.CEApp.Process
{
	public class JobListWF : WF
	{
		public const int BranchJobSelect = 10;
		public const int BranchMessagingSelect = 11;
		public const int BranchSearchSelect = 12;
        public const int BranchJobFuncSelect = 13;
        public const int BranchScreenLockSelect = 14;
        public const int BranchToSelf = 15;
	}
}
