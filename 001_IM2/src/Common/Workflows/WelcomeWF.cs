/*
 * Names the two flow values of the welcome workflow: clock setting is 0 and configuration is 1.
 */
using Evvinia.CEApp.Process;
using Evvinia.CEApp.Processes;
using Evvinia.CEApp.ProcessControl;

namespace Evvinia.CEApp.Process
{
    public class WelcomeWF : WF
    {
        public const int ClockSetFlow = 0;
        public const int ConfigurationFlow = 1;
    }
}
