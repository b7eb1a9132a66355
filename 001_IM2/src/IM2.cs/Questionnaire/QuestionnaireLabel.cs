/*
 * A display-only text item in a questionnaire that takes no answer and adds nothing to the saved
 * answers.
 */
namespace Evvinia.CEApp.Forms.Questionnaire {
  using System.Collections.Generic;
  using System.Xml;
  using Evvinia.Controls;
  using Evvinia.CEApp;
  using Evvinia.CEApp.DataSources;
  using Evvinia.CEApp.Processes;
  using Evvinia.Utils;

  public class QuestionnaireLabel : QuestionBase {
    public static IQuestion XmlRead(XmlReader questionNode, LanguageData language, DefinedDefault defaults) {
      var Label = new QuestionnaireLabel();

      Label.ReadXml(questionNode, language, defaults);
      return Label;
    }
    /// <summary>
    /// An empty string rather than null marks the label as answered, so RequiresAnswer and
    /// ExpectingAnswer return false for it; ReadXml leaves this value in place.
    /// </summary>
    private QuestionnaireLabel() {
      RecordedValue = string.Empty;
    }

    /// <summary>
    /// Builds a label without XML, repeating ReadXml's setup with an empty key, empty defaults and
    /// blank entry allowed.
    /// </summary>
    public QuestionnaireLabel(string text) : this() {
      var defaults = DefinedDefault.Empty;

      Enabled = true;
      Key = string.Empty;
      Display = text;

      Condition = defaults.Condition;
      OnConditionFalse = defaults.OnConditionFalse;
      AllowNullOrBlankEntry = true;
      Annotations = new List<Pair<string,string>>();
      Validations = new List<Pair<string, string>>();
      SystemUpdates = new List<Pair<string, string>>();
    }

    public override string Template{
      get { return "Questionnaire.Label"; }
    }

    public override IKeyboardTemplate Keyboard {
      get { return null; }
    }

    public override HelpOptions Help {
      get { return HelpOptions.UpDown; }
    }


    public override XmlElement AppendAnswer(XmlElement RootNode) {
      return null;
    }
  }
}
