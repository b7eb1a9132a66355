using System;

namespace Evvinia.Utils
{
    /// <summary>
    /// Runs an action once, when disposed (for use with a using block).
    /// </summary>
    public class ActionOnDispose : IDisposable
    {
        private Action action;

        public ActionOnDispose(Action action)
        {
            this.action = action;
        }

        public void Dispose()
        {
            var toRun = action;
            action = null;
            if (toRun != null)
                toRun();
        }
    }
}
