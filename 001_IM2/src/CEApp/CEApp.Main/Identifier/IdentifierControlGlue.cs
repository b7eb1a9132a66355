/*
 * Configures an identifier control's scanning: the control's identifier type names are resolved
 * through the source and built into an InputValidatorAdapter, whose validators and barcode
 * symbology settings are then pushed back to the control.
 */
using System.Collections.Generic;

namespace Evvinia.CEApp
{
    public class IdentifierControlGlue
    {
        public static void Glue(Controls.IIdentifierSource source, Controls.IIdentifierControl control)
        {
            var identifierTypes = control.GetIdentifierTypes();
            // A null or empty type list leaves the control untouched.
            if (identifierTypes != null && identifierTypes.Length > 0)
            {
                var types = new List<string>(identifierTypes).ConvertAll<Controls.IdentifierType>(source.GetIdentifier);
                var adapter = Controls.InputValidatorAdapter.Create(types);
                control.SetScanValidators(adapter.Validators);
                control.SetSymbologies(adapter.BarcodeSymbologyScript, adapter.UsesScanner);
            }
        }
    }
}
