/*
 * A contract for tracking inactivity: callers register functions, reset the timer, run an external
 * timeout check, and set the write-only Enabled and InSatNav flags.
 */
using System.Windows.Forms;

namespace Evvinia.CEApp
{
    public interface IInactivity
    {
        void RegisterFunction(InactivityFunction function);
        bool Enabled { set; }
        bool ExternalInactivityCheck(int timeout);
        void ResetInactivityTimer();
        bool InSatNav { set; }
        bool InPhoneCall { get; }
    }
}
