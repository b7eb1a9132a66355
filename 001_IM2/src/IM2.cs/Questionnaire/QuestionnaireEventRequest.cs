/*
 * Describes an event recorded from a completed questionnaire: its type, a condition, and value
 * setters that copy questionnaire data into the event before it is recorded.
 */
namespace Evvinia.CEApp.Forms.Questionnaire {
  using System.Collections.Generic;
  using System.Linq;
  using Evvinia.CEApp.DataSources;
  using Evvinia.CEApp.Forms.ImageCapture;
  using Evvinia.CEApp.Processes;
  using Evvinia.CEApp.Processes.Events;

  public class QuestionnaireEventRequest : IConditional {
    private InstantEvent _EventType;
    public InstantEvent EventType {
      get { return _EventType; }
      set { _EventType = value; }
    }

    private string _Condition;
    public string Condition {
      get { return _Condition; }
      set { _Condition = value; }
    }

    private List<QuestionnaireEventValueSetter> _ValueSetters;
    public List<QuestionnaireEventValueSetter> ValueSetters {
      get { return _ValueSetters; }
      private set { _ValueSetters = value; }
    }

    public QuestionnaireEventRequest() {
      ValueSetters = new List<QuestionnaireEventValueSetter>();
    }

    /// <summary>
    /// The filter is lazy, so each setter's condition is checked against the questionnaire only
    /// when Record enumerates the result.
    /// </summary>
    public IEnumerable<QuestionnaireEventValueSetter> SettersToApply(Questionnaire questionnaire) {
      return ValueSetters.Where(questionnaire.CheckCondition);
    }

    /// <summary>
    /// The embedder's data sources are copied into a new list with the event data appended as
    /// CurrentEvent, so setters can target it by type name. Setters run before
    /// EventRecording.Instant, so the recorded event carries their values.
    /// </summary>
    public RecordedEvent Record(IQuestionnaireEmbedder questionnaireEmbedder) {
      var eventData = new EventData(questionnaireEmbedder.SavedQuestionnaireID);

      var CurrentEvent = new ValueWrapper(eventData, "CurrentEvent");
      var listInterchanges = new List<IDataInterchange>(questionnaireEmbedder.DataSources) { CurrentEvent };
      
      foreach(var valueSetter in SettersToApply(questionnaireEmbedder.CompletedQuestionnaire))
      {
        valueSetter.Apply(questionnaireEmbedder, listInterchanges);
      }

      return EventRecording.Instant(questionnaireEmbedder.When, EventType, eventData, Context.Inferred);
    }
  }
}
