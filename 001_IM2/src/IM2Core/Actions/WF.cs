/*
 * Shared workflow result numbers. Flow branches and message answers overlap, so Yes equals
 * NormalFlow and No equals AlternateFlow; Inst returns a type's simple name.
 */
namespace Evvinia.CEApp.Process {
	using ProcessControl;

	public class WF {
		// standard flows
		public const int NormalFlow = 0;
		public const int AlternateFlow = 1;
		public const int BranchToStart = 10;
		public const int ExceptionFlow = 255;
		public const int AppStopping = 256;

		// standard yes/no from messages
		public const int Yes = 0;
		public const int No = 1;
		public const int Mu = 2;

		public static string Inst<T>() {
			return typeof (T).Name;
		}
	}
}
