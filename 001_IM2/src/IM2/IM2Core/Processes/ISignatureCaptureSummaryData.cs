using System.Collections.Generic;

namespace Evvinia.CEApp.Processes
{
    /// <summary>
    /// Basic view of how a capture summary looks.
    /// </summary>
    public interface ISignatureCaptureSummaryData {
        IEnumerable<string> ActivitySummary { get; set;}
        IDictionary<string,IDictionary<string,int>> DetailedSummary { get; set;}

        /// <summary>
        /// indicates the subviewer should show detail
        /// </summary>
        bool DetailedView { get; set;}
    }
}
