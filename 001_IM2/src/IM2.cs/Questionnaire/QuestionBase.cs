/*
 * Base for questionnaire items. It holds the key, display text, display condition and recorded
 * answer, and supplies static helpers that read attributes and child elements from question XML.
 * ReadXml sets this common state and creates the annotation, validation and update lists, so
 * subclasses call it before adding to those lists. CheckCondition decides whether an item is
 * shown, disabled or hidden, and RequiresAnswer and ExpectingAnswer build on it.
 * ExtractRecordedDisplay turns a scanned or typed entry into the text kept as the answer.
 */
namespace Evvinia.CEApp.Forms.Questionnaire {
  using System;
  using System.Collections.Generic;
  using System.Xml;
  using Evvinia.Controls;
  using Evvinia.CEApp;
  using Evvinia.CEApp.DataSources;
  using Evvinia.CEApp.Processes;
  using Evvinia.Utils;


  public abstract class QuestionBase : IQuestion , IConditional{
    private string _Key;
    public string Key {
      get { return _Key; }
      protected set { _Key = value; }
    }

    private string _Display;
    public string Display {
      get { return _Display; } 
      protected set { _Display = value; }
    }

    /// <summary>
    /// Null means unanswered, and RequiresAnswer and ExpectingAnswer test this value rather than
    /// RecordedDisplay.
    /// </summary>
    private object _RecordedValue;
    public object RecordedValue {
      get { return _RecordedValue; }
      protected set { _RecordedValue = value; }
    }

    private string _RecordedDisplay;
    public string RecordedDisplay {
      get { return _RecordedDisplay; }
      protected set { _RecordedDisplay = value; }
    }

    private string _Condition;
    public string Condition {
      get { return _Condition; }
      protected set { _Condition = value; }
    }

    private string _OnConditionFalse;
    public string OnConditionFalse {
      get { return _OnConditionFalse; }
      protected set { _OnConditionFalse = value; }
    }

    private bool _Enabled;
    public bool Enabled {
      get { return _Enabled; }
      set { _Enabled = value; }
    }
    
    private bool _AllowNull;
    public bool AllowNullOrBlankEntry {
      get { return _AllowNull; }
      set { _AllowNull = value; }
    }

    /// <summary>
    /// A disabled item is hidden. In a read-only questionnaire the condition is not evaluated, and
    /// the item is shown only when it has a recorded display. Otherwise a false outcome gives Hide
    /// when onfalse is 'hidden' and Disable for any other value; for example, a read-only
    /// questionnaire, no answer and onfalse 'disabled' give Disable.
    /// </summary>
    public virtual ConditionResult CheckCondition(Questionnaire q) {
      if (!Enabled)
        return ConditionResult.Hide;

      if (q.IsReadOnly) {
        if (RecordedDisplay != null)
          return ConditionResult.True;
      }
      else if (q.CheckCondition(this))
        return ConditionResult.True;

      if (OnConditionFalse == "hidden")
        return ConditionResult.Hide;
      else
        return ConditionResult.Disable;
    }

    public virtual void SetRecordedDisplayFromAnswerValue(string answer) {
      RecordedDisplay = answer;
    }

    public virtual bool ShowSip {
      get { return false; }
    }
    

    /// <summary>
    /// True for a visible, unanswered item that does not allow blanks; ExpectingAnswer below drops
    /// the blank check.
    /// </summary>
    public virtual bool RequiresAnswer(Questionnaire q) {
      return (CheckCondition(q) == ConditionResult.True && !AllowNullOrBlankEntry && RecordedValue == null);
    }

    public virtual bool ExpectingAnswer(Questionnaire q) {
      return (CheckCondition(q) == ConditionResult.True && RecordedValue == null);
    }


    private List<Pair<string, string>> _Annotations;
    public List<Pair<string, string>> Annotations {
      get { return _Annotations; }
      protected set { _Annotations = value; }
    }

    private List<Pair<string, string>> _Vallidations;
    public List<Pair<string, string>> Validations {
      get { return _Vallidations; }
      protected set { _Vallidations = value; }
    }

    private List<Pair<string, string>> _systemUpdates;
    public List<Pair<string, string>> SystemUpdates {
      get { return _systemUpdates; }
      protected set { _systemUpdates = value; }
    }


    public abstract string Template { get; }
    public abstract IKeyboardTemplate Keyboard {get; }
    public abstract HelpOptions Help { get; }
    public abstract XmlElement AppendAnswer(XmlElement rootNode);

    /// <summary>
    /// Display is the language entry for the key, or the key itself when there is none; allowblank
    /// defaults to false, and condition and onfalse take the supplied defaults.
    /// </summary>
    public void ReadXml(XmlReader questionNode, LanguageData language, DefinedDefault defaults) {
      Enabled = true;
      Key = questionNode.GetAttribute("key");
      Display = ReadLanguage(Key, language, Key);
      Condition = ReadAttribute(questionNode, "condition" , defaults.Condition);
      OnConditionFalse = ReadAttribute(questionNode, "onfalse", defaults.OnConditionFalse);
      AllowNullOrBlankEntry = ReadBooleanAttribute(questionNode, "allowblank", false);
      Annotations = new List<Pair<string,string>>();
      Validations = new List<Pair<string, string>>();
      SystemUpdates = new List<Pair<string, string>>();
    }

