using System;
using System.Collections.Generic;
using System.ComponentModel;
using Evvinia.Utils;
using System.Text.RegularExpressions;
using Evvinia.CheckDigits;

namespace Evvinia.Controls
{
   public class InputValidator : System.ComponentModel.Component
   {
      #region Constructors

      public InputValidator()
      {
         // This call is required by the Windows Form Designer.
         InitializeComponent();

         acceptableSymbologies = new List<string>();

         acceptableSymbologies.Add("I2OF5");
         acceptableSymbologies.Add("CODE39");
         acceptableSymbologies.Add("EAN128");
         acceptableSymbologies.Add("CODE128");
         acceptableSymbologies.Add("BOOKLAN");
         acceptableSymbologies.Add("CODABAR");
         acceptableSymbologies.Add("CODE11");
         acceptableSymbologies.Add("CODE49");
         acceptableSymbologies.Add("CODE93");
         acceptableSymbologies.Add("DTF");
         acceptableSymbologies.Add("EAN13");
         acceptableSymbologies.Add("EAN8");
         acceptableSymbologies.Add("MSI");
         acceptableSymbologies.Add("PDF417");
         acceptableSymbologies.Add("UPCA");
         acceptableSymbologies.Add("UPCE");
         acceptableSymbologies.Add("KEYED");
      }

      /// <summary>
      /// Create a validator from an identifier type and subtype
      /// </summary>
      /// <param name="t"></param>
      public InputValidator(IdentifierType t, IdentifierSubType st)
      {
         // This call is required by the Windows Form Designer.
         InitializeComponent();

         acceptableSymbologies = new List<string>();

         acceptableSymbologies.Add("I2OF5");
         acceptableSymbologies.Add("CODE39");
         acceptableSymbologies.Add("EAN128");
         acceptableSymbologies.Add("CODE128");
         acceptableSymbologies.Add("BOOKLAN");
         acceptableSymbologies.Add("CODABAR");
         acceptableSymbologies.Add("CODE11");
         acceptableSymbologies.Add("CODE49");
         acceptableSymbologies.Add("CODE93");
         acceptableSymbologies.Add("DTF");
         acceptableSymbologies.Add("EAN13");
         acceptableSymbologies.Add("EAN8");
         acceptableSymbologies.Add("MSI");
         acceptableSymbologies.Add("PDF417");
         acceptableSymbologies.Add("UPCA");
         acceptableSymbologies.Add("UPCE");
         acceptableSymbologies.Add("KEYED");

         this.IdentifierType = t.Type;
         this.IdentifierSubType = st.SubType;

         this.CheckDigitRegex = st.CheckDigitAlgorithm;
         this.Symbologies = st.Symbologies;
         this.DisplayRegex = st.Substitutions;
         this.RuntimeRegex = st.Regex;
      }

      #endregion

      #region Properties

      //the regex the input is matched against on validation
      private string runtimeRegex;
      public string RuntimeRegex
      {
         get { return runtimeRegex; }
         set
         {
            runtimeRegex = value;
         }
      }


      //do symbologies test
      private string symbologies;
      public string Symbologies
      {
         get { return symbologies; }
         set {
            //if the symbologies parse correctly then they will 
            //be with the restrictino set in our list.
            if (value != null)
            {
               List<FluentParseCommand> pcs =
                  FluentParser.Parse(value);

               foreach (FluentParseCommand pc in pcs)
               {
                  string pcup = pc.CommandName.ToUpper();

                  if (!acceptableSymbologies.Contains(pcup))
                     throw new ArgumentException("Unknown symbology : " + pcup);
               }
            }

            symbologies = value;
         }
      }

      //configured symbologies
      private IEnumerable<string> ConfiguredSymbologies
      {
         get
         {
            if (this.symbologies!=null)
            {
               List<FluentParseCommand> pcs = FluentParser.Parse(symbologies);
               foreach (FluentParseCommand pc in pcs)
               {
                  yield return pc.CommandName.ToUpper();
               }
            }
         }
      }

      //identifier type
      private string IdentifierType;

      //identifier subtype
      private string IdentifierSubType;


      //check digit algorithm
      private string CheckDigitRegex;

      //display regex to use for display
      private string DisplayRegex;

      //capture group
      private string captureGroup;
      public string CaptureGroup
      {
         get { return captureGroup; }
         set { captureGroup = value; }
      }

      #endregion

      #region private well-known functions

