namespace Evvinia.CEApp.ProcessControl {
	using System;
	using Resources;

	public class ProcessControllerAsProcessAdapter<TProcess> : SimpleProcessControlLogic
		where TProcess : StandardProcessControllerBaseX, IWorkFlow {

		public override void Run() {
			var t = Activator.CreateInstance<TProcess>();
			t.ProcessFlow();
            WorkflowResult = new WorkflowResults(ProcessResults.Next);
		}
	}
}