    /// <summary>
    /// A pair is added only when both attributes are non-empty, and otherwise the element is
    /// silently ignored; the validation and update readers below follow the same rule.
    /// </summary>
    public static void ReadAnnotationFromXml(List<Pair<string, string>> annotations, XmlReader annotationNode) {
      var key = annotationNode.GetAttribute("key");
      var value = annotationNode.GetAttribute("value");

      if (!string.IsNullOrEmpty(key) && !string.IsNullOrEmpty(value))
        annotations.Add(new Pair<string, string>(key, value));
    }

    public static void ReadValidationFromXml(List<Pair<string, string>> validations, XmlReader validationNode) {
      var source = validationNode.GetAttribute("source");
      var checkType = validationNode.GetAttribute("checktype");

      if (!string.IsNullOrEmpty(source) && !string.IsNullOrEmpty(checkType))
        validations.Add(new Pair<string, string>(source, checkType));
    }

    public static void ReadUpdateFromXml(List<Pair<string, string>> systemUpdates, XmlReader updateNode) {
      var targetType = updateNode.GetAttribute("target");
      var field = updateNode.GetAttribute("field");

      if (!string.IsNullOrEmpty(targetType) && !string.IsNullOrEmpty(field))
        systemUpdates.Add(new Pair<string, string>(targetType, field));
    }

    /// <summary>
    /// Falls back to defaultStyle when the attribute is missing, empty or does not parse as a
    /// QuestionStyle.
    /// </summary>
    public static QuestionStyle ReadStyle(XmlReader questionNode, QuestionStyle defaultStyle) {
      var StyleAttribute = questionNode.GetAttribute("style");
      QuestionStyle qs;

      if (!string.IsNullOrEmpty(StyleAttribute) && Enum<QuestionStyle>.TryParse(StyleAttribute, out qs))
        return qs;
      return defaultStyle;
    }

    public static string ReadAttribute(XmlReader node, string attribute, string defaultText) {
      return node.GetAttribute(attribute) ?? defaultText;
    }

    /// <summary>
    /// A present value counts as true only when it is 'true' in any letter case, so 'yes' gives
    /// false; only a missing attribute yields defaultValue.
    /// </summary>
    public static bool ReadBooleanAttribute(XmlReader node, string attribute, bool defaultValue) {
      var attributeString = node.GetAttribute(attribute);
      return (attributeString!=null) ?  (attributeString.ToLower()=="true") : defaultValue;
    }

    /// <summary>
    /// A non-numeric value yields defaultValue, but a number outside the int range raises
    /// OverflowException, which passes to the caller.
    /// </summary>
    public int ReadNumericAttribute(XmlReader node, string attribute, int defaultValue) {
      var val = ReadAttribute(node, attribute, defaultValue.ToString());

      try {
        return int.Parse(val);
      }
      catch (FormatException) {
        return defaultValue;
      }
    }


    /// <summary>
    /// A null or empty key, or one absent from the table, gives defaultText.
    /// </summary>
    public static string ReadLanguage(string keyValue, LanguageData language, string defaultText) {
      if (!string.IsNullOrEmpty(keyValue) && language.ContainsKey(keyValue))
        return language[keyValue];
      else
        return defaultText;
    }


    /// <summary>
    /// Manual entry uses the typed text, dictation uses the scanned text, and a scanner or any
    /// other method uses the scanned text, falling back to the typed text. When Extract names a
    /// capture present in the validation result, that capture is returned instead; for example,
    /// Extract 'serial' with a 'serial' capture returns just that part, and an empty Extract
    /// returns the whole entry.
    /// </summary>
    public static string ExtractRecordedDisplay(MNTextBoxEvent ScanEvent, string Extract) {
      switch (ScanEvent.Validated.InputMethod) {
        case HelperUtils.InputMethod.Manual: {
          if (string.IsNullOrEmpty(Extract))
            return ScanEvent.EnteredText;

          return (!ScanEvent.Validated.Captures.ContainsKey(Extract))
            ? ScanEvent.EnteredText
            : ScanEvent.Validated.Captures[Extract];
        }
      
        case HelperUtils.InputMethod.Dictated: {
          if (string.IsNullOrEmpty(Extract))
            return ScanEvent.BarcodeScanned;

          return (!ScanEvent.Validated.Captures.ContainsKey(Extract))
            ? ScanEvent.BarcodeScanned
            : ScanEvent.Validated.Captures[Extract];
        }
              
        case HelperUtils.InputMethod.Scanner:
        default: {
          if (string.IsNullOrEmpty(Extract))
            return ScanEvent.BarcodeScanned ?? ScanEvent.EnteredText;

          var ret = (!ScanEvent.Validated.Captures.ContainsKey(Extract))
            ? ScanEvent.BarcodeScanned ?? ScanEvent.EnteredText
            : ScanEvent.Validated.Captures[Extract];

          return ret;
        }
      }
    }
  }
}
