/*
 * Confirmation screen for starting a journey. Only the header, a blank user name and the departing
 * prompt are set here; Yes and No handling stay with the base class.
 */
using Evvinia.CEApp.Processes.RunActivities;

namespace Evvinia.CEApp.Forms.RunActivities
{
    public class StartJourneyTaskForm : StartEndConfirmBaseForm
    {
        #region Implementation

        public override void SetMessageText()
        {
            LayoutManager.GetScreenHeader(this).Text = Translator.TranslateWithParent("screenHeader", "Text", "RUN ACTIVITIES");
            lblUserName.Text = "";
			lblConfirmMessage.Text = Translator.Translate("ConfirmStartJourney", "Are you departing now?");
        }

        #endregion
    }
}
