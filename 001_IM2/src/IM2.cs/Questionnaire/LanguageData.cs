/*
 * Maps text keys to translated strings for one questionnaire language.
 */
namespace Evvinia.CEApp.Forms.Questionnaire {
  using System.Collections.Generic;

  public class LanguageData : Dictionary<string, string> {
  }
}
