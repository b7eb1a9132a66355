/*
 * Declares a persister's single Save operation, which receives a progress reporter.
 */
using BraneRio;
using System.Windows.Forms;
using Evvinia.Controls;
using Evvinia.CEApp.Forms.ImageCapture;
using Evvinia.Resources;
using Evvinia.Utils;
using Evvinia.CEApp.Processes;

namespace Evvinia.CEApp.Processes.ItemIdentification {
	public interface IItemScanningPersister {

		void Save(IProgressReporter progressReporter);
	}

}
