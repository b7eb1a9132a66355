using Evvinia.CEApp.ProcessControl;
using Evvinia.CEApp.Language;
using Evvinia.Controls;
using Evvinia.CEApp.Process;

namespace Evvinia.CEApp.ProcessControl
{
    /// <summary>
    /// Shows the observer's user error message in a message panel
    /// </summary>
    public class DisplayMessageBoxEx: SimpleProcessControlLogic
    {
        private UserErrorMessages _userErrorMessage;

        /// <summary>
        /// User error message taken from the observer...
        /// </summary>
        private UserErrorMessages UserErrorMessage
        {
            get { return _userErrorMessage; }
            set { _userErrorMessage = value; }
        }

        public override void Run()
        {
            this.UserErrorMessage = ((IMessageProcessObserver)this.Observer).UserErrorMessage;
            var settings = Language.UserErrorMessage.GetSimpleConfirmFormSettings(UserErrorMessage);
            MessagePanel.Show(settings.ConfirmUIType, settings.ConfirmText, settings.DefaultResult, settings.MenuItems);
            WorkflowResult = new WorkflowResults(ProcessResults.Next);
        }
    }
}
