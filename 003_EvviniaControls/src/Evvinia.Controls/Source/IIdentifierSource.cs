/*
 * Contract that returns an IdentifierType for a given string key.
 */
using System;
using System.Windows.Forms;
using Evvinia.Utils;

namespace Evvinia.Controls {
  public interface IIdentifierSource {
    IdentifierType GetIdentifier(String IdentifierType);
  }
}
