/*
 * Names the yes and no branch values of a simple confirm workflow, 10 and 11.
 */
using Evvinia.CEApp.Process;
using Evvinia.CEApp.ProcessControl;

namespace Evvinia.CEApp.Process
{
    public class SimpleConfirmWF : WF
    {
        public const int BranchYes = 10;
        public const int BranchNo = 11;
    }
}
