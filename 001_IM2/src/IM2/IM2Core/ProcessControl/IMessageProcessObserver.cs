using Evvinia.CEApp.Language;

namespace Evvinia.CEApp.ProcessControl
{
    /// <summary>
    /// Help to obtain message from system observer.
    /// </summary>
    public interface IMessageProcessObserver : IProcessObserverX
    {
        UserErrorMessages UserErrorMessage { get; set; }
    }
}
