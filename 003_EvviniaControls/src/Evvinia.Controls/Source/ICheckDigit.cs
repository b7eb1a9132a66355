/*
 * Single-method contract that checks whether a given string passes validation.
 */
using System;

namespace Evvinia.Controls {
  public interface ICheckDigit {
    bool Validate(String validationElement);
  }
}
