/*
 * Holds one shared instance per function name, each built once in the static constructor and
 * exposed through read-only static properties. The private constructor stops other code making
 * further instances.
 */
namespace Evvinia.CEApp
{
    public class ApplicableFunctions : ApplicableFunctionsBase
    {
        private ApplicableFunctions(string functionName) : base(functionName) { }

        static ApplicableFunctions()
        {
            JSetStatus = new ApplicableFunctions("JSetStatus");
            JobStatus = new ApplicableFunctions("JobStatus");
            TaskStatus = new ApplicableFunctions("TaskStatus");
            ItemStatus = new ApplicableFunctions("ItemStatus");
            XferStatus = new ApplicableFunctions("XferStatus");
            ETAChange = new ApplicableFunctions("ETAChange");
            JobAccept = new ApplicableFunctions("JobAccept");
            JobKilled = new ApplicableFunctions("JobKilled");
            LoadCheck = new ApplicableFunctions("LoadCheck");
        }

        /// <summary>
        /// Has no body. Because the class declares a static constructor, calling this forces that
        /// constructor to run, so all nine properties are set before later code reads them.
        /// </summary>
        public static void Initialise() { }

        public static ApplicableFunctions JSetStatus { get; private set; }
        public static ApplicableFunctions JobStatus { get; private set; }
        public static ApplicableFunctions TaskStatus { get; private set; }
        public static ApplicableFunctions ItemStatus { get; private set; }
        public static ApplicableFunctions XferStatus { get; private set; }
        public static ApplicableFunctions ETAChange { get; private set; }
        public static ApplicableFunctions JobAccept { get; private set; }
        public static ApplicableFunctions JobKilled { get; private set; }
        public static ApplicableFunctions LoadCheck { get; private set; }
    }
}
