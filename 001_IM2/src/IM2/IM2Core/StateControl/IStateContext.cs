/*
 * Generic contract for an object that holds a current state ID of type T that can be read and
 * written.
 */
namespace Evvinia.CEApp.StateControl
{
    public interface IStateContext<T>
    {
        T CurrentStateID { get; set; }
    }
}
