/*
 * Contract for a form that exposes its identifier controls as a sequence.
 */
namespace Evvinia.Controls {
  public interface IIdentifierForm {
    System.Collections.Generic.IEnumerable<IIdentifierControl> GetIdentifierControls();
  }
}
