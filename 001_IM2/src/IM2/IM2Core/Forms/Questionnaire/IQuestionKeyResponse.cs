/*
 * Keyboard handling for one questionnaire question: one method sets up a combo box for the
 * questionnaire, and the other turns a key press into a HandlerResult.
 */
using System.Windows.Forms;
using Renvaren.Controls.AdvancedComboBox;

using Evvinia.CEApp.DataSources;
using Evvinia.CEApp.Processes;

namespace Evvinia.CEApp.Forms.Questionnaire
{
    public interface IQuestionKeyResponse
    {
        HandlerResult HandleResponse(IQuestionnaireForm form, IKeyboardTemplate keyboardUsed, Keys keyPressed);
        void InitialiseControl(AdvancedComboBox selectControl, Questionnaire q);
    }
}
