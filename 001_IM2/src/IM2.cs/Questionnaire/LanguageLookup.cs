/*
 * Holds a questionnaire's language tables by language id and picks one, falling back when the
 * requested language is absent.
 */
namespace Evvinia.CEApp.Forms.Questionnaire {
  using System.Collections.Generic;

  public class LanguageLookup : Dictionary<string, LanguageData> {
    /// <summary>
    /// Tries the exact id first, then en-GB, then whichever entry enumerates first, and
    /// chosenLanguageId reports which was taken; an empty lookup throws ArgumentException.
    /// </summary>
    public LanguageData ChooseLanguage(string langID, out string chosenLanguageId) {
      if (ContainsKey(langID)) {
        chosenLanguageId = langID;
        return this[langID];
      }
      else if (ContainsKey("en-GB")) {
        chosenLanguageId = "en-GB";
        return this["en-GB"];
      }
      else if (Count > 0) {
        foreach (var kvp in this) {
          chosenLanguageId = kvp.Key;
          return kvp.Value;
        }
      }
      
      throw new System.ArgumentException(string.Format("Questionnaire does not contain language '{0}', or any possible fallbacks ('en-GB', or any other language)", langID)); 
    }
  }
}
