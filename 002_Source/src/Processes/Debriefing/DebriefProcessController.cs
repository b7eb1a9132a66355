/*
 * Defines debrief item outcomes, with Done equal to Pass, and an observer exposing DebriefItem
 * summaries.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace Evvinia.CEApp.Processes {
	public enum DebriefItemStatus { Unspecified, Pass, Fail, Done = Pass }

	public interface IDebriefProcessObserver {
		IEnumerable<DebriefItem> DetailedSummary { get; }
	}
}
