/*
 * Runs the signature capture for an item scanning process. The flow starts with setup, then the
 * signature form. The IH_AllSignatureDataCollected step then returns to signature or name entry,
 * or goes on to one of two commit steps. Both commit steps lead to ProcessDoneProcess. Settings
 * and results travel as observer properties, and signee data is delegated to the item scanning
 * observer.
 */
using System;
using System.Collections.Generic;

using Evvinia;
using Evvinia.CEApp;
using Evvinia.CEApp.Forms;
using Evvinia.CEApp.Forms.ImageCapture;
using Evvinia.CEApp.Forms.SignatureCapture;
using Evvinia.CEApp.Process;
using Evvinia.CEApp.ProcessControl;
using Evvinia.EPOD.Processes.SignatureCapture;
using Evvinia.CEApp.Processes.ItemIdentification;

using BraneRio;

namespace Evvinia.CEApp.Processes.SignatureCapture
{
	public class ItemScanningSignatureProcess : StandardProcessControllerBaseX, IItemScanningSignatureProcessObserver
	{
		#region IItemScanningSignatureProcessObserver Members

		/// <summary>
		/// Plain stored values with no logic of their own; this class itself only assigns
		/// EndCapture.
		/// </summary>
		public ApplicableFunctionsBase ApplicableStatusFunction { get; set; }
		public string ApplicableJobType { get; set; }
		public string ApplicableTaskType { get; set; }
		public string SignatureScreenTitle { get; set; }
		public string NameScreenTitle { get; set; }
		public IEnumerable<string> ActivitySummary { get; set; }
		public string SignatureInstruction { get; set; }
		public string PostSignatureInstruction { get; set; }
		public bool MandatorySignature { get; set; }
		public string MandatorySignatureError { get; set; }
		public SigNameEntry MandatoryName { get; set; }
		public IDictionary<string, IDictionary<string, int>> DetailedSummary { get; set; }
		public bool DetailedView { get; set; }
		public string MandatoryNameError { get; set; }
		public string SiteID { get; set; }
		public string AllowUserSign { get; set; }
		public string AllowDispute { get; set; }
		public string DisputeInstruction { get; set; }
		public bool EndCapture { get; set; }
		public bool SignatureSkipped { get; set; }
		public CapturedImage SignatureImage { get; set; }
		public string EnteredName { get; set; }
		public bool NameEntrySkipped { get; set; }
		public bool Disputed { get; set; }
		public Status DisputedStatus { get; set; }
		public string TaskStatus { get; set; }
		public Guid? PhotoImageGroupID { get; set; }
		public Guid? SignatureImageGroupID { get; set; }
		public string ResultSummary { get; set; }

		public ISigneeData SigneeData
		{
			// Delegates on every read, so a null observer throws here rather than in the
			// constructor.
			get { return ItemScanningProcessObserver.SigneeData; }
		}

		public IItemScanningProcessObserver ItemScanningProcessObserver { get; private set; }

		#endregion

		public ItemScanningSignatureProcess(IItemScanningProcessObserver itemScanningProcessObserver, bool endCapture)
		{
			ItemScanningProcessObserver = itemScanningProcessObserver;
			EndCapture = endCapture;
			// The inherited flowControl is built last, after the observer and EndCapture are
			// assigned.
			flowControl = BuildFlowControl();
		}

		private WorkBranches BuildFlowControl()
		{
			// Each branch is keyed by a step type; Next gives a fixed successor, and When(n).Go
			// routes by the step's numeric outcome.
			var flowControl = new WorkBranches();

			flowControl.Add(
				WorkBranch
					.Inst<IH_SetupSignatureCapture>()
					.Next<SignatureCaptureForm>());

			// Hub step: 0 back to signature, 1 to name entry, 2 normal commit, 3 end-capture
			// commit.
			flowControl.Add(
				WorkBranch
					.Inst<IH_AllSignatureDataCollected>()
					.When(0).Go<SignatureCaptureForm>()
					.When(1).Go<NameEntryForm>()
					.When(2).Go<IH_CommitSignatureCapture>()
					.When(3).Go<IH_CommitEndSignatureCapture>());

			// Signature form outcome 1 rechecks the collected data, while 2 goes straight to name
			// entry.
			flowControl.Add(
				WorkBranch
					.Inst<SignatureCaptureForm>()
					.When(1).Go<IH_AllSignatureDataCollected>()
					.When(2).Go<NameEntryForm>());
			// Name entry has a single exit, back to the hub for rechecking.
			flowControl.Add(
				WorkBranch
					.Inst<NameEntryForm>()
					.When(1).Go<IH_AllSignatureDataCollected>());
			// Either commit finishes through ProcessDoneProcess.
			flowControl.Add(
				WorkBranch
					.Inst<IH_CommitSignatureCapture>()
					.Next<ProcessDoneProcess>());

			flowControl.Add(
				WorkBranch
					.Inst<IH_CommitEndSignatureCapture>()
					.Next<ProcessDoneProcess>());

			// Terminal branch with no successors.
			flowControl.Add(WorkBranch.Inst<ProcessDoneProcess>());

			return flowControl;
		}

		/// <summary>
		/// Update and Loading are intentionally empty for this controller.
		/// </summary>
		public override void Update(IProcessControlUI f)
		{
		}

		public override void Loading(IProcessControlUI f)
		{
		}

		public override Menu.MenuItem PreferredMenuItem()
		{
			// No preferred menu item is offered.
			return null;
		}
	}
}
