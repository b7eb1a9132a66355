/*
 * A contract for any object that can supply a Context instance through GetContext.
 */
namespace Evvinia.CEApp
{
    public interface IContext
    {
        Context GetContext();
    }
}
