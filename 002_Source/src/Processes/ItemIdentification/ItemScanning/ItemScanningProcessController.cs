/*
 * Defines the two observer contracts of the item-scanning process. IItemScanningProcessObserver
 * carries a scanning task's configuration: titles, help texts, applicable job, task and item
 * types, status defaults, and the end-of-process photo, comment, questionnaire and signature
 * capture lists. It also carries the bound item list, the image, signature and questionnaire
 * tables keyed by Guid, the ItemStateMachine with calls to drive it, and the persister.
 * IItemScanningSignatureProcessObserver merges the signature capture contracts, links back to the
 * scanning observer and adds an EndCapture flag.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Evvinia.CEApp.Forms;
using Evvinia.CEApp.Forms.ImageCapture;
using Evvinia.CEApp.ProcessControl;
using Evvinia.Controls;
using Evvinia.Resources;
using Evvinia.Utils;
using Evvinia.EPOD.Processes.SignatureCapture;
using Evvinia.CEApp.Forms.Questionnaire;

namespace Evvinia.CEApp.Processes.ItemIdentification {
	/// <summary>
	/// Contract used between the process controller and its abstract view (interface needed due to
	/// ItemScanningStateBase class referencing
	/// </summary>
	public interface IItemScanningProcessObserver : IProcessObserver {
		Context ItemScanningContext { get; set; }
		string TaskClassName { get; set; }
		string ScreenTitle { get; set; }
		ApplicableFunctions ApplicableStatusFunction { get; set; }
		string CategoryTitle { get; set; }
		string StatusTitle { get; set; }
		string CategoryHelpText { get; set; }
		string StatusHelpText { get; set; }
		bool AutoPromptForSecondStatus { get; set; }
		bool DisableEnterAsScan { get; set; }
		DateTime ProcessStart { get; set; }
		List<EndPhotoDataCapture> EndPhotoList { get; set; }
		List<EndCommentDataCapture> EndCommentList { get; set; }
		List<EndQuestionnaireDataCapture> EndQuestionnaireList { get; set; }
		List<EndSignatureDataCapture> EndSignatureList { get; set; }
		bool ItemsSaved { get; set; }
		AdditionalItemOptions AdditionalItems { get; set; }
		SetStatusForAllItemsOptions SetStatusForAllItemsOptions { get; set; }
		string ApplicableJobType { get; set; }
		string ApplicableTaskType { get; set; }
		string ApplicableItemType { get; set; }
		string TaskGroup { get; set; }
		string TaskSize { get; set; }
		IEnumerable<string> IdentifierTypes { get; set; }
		/// <summary>
		/// Four separate status codes are kept: the pending default, the default currently in
		/// force, the status just selected and the second status last auto-prompted.
		/// </summary>
		Code DefaultPendingStatus { get; set; }
		Code CurrentDefaultStatus { get; set; }
		Code NewlySelectedStatus { get; set; }
		Code LatestAutoPrompted2ndStatus { get; set; }
		IdentifiableItemBoundList DataCollection { get; set; }
		Dictionary<Guid, List<CapturedImage>> ImageTable {get;set;}
		Dictionary<Guid, CapturedSignatureImage> SignatureImageTable {get;set;}
		Dictionary<Guid, CapturedQuestionnaire> QuestionnaireTable { get; set; }
		ItemStateMachine StateMachine { get; }
		string TaskDirection { get; set; }
		StatusMode StatusMode { get; }

		bool IsItemDueForHandlingElsewhere(string itemId);
		bool AdditionalItemSignatureRequired(string itemTypeName);
		ISigneeData SigneeData {get;}
		string GetItemTypeDescription(string itemType);
		/// <summary>
		/// StateMachineNext names the ItemStateId to move the machine to, while StateMachineResume
		/// takes no target state.
		/// </summary>
		void StateMachineResume();
		void StateMachineNext(ItemStateId nextState);
		IItemScanningPersister Persister { get; set; }
	}

	public interface IItemScanningSignatureProcessObserver : ISignatureCaptureProcessObserver, IProcessObserverX, IProcessObserver, ISignatureCaptureFormSetup, ISignatureCaptureFormResults, INameEntryForm, ISignatureCaptureSummaryData {
		/// <summary>
		/// Gives a signature step access to the scanning observer's data and state machine.
		/// </summary>
		IItemScanningProcessObserver ItemScanningProcessObserver { get; }
		bool EndCapture { get; set; }
	}
}
