/*
 * Names the two branch values of the screen lock workflow: login is 1 and reboot is 2.
 */
using Evvinia.CEApp.Process;
using Evvinia.CEApp.ProcessControl;
using Evvinia.CEApp.Processes;

namespace Evvinia.CEApp.Process
{
    public class ScreenLockWF : WF
    {
        public const int BranchLogin = 1;
        public const int BranchReboot = 2;
    }
}
