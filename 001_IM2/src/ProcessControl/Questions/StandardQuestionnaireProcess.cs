/*
 * Generic base for showing a stored questionnaire in a single QuestionnaireForm step.
 * SetupQuestionnaireProcess must be called before the flow runs; it copies the type, version,
 * flags and data from the given source. Loading reads the questionnaire XML from the database,
 * using the exact version if one was given and otherwise the highest version of the type. It
 * builds the questionnaire, fills in saved answers in read-only mode and hands it to the form, or
 * logs an error when it cannot. Update takes the answered questionnaire from the form unless the
 * process is read-only. Subclasses supply the labels and the answer loading.
 */
using System;
using Evvinia.CEApp.Forms.Questionnaire;
using Evvinia.CEApp.Menu;
using Evvinia.CEApp.Process;
using Evvinia.CEApp.ProcessControl;
using BraneRio;
using Evvinia.Controls;
using log4net;
using EntitySpaces.DynamicQuery;

namespace Evvinia.CEApp.Processes
{
  public abstract class StandardQuestionnaireProcess<TQuestionnaireData> : StandardProcessControllerBaseX where TQuestionnaireData : IQuestionnaireData
  {
    private string questionnaireType;
    private string questionnaireVersion;
    private TQuestionnaireData questionnaireData;
    private bool showMissingMessage;
    private bool skipIfNoQuestionnaire;

    /// <summary>
    /// This logger is named after EmbedStandardQuestionnaireProcess, so messages from every
    /// subclass appear under that name.
    /// </summary>
    private static readonly ILog Log = LogManager.GetLogger(typeof(EmbedStandardQuestionnaireProcess));

    public StandardQuestionnaireProcess()
    {
      flowControl = new WorkBranches
        {
          WorkBranch.Inst<QuestionnaireForm>()
        };
    }

    public void SetupQuestionnaireProcess(TQuestionnaireData embedder)
    {
      // These fields stay null or false until this is called, and LoadQuestionnaire then queries
      // with a null type.
      questionnaireType = embedder.Type;
      questionnaireVersion = embedder.Version;
      questionnaireData = embedder;
      showMissingMessage = embedder.ShowMissingMessage;
      skipIfNoQuestionnaire = embedder.SkipIfNoQuestionnaire;
    }

    protected abstract void AddQuestionnaireLabels(Questionnaire questionnaire, TQuestionnaireData data);

    protected abstract void LoadQuestionnaireAnswers(Questionnaire questionnaire, TQuestionnaireData data);

    public Questionnaire CompletedQuestionnaire { get; private set; }

    public override bool ReadOnlyModeSupported
    {
      get
      {
        return true;
      }
    }

    public override void Update(IProcessControlUI f)
    {
      var form = f as IQuestionnaireForm;
      if (!this.IsReadOnly && form != null)
      {
        // In read-only mode CompletedQuestionnaire keeps whatever value it already had.
        CompletedQuestionnaire = form.GetQuestionnaire();
      }
    }

    public override void Loading(IProcessControlUI f)
    {
      var form = f as IQuestionnaireForm;

      if (form != null)
      {
        // The skip flag is passed on before loading, so the form has it even when the load fails.
        form.SkipIfNoQuestionnaire = skipIfNoQuestionnaire;

        MQuestionnaire questionnaire = LoadQuestionnaire();

        // Stays true when the stored Questions are null, or when the parsed questionnaire lacks a
        // Type, Title or Version.
        bool failed = true;
        if (questionnaire.Questions != null)
        {
          var selectQuestionnaire = QuestionnaireLoader.ReadXml(questionnaire.Questions, questionnaireData);
          selectQuestionnaire.IsReadOnly = this.IsReadOnly;
          if (!string.IsNullOrEmpty(selectQuestionnaire.Type) && !string.IsNullOrEmpty(selectQuestionnaire.Title) && !string.IsNullOrEmpty(selectQuestionnaire.Version))
          {
            failed = false;

            if (this.IsReadOnly)
            {
              // Saved answers are filled in before the questionnaire reaches the form, so the form
              // receives it already answered.
              this.LoadQuestionnaireAnswers(selectQuestionnaire, this.questionnaireData);
            }
            form.SetQuestionnaire(selectQuestionnaire, questionnaireData);
          }
          // Labels are added whenever the XML was parsed, even if the header check failed and the
          // form never received this questionnaire.
          this.AddQuestionnaireLabels(selectQuestionnaire, this.questionnaireData);
        }
        if (failed)
        {
          // The error is always logged; the message panel appears only when showMissingMessage is
          // set.
          Log.ErrorFormat("Failed to load questionnaire {0}/{1}", questionnaireType, questionnaireVersion);
          if (showMissingMessage)
          {
            ITranslator translator = TranslatorFactory.ForName(Name);
            string missingQuestionnaireMessage = translator.Translate("MissingQuestionnaire", "The questionnaire data is missing for this task. Questionnaire cannot be completed.");
            MessagePanel.ShowOK(missingQuestionnaireMessage);
          }
        }
      }
    }

    private MQuestionnaire LoadQuestionnaire()
    {
      var questionnaireQuery = new MQuestionnaireQuery(@"MQQ");
      // Only the Questions column is loaded, plus QuestionnaireVersion when searching, so other
      // properties of the result stay unset.
      questionnaireQuery.Select("Questions");
      // With no version given, every version of the type is loaded. The first candidate is always
      // taken, because latest starts with a null version. After that, a candidate replaces latest
      // only when CompareVersions ranks it higher. If no rows match, an empty MQuestionnaire with
      // null Questions is returned, which sends Loading down its failure path.
      if (string.IsNullOrEmpty(questionnaireVersion))
      {
        questionnaireQuery.Select("QuestionnaireVersion");
        questionnaireQuery.Where(questionnaireQuery.QuestionnaireID == questionnaireType);
        var questionnaires = new MQuestionnaireCollection();
        questionnaires.Load(questionnaireQuery);
        var latest = new MQuestionnaire();
        foreach (MQuestionnaire candidate in questionnaires)
        {
          if (latest.QuestionnaireVersion == null
              || Evvinia.CEApp.Menu.QuestionnaireMenuLoader.CompareVersions(latest.QuestionnaireVersion, candidate.QuestionnaireVersion) < 0)
          {
            latest = candidate;
          }
        }
        // Returns early, so the Top limit below applies only to the exact-version query.
        return latest;
      }
      else
      {
        questionnaireQuery.Where(questionnaireQuery.QuestionnaireID == questionnaireType, questionnaireQuery.QuestionnaireVersion == questionnaireVersion);
      }
      // At most one row is loaded for the exact type and version.
      questionnaireQuery.es.Top = 1;

      var questionnaire = new MQuestionnaire();
      questionnaire.Load(questionnaireQuery);
      return questionnaire;
    }

    public override MenuItem PreferredMenuItem()
    {
      return null;
    }
  }
}
