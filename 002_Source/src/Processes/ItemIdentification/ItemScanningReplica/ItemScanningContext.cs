/*
 * Holds the working state of a scanning pass as an IStateContext keyed by ItemStateId. That state
 * covers the item entry as typed and as processed, how it was entered and matched, the matched
 * item record with a backup copy, and the entered quantity. It also covers list positions, the
 * comment and photos, mandatory flags, a deferred state machine result code and the status code
 * being applied. ResetData is its one method.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Evvinia.Controls;
using Evvinia.Resources;
using Evvinia.Utils;
using BraneRio;
using Evvinia.CEApp.Forms.ImageCapture;
using Evvinia.CEApp.Forms.Questionnaire;

namespace Evvinia.CEApp.Processes.ItemIdentification {
	public interface IItemScanningContext : Evvinia.CEApp.StateControl.IStateContext<ItemStateId> {
		string DisplayedItemID { get; set; }
		string ItemEnteredOriginal { get; set; }
		EntryMethod MethodOfEntry { get; set; }
		bool AutoSecondStatus { get; set; }
		string ProcessedItemEntered { get; set; }
		MatchMode ItemMatchMode { get; set; }
		IdentifiableItem ItemRecord { get; set; }
		IdentifiableItem ItemRecordBackup { get; set; }
		double QtyEntered { get; set; }
		int ListSelectedIdx { get; set; }
		Comment EnteredComment { get; set; }
		List<CapturedImage> EnteredPhotos { get; set; }
		bool PhotoMandatory { get; set; }
		bool StatusCommentMandatory { get; set; }
		bool QuestionnaireMandatory { get; set; }
		int DefferedSMResultCode { get; set; }
		bool ExcessQtyEntered { get; set; }
		int StashedListIndex { get; set; }
		string ItemTypeEntered { get; set; }
		int UpdateLineIdx { get; set; }
		bool DefaultItemStatusSetup { get; set; }
		bool SignatureMandatory { get; set; }
		SigNameEntry SignatureNameEntry { get; set; }
		Code CodeBeingApplied { get; set; }

		void ResetData();
	}


	/// <summary>
	/// The values stored in MethodOfEntry to record how an item entry reached the process.
	/// </summary>
	public enum EntryMethod {
		Keyed,
		Scanned,
		Defaulted,
		Unknown,
		SelectedFromList,
		Imported
	}
}
