/*
 * Confirmation screen for ending a journey. It sets the header and the "finishing" prompt. When
 * ExtraConfirmationName is set, it asks that second question before the base class handles Yes.
 */
using System;
using Evvinia.CEApp.Processes.RunActivities;

namespace Evvinia.CEApp.Forms.RunActivities
{
    public class EndJourneyTaskForm : StartEndConfirmBaseForm
    {
		private string _extraConfirmationName = null;
		private string _extraConfirmationDefaultText = null;
		public string ExtraConfirmationName    { get { return _extraConfirmationName; } set { _extraConfirmationName = value; } }
		public string ExtraConfirmationDefaultText    { get { return _extraConfirmationDefaultText; } set { _extraConfirmationDefaultText = value; } }

        #region Implementation

        public override void SetMessageText()
        {
            LayoutManager.GetScreenHeader(this).Text = Translator.TranslateWithParent("screenHeader", "Text", "RUN ACTIVITIES");
            lblUserName.Text = "";
			lblConfirmMessage.Text = Translator.Translate("ConfirmEndJourney", "Are you finishing now?");
        }

        public override bool HandleYes()
        {
            // A null or empty name skips the extra prompt. If the user declines it, false is
            // returned and the base Yes handling never runs.
            if (!String.IsNullOrEmpty(ExtraConfirmationName) && !Confirm(ExtraConfirmationName, ExtraConfirmationDefaultText)) {
                return false;
            }
            return base.HandleYes();
        }

        #endregion
    }
}