      /// <summary>
      /// Substitute the passed regex into the value, if the regex fails then
      /// return the same value.
      /// </summary>
      /// <param name="value">The value to modify</param>
      /// <param name="regex">The regex to try</param>
      /// <returns>The passed result or the subsituted regex</returns>
      private static string Substitute(string value, string regex)
      {
         if (!string.IsNullOrEmpty(regex))
         {
            Regex reg = new Regex(regex);

            Match m = reg.Match(value);

            if (m.Success && m.Groups.Count > 1)
            {
               return m.Groups[1].Value;
            }
         }

         return value;
      }

      #endregion

      #region validation functions

      /// <summary>
      /// Validator interface, check if the string passes the configured regex and check digit routine
      /// </summary>
      /// <param name="inputToValidate">The inputted and optionally scanned value</param>
      /// <returns>Validation result object which specifies if it has passes, and other options</returns>
      public ValidationResult Validate(HelperUtils.InputMethod inputMethod, string lastScannedSymbology, string inputToValidate)
      {
         ValidationResult vr = new ValidationResult(IdentifierType, IdentifierSubType);
         vr.InputMethod = inputMethod;

         if (disposed)
         {
            return vr;
         }

         try
         {
            vr.SymbologyOK = false;
            switch (inputMethod)
            {
               case HelperUtils.InputMethod.SCANNED:
                  vr.SymbologyOK = ValidateLastScanned(lastScannedSymbology, vr);
                  break;
               case HelperUtils.InputMethod.KEYED:
                  vr.SymbologyOK = ValidateLastKeyed(vr);
                  break;
               default:
                  break;
            }

            Regex rg = new Regex(RuntimeRegex);

            Match m = rg.Match(inputToValidate);

            vr.FormatPassed = m.Success;

            if (vr.FormatPassed)
            {
               int[] gns = rg.GetGroupNumbers();

               foreach (int i in rg.GetGroupNumbers())
               {
                  string groupname = rg.GroupNameFromNumber(i);

                  string groupValue = m.Groups[i].Value;

                  if (!vr.Captures.ContainsKey(groupname))
                     vr.Captures.Add(groupname, groupValue);
               }
            }

            vr.CheckDigitPassed = CheckDigitSystem.Check(CheckDigitRegex, inputToValidate);

            vr.Result = inputToValidate;

            vr.DisplayedResult = Substitute(inputToValidate, DisplayRegex);
         }
         catch (Exception)
         {
            //ignore
         }
         return vr;
      }

      /// <summary>
      /// Validate performed when the last input was keyed.
      /// </summary>
      /// <param name="vr">Validation object to append processed parameters to</param>
      /// <returns>true if validation passes</returns>
      private bool ValidateLastKeyed(ValidationResult vr)
      {
         foreach (string s in ConfiguredSymbologies)
         {
            if (s == "KEYED")
               return true;
         }
         return false;
      }

      /// <summary>
      /// Interface for determining if key input is allowed on the current
      /// identifier type / subtype combination
      /// </summary>
      /// <returns>true if allowed</returns>
      public bool AllowKeying()
      {
         return ValidateLastKeyed(new ValidationResult());
      }

      /// <summary>
      /// Validate based on the last input method being scanned
      /// </summary>
      /// <param name="vr">Validation object to append processed parameters to</param>
      /// <returns>true if validation passes</returns>
      private bool ValidateLastScanned(string lastScannedSymbology, ValidationResult vr)
      {
         //last scanned symbology not set, ok if any non keyed symbology is configured
         if (String.IsNullOrEmpty(lastScannedSymbology))
         {
            foreach (string os in ConfiguredSymbologies)
            {
               if (os != "KEYED")
                  return true;
            }
            return false;
         }
         //last scanned symbology set, must be one of the configured symbologies
         else
         {
            foreach (string os in ConfiguredSymbologies)
            {
               if (lastScannedSymbology == os)
                  return true;
            }
         }

         return false;
      }

      #endregion

      #region Container

      protected override void Dispose(bool disposing)
      {
         if (disposing && (components != null))
         {
            components.Dispose();

            this.IdentifierType = null;
            this.symbologies = null;

            disposed = true;
         }
         base.Dispose(disposing);
      }

      readonly List<string> acceptableSymbologies;

      bool disposed = false;

      #endregion

      #region Component Designer generated code

      /// <summary> 
      /// Required designer variable.
      /// </summary>
      private System.ComponentModel.IContainer components;

      /// <summary> 
      /// Required method for Designer support - do not modify 
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
      }

      #endregion
   }
}
