using System.Collections.Generic;
using System.Windows.Forms;
using Evvinia.CEApp.Processes.Debriefing;
using Evvinia.Entity.Data.Interfaces;
using Evvinia.EPOD.Logic.EvviNiaOperationObjects;

namespace Evvinia.CEApp.Processes {
	public enum DebriefItemStatus { Unspecified, Pass, Fail }

	public interface IDebriefProcessObserver {
		IEnumerable<DebriefItem> DetailedSummary { get; }
	}
}
