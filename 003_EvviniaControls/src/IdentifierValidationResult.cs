using System.Collections.Generic;


using Evvinia.CheckDigits;
using Evvinia.Utils;

namespace Evvinia.Controls
{
   /// <summary>
   /// The results of calling the performing Validate function on an InputValidator object.
   /// Holds the results and the reason the results were returned.
   /// </summary>
   public class ValidationResult
   {
      #region Constructors

      internal ValidationResult(string type, string subtype)
      {
         this.IdentifierType = type;
         this.IdentifierSubType = subtype;
      }

      internal ValidationResult()
      {
      }

      #endregion

      #region Result Properties

      //last method that was used to input
      public HelperUtils.InputMethod InputMethod;

      //identifier type
      public string IdentifierType;

      //identifier subtype
      public string IdentifierSubType;

      //determine success
      public bool WasTotallySuccessfull
      {
         get { return FormatPassed && CheckDigitPassed && SymbologyOK; }
      }

      //result
      public string Result;

      //displayed result
      public string DisplayedResult;

      //if the symboly was OK
      public bool SymbologyOK;

      //if the format passed
      public bool FormatPassed;

      //if the check digit passed
      public bool CheckDigitPassed;

      //Dictionary of captures
      public Dictionary<string, string> Captures = new Dictionary<string, string>();

      #endregion
   }
}
