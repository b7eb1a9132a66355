using Evvinia.CEApp.Forms.Questionnaire;

namespace Evvinia.CEApp.Processes
{
  /// <summary>
  /// This is a process that uses QuestionnaireLoader to generate the questionnaire according to configuration
  /// </summary>
  public class StandardQuestionnaireEmbedderProcess : StandardQuestionnaireProcess<IQuestionnaireEmbedder>
  {
    #region StandardQuestionnaireProcess Members

    protected override void AddQuestionnaireLabels(Questionnaire questionnaire, IQuestionnaireEmbedder data)
    {
      string endQuestionnaireMessage = TranslatorFactory.ForName("QuestionnaireForm").Text("EndOfQuestionnaire");
      questionnaire.Add(new QuestionnaireLabel(endQuestionnaireMessage));
    }

    protected override void LoadQuestionnaireAnswers(Questionnaire questionnaire, IQuestionnaireEmbedder data)
    {
      //no questionnaire events for embedded questionnaire
    }

    #endregion
  }
}
