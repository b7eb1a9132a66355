/*
 * Describes one assignment into a data interchange. It computes a value from the questionnaire
 * summary according to the source type and writes it to Field of the interchange named Target.
 */
namespace Evvinia.CEApp.Forms.Questionnaire {
  using System.Collections.Generic;
  using System.Linq;
  using Evvinia.CEApp.DataSources;
  using Evvinia.CEApp.Processes;

  public class QuestionnaireEventValueSetter : IConditional {
    private string _Target;
    public string Target {
      get { return _Target; }
      set { _Target = value; }
    }

    private string _Field;
    public string Field {
      get { return _Field; }
      set { _Field = value; }
    }

    private QuestionnaireValueSourceType _SourceType;
    public QuestionnaireValueSourceType SourceType {
      get { return _SourceType; }
      set { _SourceType = value; }
    }

    private string _ValueSource;
    public string ValueSource {
      get { return _ValueSource; }
      set { _ValueSource = value; }
    }

    private string _Condition;
    public string Condition {
      get { return _Condition; }
      set { _Condition = value; }
    }


    /// <summary>
    /// Does nothing when the value is null or when no interchange has a TypeName equal to Target;
    /// when several match, only the first is set.
    /// </summary>
    public void Apply(IQuestionnaireSummary questionnaireSummary, IEnumerable<IDataInterchange> listInterchanges) {
      var value = Value(questionnaireSummary);

      if (value != null) {
        var I = listInterchanges.FirstOrDefault(s => s.TypeName == Target);
        if (I != null)
          I.SetValue(Field,string.Empty,value);
      }
    }

    /// <summary>
    /// Date gives the summary's time, Literal gives the ValueSource text itself, Questionnaire
    /// gives the whole summary, Question gives the recorded display of the item keyed by
    /// ValueSource, and QuestionGroup gives that item's group. A missing or mismatched item, an
    /// unanswered question, or any other source type gives null, which Apply skips.
    /// </summary>
    private object Value(IQuestionnaireSummary questionnaireSummary) {
      switch (SourceType) {
        case QuestionnaireValueSourceType.Date:
          return questionnaireSummary.When;

        case QuestionnaireValueSourceType.Literal:
          return ValueSource;

        case QuestionnaireValueSourceType.Questionnaire:
          return questionnaireSummary;

        case QuestionnaireValueSourceType.Question:
          var q = questionnaireSummary.CompletedQuestionnaire[ValueSource] as IQuestion;
          return (q != null) ? q.RecordedDisplay : null;

        case QuestionnaireValueSourceType.QuestionGroup:
          var qg = questionnaireSummary.CompletedQuestionnaire[ValueSource] as IRecordedGroup;
          return (qg != null) ? qg.Group : null;
      }

      return null;
    }
  }
}
