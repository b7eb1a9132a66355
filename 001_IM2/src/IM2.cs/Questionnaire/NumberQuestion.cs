/*
 * A numeric question whose default pattern accepts one to five digits with an optional one or two
 * decimal places (12345.67 matches, while 123456 and 1.234 do not); loading goes through the
 * shared numeric reader and input uses a numeric keyboard.
 */
namespace Evvinia.CEApp.Forms.Questionnaire {
  using System.Xml;

  public class NumberQuestion : NumericQuestionBase {
    public override string DefaultRegex {
      get { return @"^\d{1,5}(?:\.\d{1,2})?$"; }
    }

    public static NumberQuestion XmlRead(XmlReader questionNode, LanguageData language, DefinedDefault defaults, Questionnaire q) {
      var N = new NumberQuestion();

      N.ReadNumericXml(questionNode, language, defaults, q);
      return N;
    }

    public override string Template {
      get { return "Questionnaire.Standard"; }
    }


    public override IKeyboardTemplate Keyboard {
      get { return new NumericKeyboard(); }
    }
  }
}
