/*
 * Pairs a workflow branch number with whether the job must be saved; both values are fixed at
 * construction.
 */
namespace Evvinia.CEApp.ProcessControl.ProcessControllerBases {
	using Menu;
	using Process;
	using Evvinia.Utils;

	public class MenuAction {
		public readonly int WorkFlowBranch;
		public readonly bool SaveJobRequired;
		public MenuAction(int workFlowBranch, bool saveJobRequired) {
			WorkFlowBranch = workFlowBranch;
			SaveJobRequired = saveJobRequired;
		}
	}
}
