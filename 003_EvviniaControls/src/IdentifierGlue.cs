/*
 * Wires identifier rules into each identifier control of a form. For every control that names
 * identifier types, it looks each type up in the source and derives a maximum field length from
 * X(n) input masks. It then passes the validators, symbology script and scanner flag built by
 * InputValidatorAdapter to the control.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace Evvinia.Controls
{
   public class IdentifierGlue
    {
      public static void Glue(IIdentifierSource source, IIdentifierForm form)
      {
         IEnumerable<IIdentifierControl> idcontrols = form.GetIdentifierControls();

         //selected item identifiers
         foreach (IIdentifierControl idc in idcontrols)
         {
            string[] idnames = idc.GetIdentifierTypes();

            if (idnames != null && idnames.Length > 0)
            {
               List<IdentifierType> itypes = new List<string>(idnames).
                                              ConvertAll<IdentifierType>(source.GetIdentifier);

               // Largest length across all looked-up types; with masks X(10) and X(25) the control
               // gets 25, while 0 leaves MaxFieldLength unchanged.
               int maxlen = 0;
               foreach (IdentifierType idt in itypes)
               {
                  // Only masks of the form X(n) give a length, checked case-insensitively, so
                  // "x(20)" counts like "X(20)".
                  if (idt.InputMask.ToUpper().StartsWith("X("))
                  {
                     // Trimming X, ( and ) from both ends leaves the number, so "X(20)" gives
                     // "20"; "X()" gives an empty string and is skipped, and non-numeric text
                     // makes int.Parse throw.
                     string sMax = idt.InputMask.ToUpper().Trim(new char[] { 'X', '(', ')' });

                     if (sMax.Length > 0 && int.Parse(sMax) > maxlen)
                        maxlen = int.Parse(sMax);
                  }
               }

               InputValidatorAdapter iva = InputValidatorAdapter.Create(itypes);

               if (maxlen > 0)
                  idc.MaxFieldLength = maxlen;

               idc.SetScanValidators(iva.Validators);

               idc.SetSymbologies(iva.BarcodeSymbologyScript, iva.UsesScanner);
            }
         }  
      }
   }
}
