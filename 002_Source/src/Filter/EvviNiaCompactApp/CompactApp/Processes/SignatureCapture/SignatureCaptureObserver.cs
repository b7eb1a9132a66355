/*
 * Declares the signature capture observer contract. It merges the general process observer with
 * the form setup, form results, name entry and summary data contracts. It adds settable job, task,
 * site and status context.
 */
using System;

using Evvinia.CEApp;
using Evvinia.CEApp.Forms;
using Evvinia.CEApp.Processes;
using Evvinia.CEApp.Processes.Events;
using Evvinia.CEApp.ProcessControl;

using IM2.EPOD.Resources;

namespace Evvinia.EPOD.Processes.SignatureCapture
{
    public interface ISignatureCaptureProcessObserver
        : IProcessObserverX
        , ISignatureCaptureFormSetup
        , ISignatureCaptureFormResults
        , INameEntryForm
        , ISignatureCaptureSummaryData
    {
        ApplicableFunctionsBase ApplicableStatusFunction { get; set; }
        string ApplicableJobType { get; set; }
        string ApplicableTaskType { get; set; }
        string SiteID { get; set; }
        Status DisputedStatus { get; set; }
        string TaskStatus { get; set; }

        /// <summary>
        /// Both image group IDs are nullable, so either one may be absent.
        /// </summary>
        Guid? PhotoImageGroupID { get; set; }
        Guid? SignatureImageGroupID { get; set; }
        string ResultSummary { get; set; }
    }
}
