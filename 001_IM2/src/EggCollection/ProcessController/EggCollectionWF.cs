/*
 * Branch numbers for the egg collection workflow, following the base WF flows; BranchNoOtherStock
 * has the same value, 10, as the inherited BranchToStart.
 */
namespace Evvinia.CEApp.Process {
	public class EggCollectionWF : WF {
		public const int BranchPalletSummary = 2;
		public const int BranchEggQtyDataEntry = 3;
		public const int BranchPrintOK = 4;
		public const int BranchPrintFailed = 5;
		public const int BranchSetActivePrinter = 6;
		public const int BranchCollectionFailure = 7;
		public const int BranchNonCollectionReason = 8;
		public const int BranchStockLeftOnSite = 9;
		public const int BranchNoOtherStock = 10;
		public const int BranchCancelCollection = 11;
		public const int BranchDeletePallet = 12;
		public const int BranchPrintReceipt = 13;
		public const int BranchBack = 14;
	}
}
