/*
 * Supplies shared default codes as static properties, each built once in the static constructor
 * from a short code string. There are general outcomes such as Done, Fail and Accept, and job-set
 * states that carry two- or three-letter codes. Callers read these instances instead of building
 * their own. The public constructor still lets other code create more codes.
 */
namespace Evvinia.CEApp
{
    // To avoid the task of requesting the Codes to defend against (usually
    // non-existent) null references, we set up default codes for the common
    // cases.  
    public class DefaultCodes : DefaultCodesBase
    {
        public DefaultCodes(string code) : base(code) { }

        static DefaultCodes()
        {
            Done = new DefaultCodes("Done");
            Pend = new DefaultCodes("Pend");
            Fail = new DefaultCodes("Fail");
            Part = new DefaultCodes("Part");
            Paused = new DefaultCodes("Paused");
            Accept = new DefaultCodes("Accept");
            Reject = new DefaultCodes("Reject");
            NA = new DefaultCodes("NA");
            // The job-set states use abbreviated code text, so a property name and its code
            // differ; JobSetInProgressDone, for example, carries IPD.
            JobSetPreDeparture = new DefaultCodes("PD");
            JobSetInProgress = new DefaultCodes("IP");
            JobSetInProgressDone = new DefaultCodes("IPD");
            JobSetReturnToBase = new DefaultCodes("RB");
            JobSetComplete = new DefaultCodes("CP");
            JobSetCancelled = new DefaultCodes("CN");
            JobSetPart = new DefaultCodes("PT");
        }

        /// <summary>
        /// Has no body. Calling it triggers the static constructor, so all fifteen properties are
        /// assigned before first use elsewhere.
        /// </summary>
        public static void Initialise() {}

        public static DefaultCodes Done { get; private set; }
        public static DefaultCodes Pend { get; private set; }
        public static DefaultCodes Fail { get; private set; }
        public static DefaultCodes Part { get; private set; }
        public static DefaultCodes Paused { get; private set; }
        public static DefaultCodes Accept { get; private set; }
        public static DefaultCodes Reject { get; private set; }
        public static DefaultCodes NA { get; private set; }

        public static DefaultCodes JobSetPreDeparture { get; private set; }
        public static DefaultCodes JobSetInProgress { get; private set; }
        public static DefaultCodes JobSetInProgressDone { get; private set; }
        public static DefaultCodes JobSetReturnToBase { get; private set; }
        public static DefaultCodes JobSetComplete { get; private set; }
        public static DefaultCodes JobSetCancelled { get; private set; }
        public static DefaultCodes JobSetPart { get; private set; }
    }
}
