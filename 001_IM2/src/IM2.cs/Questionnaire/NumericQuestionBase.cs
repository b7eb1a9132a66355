/*
 * Shared behaviour for questions answered with a scanned or typed number. Loading reads the common
 * question attributes and the question's child elements, then registers an identifier type named
 * after the question key that carries its regex, so InitialiseControl can bind the scan control to
 * that type. HandleResponse checks an entry against each configured external validation before
 * storing it in RecordedValue and RecordedDisplay, which AppendAnswer and InitialiseControl later
 * read back.
 */
namespace Evvinia.CEApp.Forms.Questionnaire {
  using System.Collections.Generic;
  using System.Linq;
  using System.Collections;
  using System.Windows.Forms;
  using System.Xml;
  using Evvinia.Controls;
  using Evvinia.CEApp;
  using Evvinia.CEApp.DataSources;
  using Evvinia.CEApp.Processes;
  using Evvinia.Utils;
  
  public abstract class NumericQuestionBase : QuestionBase, IQuestionIdentifiers, IQuestionScanResponse, IRecordedValue {
    /// <summary>
    /// Each ReadNumericXml call adds one entry here, and InitialiseControl hands their
    /// IdentifierType values to the scan control.
    /// </summary>
    private List<QuestionnaireIdentifier> _Identifiers;
    public List<QuestionnaireIdentifier> Identifiers {
      get { return _Identifiers; }
      private set { _Identifiers = value; }
    }

    /// <summary>
    /// Maps the * and # keys to '.', and is given to the control only while
    /// UseNumericKeystrokeReplacements is true.
    /// </summary>
    private static readonly IDictionary<char, char> NumericKeystrokeReplacements = new Dictionary<char, char> { 
      {'*','.'}, {'#','.'}
     };

    public abstract string DefaultRegex { get; } 

    /// <summary>
    /// Looked up in the language table from the invalidmessage attribute, and null when the
    /// attribute is absent or has no translation.
    /// </summary>
    private string _InvalidMessage;
    public string InvalidMessage {
      get { return _InvalidMessage; }
      private set { _InvalidMessage = value; }
    }

    public NumericQuestionBase() {
      Identifiers = new List<QuestionnaireIdentifier>();
    }
    
    public void ReadNumericXml(XmlReader questionNode, LanguageData language, DefinedDefault defaults, Questionnaire q) {
      ReadNumericXml(questionNode, language, defaults, q, null);
    }

    /// <summary>
    /// ReadXml must run first because it creates the Annotations, Validations and SystemUpdates
    /// lists that the loop below fills. The loop runs until Read returns false, so every element
    /// still left in the reader is treated as part of this question; unrecognised elements go to
    /// unknownHandler, or are skipped when it is null.
    /// </summary>
    public void ReadNumericXml(XmlReader questionNode, LanguageData language, DefinedDefault defaults, Questionnaire q, NodeHandler unknownHandler) {
      ReadXml(questionNode, language, defaults);

      var regex = ReadAttribute(questionNode, "regex", DefaultRegex);
      InvalidMessage = ReadLanguage(questionNode.GetAttribute("invalidmessage"), language, null);

      
      while (questionNode.Read()) {
        if (questionNode.NodeType == XmlNodeType.Element) {
          switch (questionNode.Name) {
            case "annotation":
              ReadAnnotationFromXml(Annotations, questionNode);
              break;

            case "validation":
              ReadValidationFromXml(Validations, questionNode);
              break;
            
            case "setvalue":
              ReadUpdateFromXml(SystemUpdates, questionNode);
              break;

            default:
              if (unknownHandler != null)
                unknownHandler(questionNode, language, defaults, q, this);
              break;
          }
        }
      }

      // Registers an override identifier type under the question key with format X(20) and one
      // keyed subtype holding the regex, which is the XML value or else DefaultRegex.
      var identifierType = new IdentifierType(Key, "X(20)", string.Empty) { 
              SubTypes = new IdentifierSubType[] { 
                new IdentifierSubType(Key, "Keyed()") {
                  Regex = regex,
                  Substitutions = string.Empty, 
                  CheckDigitAlgorithm = string.Empty
                }
              }
            };
        

      q.IdentifierSource.AddOverride(identifierType);

      var qi = new QuestionnaireIdentifier(Key, string.Empty);

      Identifiers.Add(qi);
    }


