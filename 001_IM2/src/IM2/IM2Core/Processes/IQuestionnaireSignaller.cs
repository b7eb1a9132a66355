namespace Evvinia.CEApp.Processes {
    /// <summary>
    /// Questionnaires are selected via their reference data, but are used in different steps by the user.
    /// To provide a means for the app to select an appropriate questionnaire, the questionnaire begins workflow by
    /// signalling its type, allowing it to be selected at the appropriate time.
    /// </summary>
    public interface IQuestionnaireSignaller {
        void SignalQuestionnaireType(string Type);
    }
}
