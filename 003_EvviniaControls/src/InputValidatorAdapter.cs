/*
 * Turns a set of identifier types into what an input control needs: one InputValidator per
 * subtype, a combined barcode symbology script, and a flag telling whether scanning applies.
 * Create gathers every subtype and builds validators from them, then derives the script and flag.
 * It returns an adapter whose three results are readonly.
 */
using System;
using System.Collections.Generic;
using Evvinia.Utils;

namespace Evvinia.Controls
{
   /// <summary>
   /// Automatically adapt regular Identifier and IdentifierType classes into
   /// array of InputValidators and BST.
   /// </summary>
   public class InputValidatorAdapter
   {
      //barcode symboology script
      public readonly string BarcodeSymbologyScript;

      //uses scanner
      public readonly bool UsesScanner;

      //validators
      public readonly InputValidator[] Validators;

      //construct using a create function.
      private InputValidatorAdapter(string bss, InputValidator[] v, bool useScan)
      {
         this.BarcodeSymbologyScript = bss;
         this.Validators = v;
         UsesScanner=useScan;
      }

      //create an Input Validator Adapter
      public static InputValidatorAdapter Create(IEnumerable<IdentifierType> IdentifierTypes)
      {
         List<IdentifierSubType> SubTypes = new List<IdentifierSubType>();
         List<InputValidator> Validators = new List<InputValidator>();

         foreach (IdentifierType Type in IdentifierTypes)
         {
            SubTypes.AddRange(Type.SubTypes);
            Validators.AddRange(GenerateInputValidators(Type));
         }

         bool useScan;
         string barcodeSymbologyScript = CalculateBarcodeSymbologyScript(SubTypes, out useScan);
         
         return new InputValidatorAdapter(barcodeSymbologyScript, Validators.ToArray(), useScan);
      }

      //calculte symbology script
      private static string CalculateBarcodeSymbologyScript(List<IdentifierSubType> SubTypes, out bool useScan)
      {
         // The subtypes' Symbologies strings are joined with "."; string.Join treats a null entry
         // as empty.
         string[] SubTypesStrings = SubTypes.ConvertAll<string>(delegate(IdentifierSubType st)
         {
            return st.Symbologies;
         }).ToArray();

         string st1 = string.Join(".", SubTypesStrings);

         Dictionary<string, BarcodeType> allBarcodeTypes = new Dictionary<string, BarcodeType>();

         // With no symbology text at all the dictionary stays empty, which gives an empty script
         // and UsesScanner false.
         if (st1 != string.Empty)
         {
            List<FluentParseCommand> pcs = FluentParser.Parse(st1);

            foreach (FluentParseCommand pc in pcs)
            {
               // Keys are upper-cased, so commands that differ only in case, such as code39 and
               // CODE39, are merged into one BarcodeType through Merge.
               string pcup = pc.CommandName.ToUpper();

               if (allBarcodeTypes.ContainsKey(pcup))
                  allBarcodeTypes[pcup] = allBarcodeTypes[pcup].Merge(new BarcodeType(pc));
               else
                  allBarcodeTypes[pcup] = new BarcodeType(pc);
            }
         }

         // The conditional binds last. Scanning is off when KEYED is the only entry or when there
         // are no entries, and on otherwise; for example {KEYED, CODE39} gives true.
         bool useScanner = allBarcodeTypes.Count <= 1 && allBarcodeTypes.ContainsKey("KEYED") ? false : allBarcodeTypes.Count > 0;
         useScan = useScanner;

         List<string> scriptStrings = new List<string>();

         foreach (KeyValuePair<string, BarcodeType> barcode in allBarcodeTypes)
         {
            // Each entry is written as its upper-case name followed by its Parameters text, and
            // the entries are joined with "." in Dictionary enumeration order.
            scriptStrings.Add(string.Format("{0}{1}", 
               barcode.Key, 
               barcode.Value.Parameters())); 
         }

         return string.Join(".", scriptStrings.ToArray());
      }

      //generate input validators from a single identifier type
      private static IEnumerable<InputValidator> GenerateInputValidators(IdentifierType t)
      {
         // Lazy iterator; the AddRange call in Create enumerates it at once, giving one validator
         // per subtype.
         foreach (IdentifierSubType st in t.SubTypes)
         {
            yield return new InputValidator(t, st);
         }
      }
   }
}
