namespace Evvinia.CEApp.Processes
{
    /// <summary>
    /// A process that embeds a questionnaire: it names the questionnaire and its data sources, receives the
    /// completed questionnaire and keeps the id under which it was saved, in its own context.
    /// </summary>
    public interface IQuestionnaireEmbedder : IQuestionnaireData, IQuestionnaireSummary, IContext
    {
    }
}
