namespace Evvinia.CEApp.ProcessControl
{
    /// <summary>
    /// The saved state of a screen or process, handed back to it when the workflow returns to it.
    /// </summary>
    public interface IMemento
    {
    }
}