    /// <summary>
    /// Returns OK only when the entry passes every check. A failed control validation gives
    /// UnexplainedProblem, and an empty entry is accepted, clearing the stored answer, only when
    /// blank entry is allowed.
    /// </summary>
    public DataSources.HandlerResult HandleResponse(IQuestionnaireForm form, MNTextBoxEvent scanEvent, Questionnaire q, IQuestionnaireData Handler) {
      // validate the barcode
      if (!scanEvent.Validated.Validated)
        return DataSources.HandlerResult.UnexplainedProblem;

      if (string.IsNullOrEmpty(scanEvent.BarcodeScanned) && string.IsNullOrEmpty(scanEvent.EnteredText)) {
        if (AllowNullOrBlankEntry) {
          RecordedValue = null;
          RecordedDisplay = null;
          return DataSources.HandlerResult.OK;
        }
        else
          return DataSources.HandlerResult.UnexplainedProblem;
      }


      // extract the displayed value
      var retExtract = ExtractRecordedDisplay (scanEvent, string.Empty);


      // validate the recorded value against any external referential
      foreach (var V in Validations) {
        // find the system to validate against
        foreach (var DS in Handler.DataSources) {
          // Each validation pair is checked against every data source whose type name equals its
          // source. ExplainedProblem without a message becomes UnexplainedProblem. If the user
          // confirms a RequireUserVerification result, checking moves on to the next validation,
          // and other results such as OK also move on.
          if (DS.TypeName == V.First) {
            var validate = DS.ValidateValue(V.Second, retExtract);
            switch (validate.Result) {
              case DataSources.HandlerResult.ExplainedProblem:
                if (string.IsNullOrEmpty(validate.ValidationMessage))
                  return DataSources.HandlerResult.UnexplainedProblem;
                
                MessagePanel.ShowOK(validate.ValidationMessage);
                return validate.Result;

              case DataSources.HandlerResult.RequireUserVerification:
                if (form.ConfirmQuestionResponse(validate.ValidationMessage) != DialogResult.Yes)
                  return DataSources.HandlerResult.ExplainedProblem;
              break;

              case DataSources.HandlerResult.UnexplainedProblem:
                return validate.Result;
            }
          }
        }
      }

      // The whole scan event is stored as the value so AppendAnswer can read its identifier type
      // and subtype.
      RecordedValue = scanEvent;
      RecordedDisplay = retExtract;

      return DataSources.HandlerResult.OK;
    }

    protected virtual bool UseNumericKeystrokeReplacements {
      get { return true; }
    }


    /// <summary>
    /// Identifier types are assigned before the glue call. A previously recorded answer is restored
    /// as text, with the caret placed after its last character.
    /// </summary>
    public void InitialiseControl(BarcodeEnabledMaskedTextBox scanControl, Questionnaire q) {
      string[] identifierStrings= Identifiers.ConvertAll<string>(s => s.IdentifierType).ToArray() ;
      scanControl.IdentifierTypes = identifierStrings;
      IdentifierControlGlue.Glue(q.IdentifierSource, scanControl);
      
      if (RecordedValue != null) {
        scanControl.Text = RecordedDisplay;
        scanControl.SelectionLength = 0;
        scanControl.SelectionStart = scanControl.Text.Length;
      }

      if (UseNumericKeystrokeReplacements)
        scanControl.KeystrokeReplacements = NumericKeystrokeReplacements;
    }


    string IRecordedValue.RValue {
      get { return RecordedDisplay; }
    }


    public override HelpOptions Help {
      get { return HelpOptions.UpDown | HelpOptions.ENTNext | HelpOptions.ScannerImage; }
    }


    public override XmlElement AppendAnswer(XmlElement RootNode) {
      var Answer = RootNode.OwnerDocument.CreateElement("add");

      Answer.SetAttribute("key", Key);
      Answer.SetAttribute("value", RecordedDisplay);

      // Identifier attributes are written only when the stored value is a scan event, so a blank
      // entry stored as null gets none; the element is built from the root's owner document and
      // returned without being attached.
      var type = RecordedValue as MNTextBoxEvent;
      if (type != null) {
        Answer.SetAttribute("identifiertype", type.Validated.IdentifierType);
        Answer.SetAttribute("identifiersubtype", type.Validated.IdentifierSubType);
      }

      return Answer;
    }
  }
}
