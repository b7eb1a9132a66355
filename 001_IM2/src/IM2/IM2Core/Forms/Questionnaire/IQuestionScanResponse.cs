using Evvinia.CEApp.DataSources;
using Evvinia.CEApp.Processes;
using Evvinia.Controls;

namespace Evvinia.CEApp.Forms.Questionnaire
{
    public interface IQuestionScanResponse
    {
        HandlerResult HandleResponse(IQuestionnaireForm form, MNTextBoxEvent scanEvent, Questionnaire q, IQuestionnaireData handler);
        void InitialiseControl(BarcodeEnabledMaskedTextBox scanControl, Questionnaire q);

        /// <summary>
        /// String to display when no response is present but one is expected.
        /// </summary>
        string InvalidMessage { get; }
    }
}
