/*
 * Holds the branch numbers of the print workflow: PrintProcessBase.Update puts them into a
 * WorkflowResults, and its constructor's When clauses route on them.
 */
using Evvinia.CEApp.Process;

namespace Evvinia.CEApp.Processes
{
    public class StandardPrintProcessWF
    {
        public const string SetActivePrinter = "SetActivePrinter";
        public const string HandlePrintOK = "PrintOK";
        public const string HandlePrintFailed = "PrintFailed";
        public const string HandleBack = "PrintBack";

        public const int BranchSetActivePrinter = 2;
        public const int BranchPrintOK = 3;
        public const int BranchPrintFailed = 4;
        public const int BranchBack = 5;
        
    }
}
