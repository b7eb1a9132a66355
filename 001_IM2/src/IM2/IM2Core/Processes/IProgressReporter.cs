/*
 * Progress contract with separate calls to begin with a maximum, update the current value and end.
 */
namespace Evvinia.CEApp.Processes
{
    public interface IProgressReporter
    {
        void BeginProgress(int maxValue);
        void SetProgress(int currentValue);
        void EndProgress();
    }
}
