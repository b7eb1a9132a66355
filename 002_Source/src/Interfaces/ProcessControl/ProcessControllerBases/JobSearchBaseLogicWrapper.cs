using BraneRio;
using Evvinia.CEApp.ProcessControl;
using Renvaren.Controls.AdvancedComboBox;
using Evvinia.CEApp.Processes;

namespace Evvinia.CEApp.ProcessControl.ProcessControllerBases {
}
