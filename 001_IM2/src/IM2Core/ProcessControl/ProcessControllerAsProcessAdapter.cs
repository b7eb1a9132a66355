namespace Evvinia.CEApp.ProcessControl {
	using System;
	using Resources;

	public class ProcessControllerAsProcessAdapter<TProcess> : SimpleProcessControlLogic
		where TProcess : StandardProcessControllerBaseX, IWorkFlow {

		/// <summary>The index that means the step after this adapter has been reached (NeedNewDate: date is plausible).</summary>
		public const int Complete = 1;

		public override void Run() {
			var t = Activator.CreateInstance<TProcess>();
			t.ProcessFlow();
            WorkflowResult = new WorkflowResults(ProcessResults.Next);
		}
	}
}
