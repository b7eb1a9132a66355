using Evvinia.Entity.Data.Interfaces;
using Evvinia.Host.Common;
using BraneRio;
using Evvinia.EPOD.Logic.EvviNiaClasses;
using System.Windows.Forms;
using Evvinia.Controls;
using Evvinia.CEApp.Forms.ImageCapture;
using Evvinia.Resources;
using Evvinia.Host.Aspects.Eventing;
using Evvinia.Utils;
using Evvinia.CEApp.Processes;
using Evvinia.CEApp.Processes.Forms;
using Evvinia.EPOD.Logic.EvviNiaOperationObjects;

namespace Evvinia.CEApp.Processes.ItemIdentification {
	public interface IItemScanningPersister {

		void Save(IProgressReporter progressReporter);
	}

}
