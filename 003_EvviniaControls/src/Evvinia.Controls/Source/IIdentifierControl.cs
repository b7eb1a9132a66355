/*
 * Contract for an input control that lists identifier types, takes scanner symbologies and
 * validators, and limits field length.
 */
using System;
namespace Evvinia.Controls {

  public interface IIdentifierControl {
    String[] GetIdentifierTypes();

    void SetSymbologies(String Symbologies, Boolean EnableScanner);

    void SetScanValidators(InputValidator[] Validators);

    int MaxFieldLength { get; set; }

    Boolean ScannerEnabled { get; }
  }
}
