/*
 * Plain data holders for an identifier type and its subtypes, read by InputValidatorAdapter and
 * IdentifierGlue.
 */
using System;

using Evvinia.CheckDigits;

namespace Evvinia.Controls
{
   /// <summary>
   /// Identifier Type - holds the input mask and the configured subtypes.
   /// </summary>
   public class IdentifierType
   {
      #region Constructor

      public IdentifierType() { }

      public IdentifierType(string Type, string InputMask, string Attributes)
      {
         this.Type = Type;
         this.InputMask = InputMask;
         this.Attributes = Attributes;
      }

      #endregion

      #region Properties

      public string Type;

      public string InputMask;

      public string Attributes;

      /// <summary>
      /// Left null by both constructors; InputValidatorAdapter.Create adds it with AddRange, which
      /// throws on null, so it must be filled before an instance reaches Create.
      /// </summary>
      public IdentifierSubType[] SubTypes;

      #endregion
   }

   public class IdentifierSubType
   {
      public IdentifierSubType() {}

      public IdentifierSubType(string SubType, string Symbologies)
      {
         this.SubType = SubType;
         this.Symbologies = Symbologies;
      }

      public string SubType;

      public string Regex;

      /// <summary>
      /// Symbology text that InputValidatorAdapter joins with that of the other subtypes using "."
      /// and hands to FluentParser.
      /// </summary>
      public string Symbologies;

      public string Substitutions;

      public string CheckDigitAlgorithm;
   }
}
