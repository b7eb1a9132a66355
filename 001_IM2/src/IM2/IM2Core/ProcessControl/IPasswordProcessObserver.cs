namespace Evvinia.CEApp.ProcessControl
{
    /// <summary>
    /// Observer interface to attach to the process controller to handle password conversion.
    /// </summary>
    public interface IPasswordProcessObserver : IProcessObserverX
    {
        /// <summary>
        /// User password. Implement to provide the actual password value, return null to indicate no password supplied.
        /// </summary>
        System.IFormatProvider FormatProvider { get; }
    }
}
