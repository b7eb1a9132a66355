/*
 * Branch numbers for the egg delivery workflow, from 2 onward after the base flows.
 */
namespace Evvinia.CEApp.Process {
	public class EggDeliveryWF : WF {
		public const int BranchPrintOK = 2;
		public const int BranchPrintFailed = 3;
		public const int BranchSetActivePrinter = 4;
		public const int BranchBack = 5;
	}
}
