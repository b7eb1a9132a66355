/*
 * Runs the item identification screen as a table-driven state machine. Each state pairs an
 * ItemStateId with a handler that reads and writes one shared IItemScanningContext. The handler
 * returns a number that picks the next state from that state's list of successors. Scans, keyed
 * IDs, list picks, quantity entry, status changes and the done button all enter as states. A chain
 * of match-mode lookups finds the list line, and per-group states (S, N, M, LST_ND, B, AUTO) then
 * check type, prior entry and quantity limits, loop through IsAdditDataReq to collect photos,
 * comments, questionnaires and signatures, and either commit or restore from a backup. End-of-task
 * data queued on the observer during entry is collected after the done button through the ST_END_*
 * loop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evvinia.CEApp;

using Evvinia.CEApp.Forms.ImageCapture;
using Evvinia.CEApp.Forms.Questionnaire;
using Evvinia.CEApp.ProcessControl;
using Evvinia.CEApp.StateControl;
using Evvinia.Controls;
using Evvinia.EPOD.Processes;
using Evvinia.CEApp.Processes.SignatureCapture;

using BraneRio;

using MachineState = Evvinia.CEApp.StateControl.StateBase<Evvinia.CEApp.Processes.ItemIdentification.ItemStateId, Evvinia.CEApp.Processes.ItemIdentification.IItemScanningContext>;
using MessageBoxIcon = System.Windows.Forms.MessageBoxIcon;


namespace Evvinia.CEApp.Processes.ItemIdentification
{
	/// <summary>
	/// Only one context object is ever created, in the constructor, and it is reused for each item.
	/// Handlers clear it with ResetData rather than replacing it. Data that must outlast a single
	/// item (the list, the end-data lists and the capture tables) lives on the observer instead.
	/// </summary>
	public class ItemStateMachine : StateControl.StateMachineBase<ItemStateId,IItemScanningContext>
	{
	#pragma warning disable 1591	// supress missing xml comments

		/// <summary>
		/// StContinue and StAbort are the two-way results returned by popups and checks, so they
		/// double as successor indexes 0 and 1. The remaining values are passed to Next, which
		/// forwards them to Form.WorkFlowNext to tell the form which screen to open.
		/// NewItemCommentRC (2) is also returned directly by ListSelected as a plain branch index.
		/// </summary>
		public const int
			StContinue = 0,
			StAbort = 1,

			SetStatusRC = 0,
			QtyLimitCommentRC = 1,
			NewItemCommentRC = 2,
			Auto2ndStatusRC = 3,
			AdditionalItemTypeRC = 4,
			PhotoRequiredRC = 5,
			StatusCodeCommentRC = 6,
			DoneButtonRC = 7,
			RestartRC = 8,
			EndPhotoRequired = 10,
			EndCommentRequired = 11,
			QuestionnaireCapture = 13,
			EndQuestionnaireRequired = 14;

#pragma warning restore

		/// <summary>
		/// ItemScanned is the only handler that checks for a null Form. Every other handler that
		/// touches the screen uses Form directly, so it has to be assigned before any event is fed
		/// into the machine.
		/// </summary>
		internal IItemScanningForm Form
		{
			get{ return form; }
			set{ form = value; }
		}
		
		/// <summary>
		/// Holds the shared data and settings: the item list (DataCollection), the current and
		/// newly selected statuses, the additional-item rules, the end-of-task capture lists, and
		/// the image, signature and questionnaire tables. Handlers write to these so the results
		/// survive after the context is reset for the next item.
		/// </summary>
		private readonly IItemScanningProcessObserver observer;

		/// <summary>
		/// User-Friendly indication of currently selected status.
		/// </summary>
		private Code CurrentCode
		{	get{ return observer.NewlySelectedStatus ?? observer.CurrentDefaultStatus; }
		}

		private IItemScanningForm form;

		/// <summary>
		/// Fetched once when the machine is built. IsAdditDataReq indexes it by the item's type to
		/// read that type's questionnaire attributes.
		/// </summary>
		private readonly IEntityCache<SItemType> itemTypeCache = Program.EntityCacheManager.GetCache<SItemType>();

		/// <summary>
		/// The context starts at ST_START_INITIAL_STATE. The constructor then builds a lookup array
		/// indexed by the numeric value of each ItemStateId, so a state can be found without
		/// searching.
		/// </summary>
		public ItemStateMachine( IItemScanningProcessObserver observer )
			: base( new ItemScanningContext{ CurrentStateID = ItemStateId.ST_START_INITIAL_STATE } )
		{	this.observer = observer;

			var allStates = CreateStateMachineStates();
			// The largest id present in the table sets the array size. Ids that have no entry in
			// the table leave null slots in the array.
			var maxStateIndex = allStates.Max( s => s.StateID );

			// The size is the maximum plus one so that the highest id is itself a valid index. For
			// example, a highest id value of 150 gives 151 slots, numbered 0 to 150.
			States = new MachineState[ (int)maxStateIndex + 1 ];
			// Each state is stored at the slot equal to its own id. If two table entries shared an
			// id, the later one would overwrite the earlier one.
			foreach( var state in CreateStateMachineStates() )
				States[ (int)state.StateID ] = state;
		}

        /// <summary>
        /// This is a direct array lookup by enum value. An id greater than the largest id in the
        /// table throws IndexOutOfRangeException, and an id with no table entry returns null.
        /// </summary>
        protected override MachineState GetState( ItemStateId stateId )
		{	return States[ (int)stateId ];
		}

		/// <summary>
		/// Each State gives its id, its kind (Decision, Sub or Deferred), its handler, and then its
		/// successors. The handler's result is taken as a position in that successor list, so the
		/// order of the trailing ids is part of each handler's contract. For example,
		/// IsItemMatchMode_N returns 0, 1 or 2 to choose ST_N_TYPE_APPLICABLE,
		/// ST_IS_ITEM_MATCH_MODE_D or ST_IS_ITEM_MATCH_MODE_M. Sub states list no successors; they
		/// hand control to the form or simply stop.
		/// </summary>
		private State[] CreateStateMachineStates()
		{
			// The table is grouped in this order: entry and match-mode routing; the S, N, M,
			// LST_ND, B and AUTO groups; then the done-button and ST_END_* states. Some entries
			// repeat a target on purpose. In the N and M quantity checks, results 2 and 3 both
			// lead to the add-quantity question. In ST_AUTO_ADD_DATA_REQUIRED, results 0 and 1
			// both lead to commit. Shared handlers such as IsEnteredBefore, IsAdditDataReq and
			// Finish depend on context fields set earlier on the path, not on which group called
			// them.
			State[] states =
				{
				new State( ItemStateId.ST_START,
							StateTypeEnum.Decision,
							InitialState,
							ItemStateId.ST_START_CLEAR_FIELD,
							ItemStateId.ST_IS_ITEM_MATCH_MODE_S
							),

				new State( ItemStateId.ST_START_CLEAR_FIELD,
							StateTypeEnum.Sub,
							ClearEntryField
							),

				new State( ItemStateId.ST_RESTART_SCANNING_WARN,
							StateTypeEnum.Decision,
							RestartScanningWarningPopup,
							ItemStateId.ST_RESTART_SCANNING,
							ItemStateId.ST_NO_OP
							),

				new State( ItemStateId.ST_RESTART_SCANNING,
							StateTypeEnum.Sub,
							RestartScanning
							),

				new State( ItemStateId.ST_BACK_PRESSED,
							StateTypeEnum.Decision,
							BackPressed,
							ItemStateId.ST_ABORT_WARN,
							ItemStateId.ST_ABORT
							),

				new State( ItemStateId.ST_ABORT_WARN,
							StateTypeEnum.Decision,
							AbortWarningPopup,
							ItemStateId.ST_ABORT,
							ItemStateId.ST_NO_OP
							),

				new State( ItemStateId.ST_ABORT,
							StateTypeEnum.Sub,
							AbortItemScanning
							),

				new State( ItemStateId.ST_ITEM_KEYED,
							StateTypeEnum.Decision,
							ItemKeyed,
							ItemStateId.ST_IS_ITEM_VALID
							),

				new State( ItemStateId.ST_ITEM_SCANNED,
							StateTypeEnum.Decision,
							ItemScanned,
							ItemStateId.ST_IS_ITEM_VALID,
							ItemStateId.ST_NO_OP
							),

				new State( ItemStateId.ST_LIST_SELECTED,
							StateTypeEnum.Decision,
							ListSelected,
							ItemStateId.ST_NO_OP,
							ItemStateId.ST_MARK_ITEM_QUES,
							ItemStateId.ST_LST_ND_TYPE_APPLICABLE,
							ItemStateId.ST_B_TYPE_APPLICABLE
							),

				new State( ItemStateId.ST_NUMBER_ENTERED,
							StateTypeEnum.Decision,
							NumberEntered,
							ItemStateId.ST_NO_OP,
							ItemStateId.ST_LST_ND_TYPE_APPLICABLE
							),

				new State( ItemStateId.ST_BAD_ITEM_ENTERED,
							StateTypeEnum.Decision,
							BadItemEntered,
							ItemStateId.ST_START_CLEAR_FIELD
							),

				new State( ItemStateId.ST_IS_ITEM_VALID,
							StateTypeEnum.Decision,
							IsItemValid,
							ItemStateId.ST_IS_ITEM_MATCH_MODE_S
							),

				new State( ItemStateId.ST_MARK_ITEM_QUES,
							StateTypeEnum.Decision,
							MarkItemWarningPopup,
							ItemStateId.ST_S_TYPE_APPLICABLE,
							ItemStateId.ST_NO_OP
							),

				new State( ItemStateId.ST_IS_ITEM_MATCH_MODE_S,
							StateTypeEnum.Decision,
							IsItemMatchMode_S,
							ItemStateId.ST_S_TYPE_APPLICABLE,
							ItemStateId.ST_IS_ITEM_MATCH_MODE_N
							),

				new State( ItemStateId.ST_IS_ITEM_MATCH_MODE_N,
							StateTypeEnum.Decision,
							IsItemMatchMode_N,
							ItemStateId.ST_N_TYPE_APPLICABLE,
							ItemStateId.ST_IS_ITEM_MATCH_MODE_D,
							ItemStateId.ST_IS_ITEM_MATCH_MODE_M
							),

				new State( ItemStateId.ST_IS_ITEM_MATCH_MODE_D,
							StateTypeEnum.Decision,
							IsItemMatchMode_D,
							ItemStateId.ST_D_TYPE_APPLICABLE,
							ItemStateId.ST_IS_ITEM_MATCH_MODE_M
							),

				new State( ItemStateId.ST_IS_ITEM_MATCH_MODE_M,
							StateTypeEnum.Decision,
							IsItemMatchMode_M,
							ItemStateId.ST_M_TYPE_APPLICABLE,
							ItemStateId.ST_IS_ITEM_MATCH_MODE_F
							),

				new State( ItemStateId.ST_IS_ITEM_MATCH_MODE_F,
							StateTypeEnum.Decision,
							IsItemMatchMode_F,
							ItemStateId.ST_M_TYPE_APPLICABLE,
							ItemStateId.ST_IS_FOR_OTHER_TASK
							),

				new State( ItemStateId.ST_IS_FOR_OTHER_TASK,
							StateTypeEnum.Decision,
							IsItemForOtherTask,
							ItemStateId.ST_ADDIT_ITEMS_ALLOWED,
							ItemStateId.ST_OTHER_TASK_WARN,
							ItemStateId.ST_OTHER_TASK_QUESTION
							),

				new State( ItemStateId.ST_ADDIT_ITEMS_ALLOWED,
							StateTypeEnum.Decision,
							AreAdditItemsAllowed,
							ItemStateId.ST_ADD_TYPE_SET,
							ItemStateId.ST_NO_ADDIT_ITEMS_WARN,
							ItemStateId.ST_ADD_ITEM_QUES
							),

				new State( ItemStateId.ST_ADD_TYPE_SET,
							StateTypeEnum.Decision,
							IsAdditItemTypeSet,
							ItemStateId.ST_S_TYPE_APPLICABLE,
							ItemStateId.ST_GET_ITEM_TYPE
							),

				new State( ItemStateId.ST_GET_ITEM_TYPE,
							StateTypeEnum.Deferred,
							GetAdditionalItemType,
							ItemStateId.ST_ADD_ITEM_TYPE_ENTERED,
							ItemStateId.ST_S_ABORT_ENTRY
							),

				new State( ItemStateId.ST_ADD_ITEM_TYPE_ENTERED,
							StateTypeEnum.Decision,
							AddItemTypeEntered,
							ItemStateId.ST_ADD_TYPE_SET
							),

				new State( ItemStateId.ST_OTHER_TASK_WARN,
							StateTypeEnum.Decision,
							OtherTaskWarningPopup,
							ItemStateId.ST_NO_OP
							),

				new State( ItemStateId.ST_OTHER_TASK_QUESTION,
							StateTypeEnum.Decision,
							OtherTaskWarningQuestionPopup,
							ItemStateId.ST_ADDIT_ITEMS_ALLOWED,
							ItemStateId.ST_NO_OP
							),

				new State( ItemStateId.ST_NO_ADDIT_ITEMS_WARN,
							StateTypeEnum.Decision,
							NoAdditionalItemsWarningPopup,
							ItemStateId.ST_NO_OP
							),

				new State( ItemStateId.ST_ADD_ITEM_QUES,
							StateTypeEnum.Decision,
							AdditionalItemQuestionPopup,
							ItemStateId.ST_ADD_TYPE_SET,
							ItemStateId.ST_NO_OP
							),

				new State( ItemStateId.ST_NO_OP,
							StateTypeEnum.Sub,
							NoOp
							),

				new State( ItemStateId.ST_SET_STATUS_FORM,
							StateTypeEnum.Deferred,
							SetStatusSelected,
							ItemStateId.ST_USE_NEW_STATUS,
							ItemStateId.ST_ABORT_SET_STATUS
							),

				new State( ItemStateId.ST_USE_NEW_STATUS,
							StateTypeEnum.Decision,
							UseNewStatus,
							ItemStateId.ST_START,
							ItemStateId.ST_S_TYPE_APPLICABLE,
							ItemStateId.ST_LST_ND_TYPE_APPLICABLE,
							ItemStateId.ST_NO_OP
							),

				new State( ItemStateId.ST_ABORT_SET_STATUS,
							StateTypeEnum.Decision,
							Abort_Auto,
							ItemStateId.ST_NO_OP
							),

				new State( ItemStateId.ST_SET_STATUS_ALL,
							StateTypeEnum.Sub,
							SetStatusForAllItems
							),

				new State( ItemStateId.ST_S_TYPE_APPLICABLE,
							StateTypeEnum.Decision,
							IsItemTypeApplicable,
							ItemStateId.ST_S_ENTERED_BEFORE,
							ItemStateId.ST_S_TYPE_WARNING
							),

				new State( ItemStateId.ST_S_ENTERED_BEFORE,
							StateTypeEnum.Decision,
							IsEnteredBefore,
							ItemStateId.ST_S_ADD_DATA_REQUIRED,
							ItemStateId.ST_S_CHANGE_STATUS_QUES,
							ItemStateId.ST_S_CLEAR_STATUS_QUES
							),

				new State( ItemStateId.ST_S_CLEAR_STATUS,
							StateTypeEnum.Decision,
							ClearItemStatus,
							ItemStateId.ST_S_FINISH
							),

				new State( ItemStateId.ST_S_TYPE_WARNING,
							StateTypeEnum.Decision,
							InvalidStatusWarningPopup,
							ItemStateId.ST_S_FINISH
							),

				new State( ItemStateId.ST_S_CHANGE_STATUS_QUES,
							StateTypeEnum.Decision,
							ChangeStatusWarningPopup,
							ItemStateId.ST_S_ADD_DATA_REQUIRED,
							ItemStateId.ST_ABORT_SET_STATUS
							),

				new State( ItemStateId.ST_S_CLEAR_STATUS_QUES,
							StateTypeEnum.Decision,
							ClearStatusWarningPopup,
							ItemStateId.ST_S_CLEAR_STATUS,
							ItemStateId.ST_ABORT_SET_STATUS
							),

				new State( ItemStateId.ST_S_ADD_DATA_REQUIRED,
							StateTypeEnum.Decision,
							IsAdditDataReq,
							ItemStateId.ST_S_COMMIT_DATA,
							ItemStateId.ST_S_ADD_ITM_GET_CMT,
							ItemStateId.ST_S_GET_PHOTO,
							ItemStateId.ST_S_STATUS_COMMENT,
							ItemStateId.ST_S_GET_QUESTION,
							ItemStateId.ST_S_GET_SIG
							),

				new State( ItemStateId.ST_S_ADD_ITM_GET_CMT,
							StateTypeEnum.Deferred,
							AddItemGetComment,
							ItemStateId.ST_S_ADD_ITM_CMT_ENTERED,
							ItemStateId.ST_S_ADD_DATA_BACK
							),

				new State( ItemStateId.ST_S_ADD_ITM_CMT_ENTERED,
							StateTypeEnum.Decision,
							AddItemCmdEntered,
							ItemStateId.ST_S_ADD_DATA_REQUIRED
							),

				new State( ItemStateId.ST_S_GET_PHOTO,
							StateTypeEnum.Deferred,
							GetPhoto,
							ItemStateId.ST_S_PHOTO_ENTERED,
							ItemStateId.ST_S_ADD_DATA_BACK
							),

				new State( ItemStateId.ST_S_PHOTO_ENTERED,
							StateTypeEnum.Decision,
							PhotoEntered,
							ItemStateId.ST_S_ADD_DATA_REQUIRED
							),

				new State( ItemStateId.ST_S_STATUS_COMMENT,
							StateTypeEnum.Deferred,
							StatusCmtRequired ,
							ItemStateId.ST_S_STATUS_CMT_ENTRD,
							ItemStateId.ST_S_ADD_DATA_BACK
							),

				new State( ItemStateId.ST_S_STATUS_CMT_ENTRD ,
							StateTypeEnum.Decision,
							StatusCmtEntered ,
							ItemStateId.ST_S_ADD_DATA_REQUIRED
							),

				new State( ItemStateId.ST_S_GET_QUESTION,
							StateTypeEnum.Deferred,
							GetQuestion ,
							ItemStateId.ST_S_QUESTION_ENTERED,
							ItemStateId.ST_S_ADD_DATA_BACK
							),

				new State( ItemStateId.ST_S_QUESTION_ENTERED,
							StateTypeEnum.Decision,
							QuestionEntered ,
							ItemStateId.ST_S_ADD_DATA_REQUIRED
							),

				new State( ItemStateId.ST_S_GET_SIG,
							StateTypeEnum.Decision,
							GetSig,
							ItemStateId.ST_S_SIG_ENTERED,
							ItemStateId.ST_S_ADD_DATA_BACK
							),

				new State( ItemStateId.ST_S_SIG_ENTERED,
							StateTypeEnum.Decision,
							SigEntered ,
							ItemStateId.ST_S_ADD_DATA_REQUIRED
							),

				new State( ItemStateId.ST_S_ADD_DATA_BACK,
							StateTypeEnum.Decision,
							AdditionalDataBackPressed,
							ItemStateId.ST_S_ADD_DATA_REQUIRED,
							ItemStateId.ST_S_ABORT_ENTRY
							),

				new State( ItemStateId.ST_S_ABORT_ENTRY,
							StateTypeEnum.Decision,
							Abort_Entry,
							ItemStateId.ST_S_FINISH
							),

				new State( ItemStateId.ST_S_COMMIT_DATA,
							StateTypeEnum.Decision,
							CommitItemData,
							ItemStateId.ST_S_FINISH
							),

				new State( ItemStateId.ST_S_FINISH,
							StateTypeEnum.Decision,
							Finish,
							ItemStateId.ST_NO_OP,
							ItemStateId.ST_START
							),

// --------------------------

				new State( ItemStateId.ST_N_TYPE_APPLICABLE,
							StateTypeEnum.Decision,
							IsItemTypeApplicable,
							ItemStateId.ST_N_ENTERED_BEFORE,
							ItemStateId.ST_N_TYPE_WARNING
							),

				new State( ItemStateId.ST_N_ENTERED_BEFORE,
							StateTypeEnum.Decision,
							IsEnteredBefore,
							ItemStateId.ST_N_QTY_CHECK,
							ItemStateId.ST_N_STATUS_LIMIT_WARN,
							ItemStateId.ST_ND_DEFAULT_QTY_ENTRY
							),

				new State( ItemStateId.ST_N_QTY_CHECK,
							StateTypeEnum.Decision,
							IsQtyLimitExceeded,
							ItemStateId.ST_N_ADD_DATA_REQUIRED,
							ItemStateId.ST_N_SCANNED_QTY_LIMIT_WARN,
							ItemStateId.ST_N_ADD_QTY_QUES,
							ItemStateId.ST_N_ADD_QTY_QUES
							),
							
				new State( ItemStateId.ST_N_TYPE_WARNING,
							StateTypeEnum.Decision,
							InvalidStatusWarningPopup,
							ItemStateId.ST_N_ABORT_ENTRY
							),
							
				new State( ItemStateId.ST_N_STATUS_LIMIT_WARN,
							StateTypeEnum.Decision,
							StatusLimitWarningPopup,
							ItemStateId.ST_N_ABORT_ENTRY
							),
							
				new State( ItemStateId.ST_N_SCANNED_QTY_LIMIT_WARN,
							StateTypeEnum.Decision,
							ScannedQuantityLimitWarningPopup,
							ItemStateId.ST_N_ABORT_ENTRY
							),
							
				new State( ItemStateId.ST_N_ADD_QTY_QUES,
							StateTypeEnum.Decision,
							AddQuantityWarningPopup,
							ItemStateId.ST_N_ADD_DATA_REQUIRED,
							ItemStateId.ST_N_ABORT_ENTRY
							),

				new State( ItemStateId.ST_N_QTY_LIMIT_COMMENT,
							StateTypeEnum.Deferred,
							QtyLimitCmtRequired,
							ItemStateId.ST_N_QTY_LIMIT_CMT_ENTRD,
							ItemStateId.ST_N_ADD_DATA_BACK
							),

				new State( ItemStateId.ST_N_QTY_LIMIT_CMT_ENTRD,
							StateTypeEnum.Decision,
							QtyLimitCmtEntered,
							ItemStateId.ST_N_ADD_DATA_REQUIRED
							),

				new State( ItemStateId.ST_N_GET_PHOTO,
							StateTypeEnum.Deferred,
							GetPhoto,
							ItemStateId.ST_N_PHOTO_ENTERED,
							ItemStateId.ST_N_ADD_DATA_BACK
							),

				new State( ItemStateId.ST_N_PHOTO_ENTERED,
							StateTypeEnum.Decision,
							PhotoEntered,
							ItemStateId.ST_N_ADD_DATA_REQUIRED
							),

				new State( ItemStateId.ST_N_STATUS_COMMENT,
							StateTypeEnum.Deferred,
							StatusCmtRequired ,
							ItemStateId.ST_N_STATUS_CMT_ENTRD,
							ItemStateId.ST_N_ADD_DATA_BACK
							),

				new State( ItemStateId.ST_N_STATUS_CMT_ENTRD ,
							StateTypeEnum.Decision,
							StatusCmtEntered ,
							ItemStateId.ST_N_ADD_DATA_REQUIRED
							),

				new State( ItemStateId.ST_N_GET_QUESTION,
							StateTypeEnum.Deferred,
							GetQuestion ,
							ItemStateId.ST_N_QUESTION_ENTERED,
							ItemStateId.ST_N_ADD_DATA_BACK
							),

				new State( ItemStateId.ST_N_QUESTION_ENTERED,
							StateTypeEnum.Decision,
							QuestionEntered ,
							ItemStateId.ST_N_ADD_DATA_REQUIRED
							),

				new State( ItemStateId.ST_N_GET_SIG,
							StateTypeEnum.Decision,
							GetSig,
							ItemStateId.ST_N_SIG_ENTERED,
							ItemStateId.ST_N_ADD_DATA_BACK
							),

				new State( ItemStateId.ST_N_SIG_ENTERED,
							StateTypeEnum.Decision,
							SigEntered ,
							ItemStateId.ST_N_ADD_DATA_REQUIRED
							),

				new State( ItemStateId.ST_N_ADD_DATA_REQUIRED,
							StateTypeEnum.Decision,
							IsAdditDataReq,
							ItemStateId.ST_N_COMMIT_DATA,
							ItemStateId.ST_N_QTY_LIMIT_COMMENT,
							ItemStateId.ST_N_GET_PHOTO,
							ItemStateId.ST_N_STATUS_COMMENT,
							ItemStateId.ST_N_GET_QUESTION,
							ItemStateId.ST_N_GET_SIG
							),

				new State( ItemStateId.ST_N_ADD_DATA_BACK,
							StateTypeEnum.Decision,
							AdditionalDataBackPressed,
							ItemStateId.ST_N_ADD_DATA_REQUIRED,
							ItemStateId.ST_N_ABORT_ENTRY
							),

				new State( ItemStateId.ST_N_ABORT_ENTRY,
							StateTypeEnum.Decision,
							Abort_Entry,
							ItemStateId.ST_N_FINISH
							),

				new State( ItemStateId.ST_N_COMMIT_DATA,
							StateTypeEnum.Decision,
							CommitItemData,
							ItemStateId.ST_N_FINISH
							),

				new State( ItemStateId.ST_N_FINISH,
							StateTypeEnum.Decision,
							Finish,
							ItemStateId.ST_NO_OP,
							ItemStateId.ST_START
							),
// -----

				new State( ItemStateId.ST_M_TYPE_APPLICABLE,
							StateTypeEnum.Decision,
							IsItemTypeApplicable,
							ItemStateId.ST_M_ENTERED_BEFORE,
							ItemStateId.ST_M_TYPE_WARNING
							),

				new State( ItemStateId.ST_M_ENTERED_BEFORE,
							StateTypeEnum.Decision,
							IsEnteredBefore,
							ItemStateId.ST_M_PREV_SCAN_CHECK,
							ItemStateId.ST_M_STATUS_LIMIT_WARN
							),

				new State( ItemStateId.ST_M_PREV_SCAN_CHECK,
							StateTypeEnum.Decision,
							PreviousScanCheck,
							ItemStateId.ST_M_QTY_CHECK,
							ItemStateId.ST_M_CLEAR_STATUS_QUES,
							ItemStateId.ST_M_CHANGE_STATUS_QUES
							),

				new State( ItemStateId.ST_M_QTY_CHECK,
							StateTypeEnum.Decision,
							IsQtyLimitExceeded,
							ItemStateId.ST_M_ADD_DATA_REQUIRED,
							ItemStateId.ST_M_SCANNED_QTY_LIMIT_WARN,
							ItemStateId.ST_M_ADD_QTY_QUES,
							ItemStateId.ST_M_ADD_QTY_QUES
							),
							
				new State( ItemStateId.ST_M_TYPE_WARNING,
							StateTypeEnum.Decision,
							InvalidStatusWarningPopup,
							ItemStateId.ST_M_ABORT_ENTRY
							),
							
				new State( ItemStateId.ST_M_STATUS_LIMIT_WARN,
							StateTypeEnum.Decision,
							StatusLimitWarningPopup,
							ItemStateId.ST_M_ABORT_ENTRY
							),
							
				new State( ItemStateId.ST_M_SCANNED_QTY_LIMIT_WARN,
							StateTypeEnum.Decision,
							ScannedQuantityLimitWarningPopup,
							ItemStateId.ST_M_ABORT_ENTRY
							),
							
				new State( ItemStateId.ST_M_ADD_QTY_QUES,
							StateTypeEnum.Decision,
							AddQuantityWarningPopup,
							ItemStateId.ST_M_ADD_DATA_REQUIRED,
							ItemStateId.ST_M_ABORT_ENTRY
							),

				new State( ItemStateId.ST_M_QTY_LIMIT_COMMENT,
							StateTypeEnum.Deferred,
							QtyLimitCmtRequired,
							ItemStateId.ST_M_QTY_LIMIT_CMT_ENTRD,
							ItemStateId.ST_M_ADD_DATA_BACK
							),

				new State( ItemStateId.ST_M_QTY_LIMIT_CMT_ENTRD,
							StateTypeEnum.Decision,
							QtyLimitCmtEntered,
							ItemStateId.ST_M_ADD_DATA_REQUIRED
							),

				new State( ItemStateId.ST_M_GET_PHOTO,
							StateTypeEnum.Deferred,
							GetPhoto,
							ItemStateId.ST_M_PHOTO_ENTERED,
							ItemStateId.ST_M_ADD_DATA_BACK
							),

				new State( ItemStateId.ST_M_PHOTO_ENTERED,
							StateTypeEnum.Decision,
							PhotoEntered,
							ItemStateId.ST_M_ADD_DATA_REQUIRED
							),

				new State( ItemStateId.ST_M_STATUS_COMMENT,
							StateTypeEnum.Deferred,
							StatusCmtRequired ,
							ItemStateId.ST_M_STATUS_CMT_ENTRD,
							ItemStateId.ST_M_ADD_DATA_BACK
							),

				new State( ItemStateId.ST_M_STATUS_CMT_ENTRD ,
							StateTypeEnum.Decision,
							StatusCmtEntered ,
							ItemStateId.ST_M_ADD_DATA_REQUIRED
							),

				new State( ItemStateId.ST_M_GET_QUESTION,
							StateTypeEnum.Deferred,
							GetQuestion ,
							ItemStateId.ST_M_QUESTION_ENTERED,
							ItemStateId.ST_M_ADD_DATA_BACK
							),

				new State( ItemStateId.ST_M_QUESTION_ENTERED,
							StateTypeEnum.Decision,
							QuestionEntered ,
							ItemStateId.ST_M_ADD_DATA_REQUIRED
							),

				new State( ItemStateId.ST_M_GET_SIG,
							StateTypeEnum.Decision,
							GetSig,
							ItemStateId.ST_M_SIG_ENTERED,
							ItemStateId.ST_M_ADD_DATA_BACK
							),

				new State( ItemStateId.ST_M_SIG_ENTERED,
							StateTypeEnum.Decision,
							SigEntered ,
							ItemStateId.ST_M_ADD_DATA_REQUIRED
							),

				new State( ItemStateId.ST_M_ADD_DATA_REQUIRED,
							StateTypeEnum.Decision,
							IsAdditDataReq,
							ItemStateId.ST_M_COMMIT_DATA,
							ItemStateId.ST_M_QTY_LIMIT_COMMENT,
							ItemStateId.ST_M_GET_PHOTO,
							ItemStateId.ST_M_STATUS_COMMENT,
							ItemStateId.ST_M_GET_QUESTION,
							ItemStateId.ST_M_GET_SIG
							),

				new State( ItemStateId.ST_M_ADD_DATA_BACK,
							StateTypeEnum.Decision,
							AdditionalDataBackPressed,
							ItemStateId.ST_M_ADD_DATA_REQUIRED,
							ItemStateId.ST_M_ABORT_ENTRY
							),

				new State( ItemStateId.ST_M_ABORT_ENTRY,
							StateTypeEnum.Decision,
							Abort_Entry,
							ItemStateId.ST_M_FINISH
							),

				new State( ItemStateId.ST_M_COMMIT_DATA,
							StateTypeEnum.Decision,
							CommitItemData,
							ItemStateId.ST_M_FINISH
							),

				new State( ItemStateId.ST_M_FINISH,
							StateTypeEnum.Decision,
							Finish,
							ItemStateId.ST_NO_OP,
							ItemStateId.ST_START
							),

				new State( ItemStateId.ST_M_CHANGE_STATUS_QUES,
							StateTypeEnum.Decision,
							ChangeStatusWarningPopup,
							ItemStateId.ST_M_CHANGE_STATUS,
							ItemStateId.ST_ABORT_SET_STATUS
							),

				new State( ItemStateId.ST_M_CLEAR_STATUS_QUES,
							StateTypeEnum.Decision,
							ClearStatusWarningPopup,
							ItemStateId.ST_M_CLEAR_STATUS,
							ItemStateId.ST_ABORT_SET_STATUS
							),

				new State( ItemStateId.ST_M_CHANGE_STATUS,
							StateTypeEnum.Decision,
							RemoveSerialisedItem,
							ItemStateId.ST_M_TYPE_APPLICABLE
							),

				new State( ItemStateId.ST_M_CLEAR_STATUS,
							StateTypeEnum.Decision,
							RemoveSerialisedItem,
							ItemStateId.ST_M_FINISH
							),

// ---------------------------

				new State( ItemStateId.ST_ND_DEFAULT_QTY_ENTRY,
							StateTypeEnum.Decision,
							IsItemTypeApplicable,
							ItemStateId.ST_LST_ND_DEFAULT_QTY_ENTRY,
							ItemStateId.ST_START
							),

				new State( ItemStateId.ST_LST_ND_DEFAULT_QTY_ENTRY,
							StateTypeEnum.Decision,
							DefaultQtyEntry,
							ItemStateId.ST_LST_ND_QTY_CHECK
							),

				new State( ItemStateId.ST_LST_ND_TYPE_APPLICABLE,
							StateTypeEnum.Decision,
							IsItemTypeApplicable,
							ItemStateId.ST_LST_ND_ENTERED_BEFORE,
							ItemStateId.ST_LST_ND_TYPE_WARNING
							),

				new State( ItemStateId.ST_LST_ND_ENTERED_BEFORE,
							StateTypeEnum.Decision,
							IsEnteredBefore,
							ItemStateId.ST_LST_ND_SHOW_QTY_BOX,
							ItemStateId.ST_LST_ND_STATUS_LIMIT_WARN
							),

				new State( ItemStateId.ST_LST_ND_SHOW_QTY_BOX,
							StateTypeEnum.Sub,
							ShowQtyBox
							),

				new State( ItemStateId.ST_LST_ND_ABORT_QTY,
							StateTypeEnum.Decision,
							AbortQtyEntry,
							ItemStateId.ST_LST_ND_FINISH
							),

				new State( ItemStateId.ST_LST_ND_QTY_ENTERED,
							StateTypeEnum.Decision,
							QtyEntered,
							ItemStateId.ST_LST_ND_QTY_CHECK,
							ItemStateId.ST_LST_ND_ABORT_ENTRY,
							ItemStateId.ST_NO_OP
							),

				new State( ItemStateId.ST_LST_ND_QTY_CHECK,
							StateTypeEnum.Decision,
							IsQtyLimitExceeded,
							ItemStateId.ST_LST_ND_ADD_DATA_REQUIRED,
							ItemStateId.ST_LST_ND_QTY_LIMIT_WARN,
							ItemStateId.ST_LST_ND_SOFT_QTY_LIMIT_WARN,
							ItemStateId.ST_LST_ND_QTY_LMT_CMT_WARN
							),

				new State( ItemStateId.ST_LST_ND_TYPE_WARNING,
							StateTypeEnum.Decision,
							InvalidStatusWarningPopup,
							ItemStateId.ST_LST_ND_ABORT_ENTRY
							),

				new State( ItemStateId.ST_LST_ND_STATUS_LIMIT_WARN,
							StateTypeEnum.Decision,
							StatusLimitWarningPopup,
							ItemStateId.ST_LST_ND_ABORT_ENTRY
							),

				new State( ItemStateId.ST_LST_ND_QTY_LIMIT_WARN,
							StateTypeEnum.Decision,
							KeyedQuantityLimitWarningPopup,
							ItemStateId.ST_LST_ND_ABORT_ENTRY
							),

				new State( ItemStateId.ST_LST_ND_SOFT_QTY_LIMIT_WARN,
							StateTypeEnum.Decision,
							SoftQuantityLimitWarningPopup,
							ItemStateId.ST_LST_ND_ADD_DATA_REQUIRED
							),

				new State( ItemStateId.ST_LST_ND_QTY_LMT_CMT_WARN,
							StateTypeEnum.Decision,
							CommentQuantityLimitWarningPopup,
							ItemStateId.ST_LST_ND_ADD_DATA_REQUIRED
							),

				new State( ItemStateId.ST_LST_ND_QTY_LIMIT_COMMENT,
							StateTypeEnum.Deferred,
							QtyLimitCmtRequired,
							ItemStateId.ST_LST_ND_QTY_LIMIT_CMT_ENTRD,
							ItemStateId.ST_LST_ND_ADD_DATA_BACK
							),

				new State( ItemStateId.ST_LST_ND_QTY_LIMIT_CMT_ENTRD,
							StateTypeEnum.Decision,
							QtyLimitCmtEntered,
							ItemStateId.ST_LST_ND_ADD_DATA_REQUIRED
							),

				new State( ItemStateId.ST_LST_ND_GET_PHOTO,
							StateTypeEnum.Deferred,
							GetPhoto,
							ItemStateId.ST_LST_ND_PHOTO_ENTERED,
							ItemStateId.ST_LST_ND_ADD_DATA_BACK
							),

				new State( ItemStateId.ST_LST_ND_PHOTO_ENTERED,
							StateTypeEnum.Decision,
							PhotoEntered,
							ItemStateId.ST_LST_ND_ADD_DATA_REQUIRED
							),

				new State( ItemStateId.ST_LST_ND_STATUS_COMMENT,
							StateTypeEnum.Deferred,
							StatusCmtRequired,
							ItemStateId.ST_LST_ND_STATUS_CMT_ENTRD,
							ItemStateId.ST_LST_ND_ADD_DATA_BACK
							),

				new State( ItemStateId.ST_LST_ND_STATUS_CMT_ENTRD,
							StateTypeEnum.Decision,
							StatusCmtEntered ,
							ItemStateId.ST_LST_ND_ADD_DATA_REQUIRED
							),

				new State( ItemStateId.ST_LST_ND_GET_QUESTION,
							StateTypeEnum.Deferred,
							GetQuestion ,
							ItemStateId.ST_LST_ND_QUESTION_ENTERED,
							ItemStateId.ST_LST_ND_ADD_DATA_BACK
							),

				new State( ItemStateId.ST_LST_ND_QUESTION_ENTERED,
							StateTypeEnum.Decision,
							QuestionEntered ,
							ItemStateId.ST_LST_ND_ADD_DATA_REQUIRED
							),

				new State( ItemStateId.ST_LST_ND_GET_SIG,
							StateTypeEnum.Decision,
							GetSig,
							ItemStateId.ST_LST_ND_SIG_ENTERED,
							ItemStateId.ST_LST_ND_ADD_DATA_BACK
							),

				new State( ItemStateId.ST_LST_ND_SIG_ENTERED,
							StateTypeEnum.Decision,
							SigEntered ,
							ItemStateId.ST_LST_ND_ADD_DATA_REQUIRED
							),

				new State( ItemStateId.ST_LST_ND_ADD_DATA_REQUIRED,
							StateTypeEnum.Decision,
							IsAdditDataReq,
							ItemStateId.ST_LST_ND_IS_QTY_SHORT,
							ItemStateId.ST_LST_ND_QTY_LIMIT_COMMENT,
							ItemStateId.ST_LST_ND_GET_PHOTO,
							ItemStateId.ST_LST_ND_STATUS_COMMENT,
							ItemStateId.ST_LST_ND_GET_QUESTION,
							ItemStateId.ST_LST_ND_GET_SIG
							),

				new State( ItemStateId.ST_LST_ND_ADD_DATA_BACK,
							StateTypeEnum.Decision,
							AdditionalDataBackPressed,
							ItemStateId.ST_LST_ND_ADD_DATA_REQUIRED,
							ItemStateId.ST_LST_ND_ABORT_ENTRY
							),

				new State( ItemStateId.ST_LST_ND_ABORT_ENTRY,
							StateTypeEnum.Decision,
							Abort_Entry,
							ItemStateId.ST_LST_ND_FINISH
							),

				new State( ItemStateId.ST_LST_ND_IS_QTY_SHORT,
							StateTypeEnum.Decision,
							IsQtyShort,
							ItemStateId.ST_LST_ND_COMMIT_DATA,
							ItemStateId.ST_AUTO_SHOW_STATUS
							),

				new State( ItemStateId.ST_LST_ND_COMMIT_DATA,
							StateTypeEnum.Decision,
							CommitItemData,
							ItemStateId.ST_LST_ND_FINISH
							),

				new State( ItemStateId.ST_LST_ND_FINISH,
							StateTypeEnum.Decision,
							Finish,
							ItemStateId.ST_NO_OP,
							ItemStateId.ST_START
							),
// -----
				new State( ItemStateId.ST_B_TYPE_APPLICABLE,
							StateTypeEnum.Decision,
							IsItemTypeApplicable,
							ItemStateId.ST_B_ENTERED_BEFORE,
							ItemStateId.ST_B_TYPE_WARNING
							),

				new State( ItemStateId.ST_B_ENTERED_BEFORE,
							StateTypeEnum.Decision,
							IsEnteredBefore,
							ItemStateId.ST_B_ADD_DATA_REQUIRED,
							ItemStateId.ST_B_CHANGE_STATUS_QUES,
							ItemStateId.ST_B_CLEAR_STATUS_QUES
							),

				new State( ItemStateId.ST_B_CHANGE_STATUS_QUES,
							StateTypeEnum.Decision,
							ChangeStatusWarningPopup,
							ItemStateId.ST_B_ADD_DATA_REQUIRED,
							ItemStateId.ST_ABORT_SET_STATUS
							),

				new State( ItemStateId.ST_B_CLEAR_STATUS_QUES,
							StateTypeEnum.Decision,
							ClearStatusWarningPopup,
							ItemStateId.ST_B_CLEAR_STATUS,
							ItemStateId.ST_ABORT_SET_STATUS
							),

				new State( ItemStateId.ST_B_CLEAR_STATUS,
							StateTypeEnum.Decision,
							ClearItemStatus,
							ItemStateId.ST_B_FINISH
							),

				new State( ItemStateId.ST_B_TYPE_WARNING,
							StateTypeEnum.Decision,
							InvalidStatusWarningPopup,
							ItemStateId.ST_B_FINISH
							),

				new State( ItemStateId.ST_B_ADD_DATA_REQUIRED,
							StateTypeEnum.Decision,
							IsAdditDataReq,
							ItemStateId.ST_B_COMMIT_DATA,
							ItemStateId.ST_B_ADD_ITM_GET_CMT,
							ItemStateId.ST_B_GET_PHOTO,
							ItemStateId.ST_B_STATUS_COMMENT,
							ItemStateId.ST_B_GET_QUESTION,
							ItemStateId.ST_B_GET_SIG
							),

				new State( ItemStateId.ST_B_ADD_ITM_GET_CMT,
							StateTypeEnum.Deferred,
							AddItemGetComment,
							ItemStateId.ST_B_ADD_ITM_CMT_ENTERED,
							ItemStateId.ST_B_ADD_DATA_BACK
							),

				new State( ItemStateId.ST_B_ADD_ITM_CMT_ENTERED,
							StateTypeEnum.Decision,
							AddItemCmdEntered,
							ItemStateId.ST_B_ADD_DATA_REQUIRED
							),

				new State( ItemStateId.ST_B_GET_PHOTO,
							StateTypeEnum.Deferred,
							GetPhoto,
							ItemStateId.ST_B_PHOTO_ENTERED,
							ItemStateId.ST_B_ADD_DATA_BACK
							),

				new State( ItemStateId.ST_B_PHOTO_ENTERED,
							StateTypeEnum.Decision,
							PhotoEntered,
							ItemStateId.ST_B_ADD_DATA_REQUIRED
							),

				new State( ItemStateId.ST_B_STATUS_COMMENT,
							StateTypeEnum.Deferred,
							StatusCmtRequired ,
							ItemStateId.ST_B_STATUS_CMT_ENTRD,
							ItemStateId.ST_B_ADD_DATA_BACK
							),

				new State( ItemStateId.ST_B_STATUS_CMT_ENTRD ,
							StateTypeEnum.Decision,
							StatusCmtEntered ,
							ItemStateId.ST_B_ADD_DATA_REQUIRED
							),

				new State( ItemStateId.ST_B_GET_QUESTION,
							StateTypeEnum.Deferred,
							GetQuestion ,
							ItemStateId.ST_B_QUESTION_ENTERED,
							ItemStateId.ST_B_ADD_DATA_BACK
							),

				new State( ItemStateId.ST_B_QUESTION_ENTERED,
							StateTypeEnum.Decision,
							QuestionEntered ,
							ItemStateId.ST_B_ADD_DATA_REQUIRED
							),

				new State( ItemStateId.ST_B_GET_SIG,
							StateTypeEnum.Decision,
							GetSig,
							ItemStateId.ST_B_SIG_ENTERED,
							ItemStateId.ST_B_ADD_DATA_BACK
							),

				new State( ItemStateId.ST_B_SIG_ENTERED,
							StateTypeEnum.Decision,
							SigEntered ,
							ItemStateId.ST_B_ADD_DATA_REQUIRED
							),

				new State( ItemStateId.ST_B_ADD_DATA_BACK,
							StateTypeEnum.Decision,
							AdditionalDataBackPressed,
							ItemStateId.ST_B_ADD_DATA_REQUIRED,
							ItemStateId.ST_B_ABORT_ENTRY
							),

				new State( ItemStateId.ST_B_ABORT_ENTRY,
							StateTypeEnum.Decision,
							Abort_Entry,
							ItemStateId.ST_B_FINISH
							),

				new State( ItemStateId.ST_B_COMMIT_DATA,
							StateTypeEnum.Decision,
							CommitItemData,
							ItemStateId.ST_B_FINISH
							),

				new State( ItemStateId.ST_B_FINISH,
							StateTypeEnum.Decision,
							Finish,
							ItemStateId.ST_NO_OP,
							ItemStateId.ST_START
							),

// ---------------------------

				new State( ItemStateId.ST_AUTO_SHOW_STATUS,
							StateTypeEnum.Deferred,
							ShowAuto2ndStatus,
							ItemStateId.ST_AUTO_STATUS_ENTRD,
							ItemStateId.ST_AUTO_ABORT_ENTRY
							),

				new State( ItemStateId.ST_AUTO_STATUS_ENTRD,
							StateTypeEnum.Decision,
							Auto2ndStatusEntered,
							ItemStateId.ST_AUTO_TYPE_APPLICABLE
							),

				new State( ItemStateId.ST_AUTO_TYPE_APPLICABLE,
							StateTypeEnum.Decision,
							IsItemTypeApplicableAuto,
							ItemStateId.ST_AUTO_ADD_DATA_REQUIRED,
							ItemStateId.ST_AUTO_TYPE_WARNING
							),

				new State( ItemStateId.ST_AUTO_TYPE_WARNING,
							StateTypeEnum.Decision,
							InvalidAutoStatusWarningPopup,
							ItemStateId.ST_AUTO_ABORT_ENTRY
							),

				new State( ItemStateId.ST_AUTO_GET_PHOTO,
							StateTypeEnum.Deferred,
							GetPhoto,
							ItemStateId.ST_AUTO_PHOTO_ENTERED,
							ItemStateId.ST_AUTO_ABORT_ENTRY
							),

				new State( ItemStateId.ST_AUTO_PHOTO_ENTERED,
							StateTypeEnum.Decision,
							PhotoEntered,
							ItemStateId.ST_AUTO_ADD_DATA_REQUIRED
							),

				new State( ItemStateId.ST_AUTO_STATUS_COMMENT,
							StateTypeEnum.Deferred,
							StatusCmtRequired ,
							ItemStateId.ST_AUTO_STATUS_CMT_ENTRD,
							ItemStateId.ST_AUTO_ABORT_ENTRY
							),

				new State( ItemStateId.ST_AUTO_STATUS_CMT_ENTRD ,
							StateTypeEnum.Decision,
							StatusCmtEntered ,
							ItemStateId.ST_AUTO_ADD_DATA_REQUIRED
							),

				new State( ItemStateId.ST_AUTO_GET_QUESTION,
							StateTypeEnum.Deferred,
							GetQuestion ,
							ItemStateId.ST_AUTO_QUESTION_ENTERED,
							ItemStateId.ST_AUTO_ADD_DATA_BACK
							),

				new State( ItemStateId.ST_AUTO_QUESTION_ENTERED,
							StateTypeEnum.Decision,
							QuestionEntered ,
							ItemStateId.ST_AUTO_ADD_DATA_REQUIRED
							),

				new State( ItemStateId.ST_AUTO_GET_SIG,
							StateTypeEnum.Decision,
							GetSig,
							ItemStateId.ST_AUTO_SIG_ENTERED,
							ItemStateId.ST_AUTO_ADD_DATA_BACK
							),

				new State( ItemStateId.ST_AUTO_SIG_ENTERED,
							StateTypeEnum.Decision,
							SigEntered ,
							ItemStateId.ST_AUTO_ADD_DATA_REQUIRED
							),

				new State( ItemStateId.ST_AUTO_ADD_DATA_REQUIRED,
							StateTypeEnum.Decision,
							IsAdditDataReq,
							ItemStateId.ST_AUTO_COMMIT_DATA,
							ItemStateId.ST_AUTO_COMMIT_DATA,
							ItemStateId.ST_AUTO_GET_PHOTO,
							ItemStateId.ST_AUTO_STATUS_COMMENT,
							ItemStateId.ST_AUTO_GET_QUESTION,
							ItemStateId.ST_AUTO_GET_SIG
							),

				new State( ItemStateId.ST_AUTO_ADD_DATA_BACK,
							StateTypeEnum.Decision,
							AdditionalDataBackPressed,
							ItemStateId.ST_AUTO_ADD_DATA_REQUIRED,
							ItemStateId.ST_AUTO_ABORT_ENTRY
							),

				new State( ItemStateId.ST_AUTO_ABORT_ENTRY,
							StateTypeEnum.Decision,
							Abort_Auto,
							ItemStateId.ST_AUTO_ABORT_RESET
							),

				new State( ItemStateId.ST_AUTO_ABORT_RESET,
							StateTypeEnum.Decision,
							Finish,
							ItemStateId.ST_LIST_SELECTED
							),

				new State( ItemStateId.ST_AUTO_COMMIT_DATA,
							StateTypeEnum.Decision,
							CommitItemDataAuto,
							ItemStateId.ST_AUTO_FINISH
							),

				new State( ItemStateId.ST_AUTO_FINISH,
							StateTypeEnum.Decision,
							Finish,
							ItemStateId.ST_NO_OP,
							ItemStateId.ST_START
							),

				new State( ItemStateId.ST_INCOMPLETE_LINES_S,
							StateTypeEnum.Decision,
							IncompleteSLinesWarningPopup,
							ItemStateId.ST_NO_OP
							),

				new State( ItemStateId.ST_INCOMPLETE_LINES_NMD,
							StateTypeEnum.Decision,
							IncompleteNMDLinesWarningPopup,
							ItemStateId.ST_NO_OP
							),

				new State( ItemStateId.ST_SHORTFALL_WARN,
							StateTypeEnum.Decision,
							ShortfallWarningPopup,
							ItemStateId.ST_END_ITEM_DATA_CAPTURE,
							ItemStateId.ST_NO_OP
							),

				new State( ItemStateId.ST_SHORTFALL_NOTALLOWED,
							StateTypeEnum.Decision,
							ShortfallNotAllowedPopup,
							ItemStateId.ST_NO_OP
							),

				new State( ItemStateId.ST_NEED_ADDITIONALITEM_DONEPROMPT,
							StateTypeEnum.Decision,
							NeedAdditionalItemDonePrompt,
							ItemStateId.ST_ADDITIONALITEM_DONEPROMPT,
							ItemStateId.ST_END_ITEM_DATA_CAPTURE
							),

				new State( ItemStateId.ST_DONE_BUTTON,
							StateTypeEnum.Decision,
							DoneButtonPressed,
							ItemStateId.ST_NEED_ADDITIONALITEM_DONEPROMPT,
							ItemStateId.ST_INCOMPLETE_LINES_S,
							ItemStateId.ST_INCOMPLETE_LINES_NMD,
							ItemStateId.ST_SHORTFALL_NOTALLOWED,
							ItemStateId.ST_SHORTFALL_WARN
							),

				new State( ItemStateId.ST_ADDITIONALITEM_DONEPROMPT,
							StateTypeEnum.Decision,
							AdditionalItemDonePrompt,
							ItemStateId.ST_END_ITEM_DATA_CAPTURE,
							ItemStateId.ST_NO_OP
							),

				new State( ItemStateId.ST_DONE,
							StateTypeEnum.Sub,
							Done
							),

				new State( ItemStateId.ST_END_ITEM_DATA_CAPTURE,
							StateTypeEnum.Decision,
							AdditionalEndData,
							ItemStateId.ST_DONE,
							ItemStateId.ST_END_GET_PHOTO,
							ItemStateId.ST_END_GET_COMMENT,
							ItemStateId.ST_END_GET_QUESTION,
							ItemStateId.ST_END_GET_SIGNATURE
							),

				new State( ItemStateId.ST_END_GET_PHOTO,
							StateTypeEnum.Deferred,
							GetEndPhoto,
							ItemStateId.ST_END_SET_PHOTO,
							ItemStateId.ST_END_DATA_BACK_PRESSED
							),

				new State( ItemStateId.ST_END_SET_PHOTO,
							StateTypeEnum.Decision,
							SetEndPhoto,
							ItemStateId.ST_END_ITEM_DATA_CAPTURE
							),

				new State( ItemStateId.ST_END_GET_COMMENT,
							StateTypeEnum.Deferred,
							GetEndComment,
							ItemStateId.ST_END_SET_COMMENT,
							ItemStateId.ST_END_DATA_BACK_PRESSED
							),

				new State( ItemStateId.ST_END_SET_COMMENT,
							StateTypeEnum.Decision,
							SetEndComment,
							ItemStateId.ST_END_ITEM_DATA_CAPTURE
							),

				new State( ItemStateId.ST_END_GET_QUESTION,
							StateTypeEnum.Deferred,
							GetEndQuestion,
							ItemStateId.ST_END_SET_QUESTION,
							ItemStateId.ST_END_DATA_BACK_PRESSED
							),

				new State( ItemStateId.ST_END_SET_QUESTION,
							StateTypeEnum.Decision,
							SetEndQuestion,
							ItemStateId.ST_END_ITEM_DATA_CAPTURE
							),

				new State( ItemStateId.ST_END_GET_SIGNATURE,
							StateTypeEnum.Decision,
							GetEndSignature,
							ItemStateId.ST_END_SET_SIGNATURE,
							ItemStateId.ST_END_DATA_BACK_PRESSED
							),

				new State( ItemStateId.ST_END_SET_SIGNATURE,
							StateTypeEnum.Decision,
							SetEndSignature,
							ItemStateId.ST_END_ITEM_DATA_CAPTURE
							),

				new State( ItemStateId.ST_END_DATA_BACK_PRESSED,
							StateTypeEnum.Decision,
							EndDataBackPressed,
							ItemStateId.ST_NO_OP,
							ItemStateId.ST_END_ITEM_DATA_CAPTURE
							)
				};

			return states;
		}


		/// <summary>
		/// Captures the signature for a single item. It runs synchronously inside a Decision state
		/// rather than through the deferred pattern. Result 0 goes to the matching SIG_ENTERED
		/// state and result 1 goes to that group's ADD_DATA_BACK state.
		/// </summary>
		private int GetSig( IItemScanningContext f )
		{	return DoSignatureCapture( false );
		}
        

		/// <summary>
		/// atTaskEnd is passed to ItemScanningSignatureProcess to tell apart the per-item signature
		/// (false, from GetSig) and the end-of-task signature (true, from GetEndSignature).
		/// </summary>
		private int DoSignatureCapture( bool atTaskEnd )
		{	var signatureProcess = new ItemScanningSignatureProcess( observer, atTaskEnd );

			// Freeze timing as signature pad can have timeouts
			Form.Paused = true;
			signatureProcess.ProcessFlow();
			Form.Paused = false;

			// Only a workflow result of ProcessResults.Next counts as success. Any other result
			// becomes StAbort, which the table routes to the back-pressed state for that group.
			return (ProcessResults)signatureProcess.WorkFlowResult == ProcessResults.Next ? StContinue : StAbort;
		}


		/// <summary>
		/// Stores nothing itself. It returns 0 so the flow goes back to the ADD_DATA_REQUIRED
		/// check.
		/// </summary>
		private int SigEntered( IItemScanningContext f )
		{	return 0;
		}
        
		// Functions that do the work of each state
		private int InitialState( IItemScanningContext f )
		{
			// Runs on each pass through ST_START. The stashed row index must be read before
			// ResetData, because ResetData sets StashedListIndex to -1 and the row to reselect
			// would be lost.
			var lineToSelect = f.StashedListIndex;

			// Clear context so we can use it for this item
			f.ResetData();

			// Reset any newly selected status on each machine start
			observer.NewlySelectedStatus = null;

			// Next check if we have any default item statuses to setup (assume single status per item for now)
			var defaultItem = observer.DataCollection.FirstOrDefault( i => i.DefaultSetup );
			// Only one defaulted item is handled per pass. Clearing DefaultSetup stops the same
			// item being picked again. Finish returns 1 for defaulted entries, and the table sends
			// 1 back to ST_START, so the next pass picks up the next defaulted item until none
			// remain.
			if( defaultItem != null )
			{	defaultItem.DefaultSetup = false;
				f.DefaultItemStatusSetup = true;
				// Defaulted entries always start on the first status line.
				f.UpdateLineIdx = 0;
				f.ItemEnteredOriginal = defaultItem.ItemID;
				f.ProcessedItemEntered = defaultItem.ItemID;
				f.MethodOfEntry = EntryMethod.Defaulted;
			}
			else
			{	// Must have had to re-sort the list on reload
				observer.DataCollection.Sort();

				// A row stashed by SetStatusSelected or ShowAuto2ndStatus is reselected. When the
				// index is -1, the highlight moves on to the next row instead.
				if( lineToSelect >= 0 )
					Form.ActiveRowIndex = lineToSelect;
				else
					Form.MoveHighlightToNext();
			}

			// Result 1 sends the defaulted ID into the match-mode chain at
			// ST_IS_ITEM_MATCH_MODE_S, as if it had been scanned. Result 0 only clears the entry
			// field.
			return defaultItem != null ? 1 : 0;
		}
		private int ClearEntryField( IItemScanningContext f )
		{	Form.InitialiseItemEntryField();
			return 0;
		}

		/// <summary>
		/// This is a Sub state, so nothing in this table follows it. The form receives RestartRC
		/// and decides what happens next.
		/// </summary>
		private int RestartScanning( IItemScanningContext f )
		{	Next( RestartRC );
			return 0;
		}

		/// <summary>
		/// Result 0 leads to ST_ABORT_WARN, which asks before leaving. Result 1 leads straight to
		/// ST_ABORT, used when nothing in the list has changed.
		/// </summary>
		private int BackPressed( IItemScanningContext f )
		{	int resultCode;
			if( observer.DataCollection.IsListDirty )
				resultCode = StContinue;	// Existing data changed, prompt for any cancel
			else
				resultCode = StAbort;		// Abort without prompt
			return resultCode;
		}

		/// <summary>
		/// Leaves the scanning screen through the form's back workflow. This is a Sub state with no
		/// successor.
		/// </summary>
		private int AbortItemScanning( IItemScanningContext f )
		{	Form.WorkFlowBack();
			return 0;
		}

		/// <summary>
		/// Keeps three forms of the identifier. ItemEnteredOriginal is the raw field text, used
		/// when recording serials. ProcessedItemEntered is the validated "ItemID" capture, used by
		/// the match-mode lookups. DisplayedItemID is what the user sees.
		/// </summary>
		private int ItemKeyed( IItemScanningContext f )
		{	var ev = Form.LatestScanningEvent;

			// ResetData replaces ItemRecord with an empty IdentifiableItem. The latest scanning
			// event is read before this call and its values are copied in after it.
			f.ResetData();
			f.ItemEnteredOriginal = Form.GetItemEntryFieldValue();
			f.ProcessedItemEntered = ev.Validated.Captures["ItemID"];
			// If validation produced display text that differs from what was typed, that text is
			// shown. Otherwise the processed ID is shown.
			f.DisplayedItemID = ev.Validated.DisplayedResult != ev.EnteredText ? ev.Validated.DisplayedResult : f.ProcessedItemEntered;
			f.MethodOfEntry = EntryMethod.Keyed;

			return 0;
		}

		/// <summary>
		/// Plays the warning sound. The table then goes to ST_START_CLEAR_FIELD so the bad entry is
		/// removed from the field.
		/// </summary>
		private int BadItemEntered( IItemScanningContext f )
		{	AppSounds.MajorWarning.Emit();
			return 0;
		}

		/// <summary>
		/// With no form attached, the handler returns 1, which leads to ST_NO_OP, and the scan is
		/// ignored. Otherwise it returns 0 and continues to ST_IS_ITEM_VALID.
		/// </summary>
		private int ItemScanned( IItemScanningContext f)
		{
			if( Form == null )
				return 1;

			var ev = Form.LatestScanningEvent;

			f.ResetData();
			f.ItemEnteredOriginal = ev.BarcodeScanned;
			f.ProcessedItemEntered = ev.Validated.Captures["ItemID"];
			// Works like ItemKeyed, but compares the display text against the scanned barcode
			// instead of the typed text.
			f.DisplayedItemID = ev.Validated.DisplayedResult != ev.BarcodeScanned ? ev.Validated.DisplayedResult : f.ProcessedItemEntered;
			f.MethodOfEntry = EntryMethod.Scanned;

			return 0;
		}

		/// <summary>
		/// Results lead to ST_NO_OP (0), ST_MARK_ITEM_QUES (1), ST_LST_ND_TYPE_APPLICABLE (2,
		/// returned as NewItemCommentRC) and ST_B_TYPE_APPLICABLE (3). The selected row itself
		/// becomes ItemRecord, so later handlers edit the list entry in place.
		/// </summary>
		private int ListSelected( IItemScanningContext f )
		{
			// Clear context so we can use it for this selected item
			f.ResetData();

			var selectedItem = Form.GetSelectedItem();
			if( selectedItem != null )
			{	f.ItemRecordBackup = new IdentifiableItem(	selectedItem );
				f.AutoSecondStatus = false;
				f.ItemMatchMode = selectedItem.MatchMode;
				f.ProcessedItemEntered = selectedItem.ItemID;
				f.ItemEnteredOriginal = selectedItem.ItemID;
				f.ItemRecord = selectedItem;
				f.MethodOfEntry = EntryMethod.SelectedFromList;

				if( f.ItemMatchMode.SingleLineOnly )
				{	if( !f.ItemMatchMode.CanBeScanned )
						return 3;		// can't update existing status so go do it

					// A scannable single-line item whose first line is still pending is treated
					// like a scan, after the MarkItemWarning question. When DisableEnterAsScan is
					// set, or the line is no longer pending, neither branch returns and the code
					// falls through to the warning below.
					if( !observer.DisableEnterAsScan && selectedItem.ItemStatusLines[0].IsPending )
						return 1;		// act like a scan
				}
				else
				{	if( !f.ItemMatchMode.CanEditQuantity )
						return 0;	// requires setting status from list 

					// Multi-line items that allow quantity editing go to the list quantity group.
					// Those that do not return 0, a no-op.
					return NewItemCommentRC;
				}
			}

			// Reached when no row is selected, or when a single-line item matched none of the
			// branches above.
			AppSounds.MajorWarning.Emit();
			return 0;
		}

		/// <summary>
		/// Only a selected item that allows quantity editing proceeds: result 1 leads to
		/// ST_LST_ND_TYPE_APPLICABLE. Any other case plays a warning and returns 0, a no-op.
		/// </summary>
		private int NumberEntered( IItemScanningContext f )
		{
			// Clear context so we can use it for this selected item
			f.ResetData();

			var selectedItem = Form.GetSelectedItem();
			if( selectedItem != null && selectedItem.MatchMode.CanEditQuantity )
			{
				f.ItemRecordBackup = new IdentifiableItem( selectedItem );	//used to restore the item in case of abort on the qty box
				f.AutoSecondStatus = false;
				f.ItemMatchMode = selectedItem.MatchMode;
				f.ProcessedItemEntered = selectedItem.ItemID;
				f.ItemEnteredOriginal = selectedItem.ItemID;
				f.ItemRecord = selectedItem;
				f.MethodOfEntry = EntryMethod.SelectedFromList;

				return 1;
			}

			AppSounds.MajorWarning.Emit();
			return 0;
		}

		/// <summary>
		/// Always returns 0, so ST_IS_ITEM_VALID passes straight on to the match-mode chain.
		/// </summary>
		private int IsItemValid( IItemScanningContext f )
		{	return 0;
		}

		/// <summary>
		/// First link of the lookup chain. A match returns 0 and leads to ST_S_TYPE_APPLICABLE. No
		/// match returns 1 and tries the next mode.
		/// </summary>
		private int IsItemMatchMode_S( IItemScanningContext f )
		{	int resultCode = 1;
			var foundItem = MatchMode.Serialised.Find( observer.DataCollection,f.ProcessedItemEntered );

			if( foundItem != null )
			{	f.ItemRecordBackup = new IdentifiableItem( foundItem );
				f.ItemMatchMode = MatchMode.Serialised;
				f.ItemRecord = foundItem;
				// A serialised match always counts as a quantity of one.
				f.QtyEntered = 1;

				resultCode = 0;
			}

			return resultCode;
		}

		/// <summary>
		/// Found returns 0 and leads to ST_N_TYPE_APPLICABLE. Not found during a defaulted setup
		/// returns 1 and tries described lines. Any other miss returns 2 and skips straight to
		/// masked, so the described lookup only runs for defaulted entries.
		/// </summary>
		private int IsItemMatchMode_N( IItemScanningContext f )
		{	int resultCode = 2;

			var foundItem = MatchMode.NonSerialised.Find( observer.DataCollection, f.ProcessedItemEntered );
			if( foundItem != null )
			{	f.ItemRecordBackup = new IdentifiableItem( foundItem );
				f.ItemMatchMode = MatchMode.NonSerialised;
				f.ItemRecord = foundItem;

				resultCode = 0;
			}
			else if( f.DefaultItemStatusSetup )
				resultCode = 1;		// Requires Non-Serialised

			return resultCode;
		}

		/// <summary>
		/// A match returns 0 and leads to ST_D_TYPE_APPLICABLE. No match returns 1 and falls
		/// through to the masked lookup.
		/// </summary>
		private int IsItemMatchMode_D( IItemScanningContext f )
		{	int resultCode = 1;

			var foundItem = MatchMode.Described.Find( observer.DataCollection, f.ProcessedItemEntered );
			if( foundItem != null )
			{	f.ItemRecordBackup = new IdentifiableItem( foundItem );
				f.ItemMatchMode = MatchMode.Described;
				f.ItemRecord = foundItem;
				resultCode = 0; // all ok, continue
			}

			return resultCode;
		}

		/// <summary>
		/// A match returns 0 and leads to the M group. No match returns 1 and leads to the flexible
		/// lookup.
		/// </summary>
		private int IsItemMatchMode_M( IItemScanningContext f )
		{	int resultCode = 1;

			var foundItem = MatchMode.Masked.Find( observer.DataCollection, f.ProcessedItemEntered );
			if( foundItem != null )
			{	f.ItemRecordBackup = new IdentifiableItem( foundItem );
				f.ItemMatchMode = MatchMode.Masked;
				f.ItemRecord = foundItem;
				resultCode = 0; // all ok, continue
			}

			return resultCode;
		}

		/// <summary>
		/// A match changes both the context and the item record to Masked, and the table sends it
		/// into the M group. ClearItemStatus puts OriginalMatchMode back once both lines are empty.
		/// A miss returns 1 and leads to ST_IS_FOR_OTHER_TASK, where the additional-item path
		/// begins.
		/// </summary>
		private int IsItemMatchMode_F( IItemScanningContext f )
		{	int resultCode = 1;

			var foundItem = MatchMode.Flexible.Find( observer.DataCollection, f.ProcessedItemEntered );
			if( foundItem != null )
			{	f.ItemRecordBackup = new IdentifiableItem( foundItem );
				f.ItemRecord = foundItem;

				// non-quantity based flexible match modes are always masked lines in this version
				f.ItemMatchMode = f.ItemRecord.MatchMode = MatchMode.Masked;
				resultCode = 0;
			}

			return resultCode;
		}


		/// <summary>
		/// Returns 0 when the status applies to the item's type and 1 when it does not. A defaulted
		/// setup first tests the item's own DefaultStatus. If that fails, or for normal entries,
		/// CurrentCode is tested: the newly selected status, or else the current default. In
		/// ST_ND_DEFAULT_QUANTITY_ENTRY, result 1 sends the flow back to ST_START.
		/// </summary>
		private int IsItemTypeApplicable( IItemScanningContext f )
		{	int resultCode = 1;

			if ( f.DefaultItemStatusSetup && f.ItemRecord.DefaultStatus.AppliesToItemType(f.ItemRecord.ItemType) )
				resultCode = 0;
			else if ( CurrentCode.AppliesToItemType( f.ItemRecord.ItemType ) )
				resultCode = 0;

			return resultCode;
		}

		/// <summary>
		/// Same check as IsItemTypeApplicable, but against the second status chosen on the
		/// auto-prompt screen.
		/// </summary>
		private int IsItemTypeApplicableAuto( IItemScanningContext f )
		{	int resultCode = 1;

			if ( observer.LatestAutoPrompted2ndStatus.AppliesToItemType(f.ItemRecord.ItemType) )
				resultCode = 0;

			return resultCode;
		}


		/// <summary>
		/// Sub state that opens quantity editing on the form. No state in this table lists
		/// ST_LST_ND_QTY_ENTERED or ST_LST_ND_ABORT_QTY as a successor, so the quantity result
		/// re-enters the machine through those ids from elsewhere.
		/// </summary>
		private int ShowQtyBox( IItemScanningContext f )
		{	var lineToUpdate = f.UpdateLineIdx;

			bool setupStatusAndQty = false;
			// A pending line is claimed for the current status. Its quantity is set to -1, meaning
			// no quantity entered yet. AbortQtyEntry clears lines that are left negative or
			// pending.
			if( f.ItemRecord.ItemStatusLines[ lineToUpdate ].IsPending )
			{	setupStatusAndQty = true;
				f.ItemRecord.ItemStatusLines[ lineToUpdate ].ItemCode = CurrentCode;
				f.ItemRecord.ItemStatusLines[ lineToUpdate ].ItemQty = -1;
			}

			// The row is remembered so AbortQtyEntry refreshes the same list entry.
			f.ListSelectedIdx = Form.ActiveRowIndex;
			observer.DataCollection.ResetItem( f.ListSelectedIdx );

			// The form is given a 1-based line number, so line index 0 is shown as 1.
			Form.StartQuantityEditing( lineToUpdate + 1, f.ItemRecord.ItemStatusLines[ lineToUpdate ].ItemCode.ShortText );

			// next - setup quantity box value
			var qty = "";

			// Applies only when there is an expected quantity not yet reached. For example, with
			// expected 10 and total 4, AutoCalculateQty shows 6 on an existing line. On a newly
			// claimed pending line it shows 10, and only if PrePopulatePendingQty is set. Without
			// auto-calculation, a new line on an untouched item shows the expected quantity, and
			// any other line shows its own current quantity.
			if( f.ItemRecord.ExpectedQty > 0 && (f.ItemRecord.TotalItems < f.ItemRecord.ExpectedQty) )
			{	if( !setupStatusAndQty || Form.PrePopulatePendingQty )
				{	if( Form.AutoCalculateQty )
					{	var expectedQty = f.ItemRecord.ExpectedQty - (setupStatusAndQty ? 0: f.ItemRecord.TotalItems);
						qty = expectedQty.ToString();
					}
					else
						qty = setupStatusAndQty  &&  f.ItemRecord.TotalItems <= 0 ? f.ItemRecord.ExpectedQty.ToString() : f.ItemRecord.ItemStatusLines[ lineToUpdate ].ItemQty.ToString();
				}
			}
			else
			{	double qtyCurrent = f.ItemRecord.ItemStatusLines[ lineToUpdate ].ItemQty;
				// Otherwise the line's own quantity is shown. The -1 placeholder is shown as an
				// empty box.
				if( qtyCurrent >= 0 )
					qty = qtyCurrent.ToString();
			}

			// The record is not committed here. CommitItemData writes it after the limit and
			// extra-data checks.
			Form.QuantityEntryFieldValue = qty;
			return 0;	// Updating persistence will be done later once data collected
		}

		/// <summary>
		/// Walks both status lines by index. RetainWhenEmpty modes keep zero quantities and clear
		/// only -1 placeholders or pending lines. Other modes clear any line at zero or below. The
		/// backup is not restored here. The table then goes to ST_LST_ND_FINISH.
		/// </summary>
		private int AbortQtyEntry( IItemScanningContext f )
		{	var line = 0;
			foreach( var itemStatusLine in f.ItemRecord.ItemStatusLines )
			{
				if ( f.ItemMatchMode.RetainWhenEmpty )
				{	if( itemStatusLine.ItemQty < 0 || itemStatusLine.IsPending )
						ClearItemStatus( line, f.ItemRecord );
				}
				else
				{
					if( itemStatusLine.ItemQty <= 0 )
						ClearItemStatus( line, f.ItemRecord );
				}
				++line;
			}

			Form.EndQuantityEditing();
			observer.DataCollection.ResetItem( f.ListSelectedIdx );

			return 0;
		}

		/// <summary>
		/// Result 0 continues to the limit check. Result 1 (out of range) goes to
		/// ST_LST_ND_ABORT_ENTRY, which restores the backup. Result 2 (text that is not a number)
		/// goes to ST_NO_OP without ending quantity editing.
		/// </summary>
		private int QtyEntered( IItemScanningContext f )
		{	try
			{	var enteredText = Form.QuantityEntryFieldValue;
				// In RetainWhenEmpty modes a blank field becomes -1 instead of failing to parse.
				if( f.ItemMatchMode.RetainWhenEmpty && string.IsNullOrEmpty( enteredText.Trim() ) )
					f.QtyEntered = -1;
				else
					f.QtyEntered = Convert.ToDouble( enteredText );
			}
			catch( FormatException )
			{	AppSounds.UserActionInvalid.Emit();
				return 2;
			}

			// RetainWhenEmpty accepts 0 and above; other modes need more than 0. So 0 is rejected
			// in a normal mode, and a blank field, stored as -1 above, is also rejected in a
			// retaining mode.
			if( (!f.ItemMatchMode.RetainWhenEmpty && f.QtyEntered <= 0) || (f.ItemMatchMode.RetainWhenEmpty  &&  f.QtyEntered < 0 ))
			{	AppSounds.UserActionInvalid.Emit();
				return 1;
			}

			return 0;
		}

		/// <summary>
		/// Defaulted entries take the full expected quantity, with a negative expected quantity
		/// clamped to 0. For example, expected -1 gives 0 and expected 8 gives 8.
		/// </summary>
		private int DefaultQtyEntry( IItemScanningContext f )
		{	f.QtyEntered = f.ItemRecord.ExpectedQty < 0 ? 0 : f.ItemRecord.ExpectedQty;

			return 0;
		}

		/// <summary>
		/// Chooses the status line to update and reports whether the item already has a status. For
		/// single-line items: pending gives 0, another status gives 1, the same status gives 2.
		/// Each group's table entry maps these differently; for example, the N group sends 2 to
		/// default quantity entry.
		/// </summary>
		private int IsEnteredBefore( IItemScanningContext f )
		{	int resultCode = 1;
			// -1 means no line has been chosen. IsQtyLimitExceeded and later steps index
			// ItemStatusLines with this value.
			f.UpdateLineIdx = -1;	// indicates we aren't already recorded for this status

			if( f.ItemMatchMode.SingleLineOnly )
			{	if( f.ItemRecord.ItemStatusLines[0].IsPending )
				{	// never scanned before
					resultCode = 0;
				}
				else if(f.ItemRecord.ItemStatusLines[0].ItemCode.StatusCodeID != CurrentCode.StatusCodeID )
				{	// currently its something else
					resultCode = 1;
				}
				else
				{	// its already the same as the currently selected status
					resultCode = 2;
				}
				f.UpdateLineIdx = 0;
			}
			else
			{	for( var i=0; i<2 ; i++ )
				{
					if( f.ItemRecord.ItemStatusLines[i].IsPending || f.ItemRecord.ItemStatusLines[i].ItemCode.StatusCodeID == CurrentCode.StatusCodeID )
					{	f.UpdateLineIdx = i;
						resultCode = 0;
						// For a defaulted non-serialised setup the found line gives 2 instead,
						// which the N group sends to ST_ND_DEFAULT_QTY_ENTRY.
						if( f.ItemMatchMode != MatchMode.NonSerialised  ||  !f.DefaultItemStatusSetup )
							break;	// We found a place for this status, and we are not defaulting a 2nd state, so continue work flow
						resultCode = 2;
						break;
					}
				}
			}

			// Only a single-line item reaches this with a valid index, because the multi-line
			// branch leaves -1 on result 1. The old line's collected data is reset before the
			// change question is asked. If the user declines, Abort_Auto restores the whole record
			// from the backup.
			if( resultCode == 1 )
			{	// if different status
				if( f.UpdateLineIdx == 0 || f.UpdateLineIdx == 1  )
					f.ItemRecord.ItemStatusLines[f.UpdateLineIdx].Status.ResetCollectedData();
			}

			return resultCode;
		}

		private int PreviousScanCheck( IItemScanningContext f )
		{	int resultCode = 0;

			for( var lineToCheck=0; lineToCheck<2; ++lineToCheck )
			{
				if( f.ItemRecord.ItemStatusLines[lineToCheck].IsItemScannedBefore( f.ItemEnteredOriginal ) )
				{
					if( f.ItemRecord.ItemStatusLines[lineToCheck].ItemCode.StatusCodeID == CurrentCode.StatusCodeID )
					{	// existing entry -ok
						f.UpdateLineIdx = lineToCheck;
						resultCode = 1;
					}
					else
					{	f.UpdateLineIdx = lineToCheck;
						resultCode = 2;
					}
				}
			}

			return resultCode;
		}

		/// <summary>
		/// Single-line modes always pass with 0. Otherwise a scan adds 1 on top of the total. A
		/// list or defaulted entry replaces the line's quantity, so that line's amount is taken off
		/// the total first; with AutoPromptForSecondStatus on, the total is ignored entirely.
		/// </summary>
		private int IsQtyLimitExceeded( IItemScanningContext f )
		{	f.ExcessQtyEntered = false;
			var resultCode = 0;
			if( !f.ItemMatchMode.SingleLineOnly )
			{	var totalScanned = (int)f.ItemRecord.TotalItems;

				// The target line is marked non-empty before the check, whatever the outcome.
				// ClearItemStatus reads ItemEmpty on both lines.
				f.ItemRecord.ItemStatusLines[f.UpdateLineIdx].ItemEmpty = false;
				if ( f.MethodOfEntry != EntryMethod.SelectedFromList && f.MethodOfEntry != EntryMethod.Defaulted )
					f.QtyEntered = 1;	// its a scan, treated as incremental
				else
				{	// its a keyed entry this time.. check if its a 2nd state
					if( observer.AutoPromptForSecondStatus )
						totalScanned = 0;
					else
						totalScanned -= (int)f.ItemRecord.ItemStatusLines[f.UpdateLineIdx].ItemQty;
				}

				// For example, expected 10 with lines of 6 and 3, keying 5 on the 3 line: 9 − 3 =
				// 6, and 6 + 5 = 11 > 10, so the limit is exceeded. The (int) cast above drops
				// fractions, so a total of 9.5 counts as 9.
				if( f.ItemRecord.ExpectedQty > 0 && (totalScanned + f.QtyEntered > f.ItemRecord.ExpectedQty) ) // got a qty limit & exceeded
				{
					if( f.ItemRecord.PermitExcessQty == Permission.NotAllowed )
						resultCode = 1;
					else if (f.ItemRecord.PermitExcessQty == Permission.Warn)
						resultCode = 2;
					else if (f.ItemRecord.PermitExcessQty == Permission.CommentRequired)
						resultCode = 3;

					// Set even when PermitExcessQty is some other value, which leaves the result
					// at 0. IsAdditDataReq uses this flag to demand an excess comment.
					f.ExcessQtyEntered = true;
				}
			}

			return resultCode;
		}

		/// <summary>
		/// Only for multi-line items, with the second-status prompt enabled and a positive expected
		/// quantity. Result 1 leads to ST_AUTO_SHOW_STATUS and result 0 to commit.
		/// </summary>
		private int IsQtyShort( IItemScanningContext f )
		{
			var theLine = f.ItemRecord;
			// For example, expected 10 and keyed 7 counts as short; keyed 10 or 12 does not.
			var shortKeyed = f.QtyEntered < theLine.ExpectedQty;
			if( !f.ItemMatchMode.SingleLineOnly
				&& observer.AutoPromptForSecondStatus
				&& theLine.ExpectedQty > 0 )
			{
				if( theLine.ItemStatusLine2.ItemQty <= 0 )
				{// Haven't scanned any second lines yet
					if( shortKeyed )
						return 1;
				}
				else
				{// prior scans of the 2nd state, just reset the value to whats outstanding
					if( shortKeyed )
						theLine.ItemStatusLine2.ItemQty = theLine.ExpectedQty - f.QtyEntered;
					else
						ClearEmptyLine( f, 1 );
				}
			}
			return 0;
		}

		/// <summary>
		/// Used by Sub and Deferred handlers to pass control to a form screen identified by one of
		/// the result constants.
		/// </summary>
		protected void Next( int resultCode )
		{
			Form.WorkFlowNext( resultCode );
		}

		/// <summary>
		/// Writes the collected entry into the item record: entry letter, timestamp, serial record,
		/// match-mode change, status code, then quantities. AddSerialisedItem reads
		/// f.ItemMatchMode, so it sees the mode before PerformTransformation replaces it in both
		/// the context and the record.
		/// </summary>
		private int CommitItemData( IItemScanningContext f )
		{	int resultCode = 0;
			var lineToUpdate = f.UpdateLineIdx;

			switch( f.MethodOfEntry )
			{
				case EntryMethod.Defaulted:
					f.ItemRecord.MethodOfEntry = "D";
					break;
				case EntryMethod.SelectedFromList:
					f.ItemRecord.MethodOfEntry = f.ItemMatchMode.SingleLineOnly ? "M" : "Q";
					break;
				case EntryMethod.Keyed:
					f.ItemRecord.MethodOfEntry = "M";
					break;
				case EntryMethod.Imported:
					f.ItemRecord.MethodOfEntry = "I";
					break;
				default:
					f.ItemRecord.MethodOfEntry = "S";
					break;
			}

			// Record time of latest changes
			f.ItemRecord.LastUpdated = Clock.UtcNow;

			// Add to the serialised results list taking care not to add duplicates
			AddSerialisedItem( f, lineToUpdate );

			// Change item to relevant item matching mode.
			f.ItemMatchMode = f.ItemRecord.MatchMode = f.ItemMatchMode.PerformTransformation( f.ItemRecord );

			// Defaulted entries apply the item's DefaultStatus and set ModifiedWithoutUser. User
			// entries apply CurrentCode and set ModifiedByUser.
			if( f.DefaultItemStatusSetup )
			{	f.ItemRecord.ItemStatusLines[ lineToUpdate ].ItemCode = f.ItemRecord.DefaultStatus;
				f.ItemRecord.ModifiedWithoutUser = true;
			}
			else
			{	f.ItemRecord.ItemStatusLines[ lineToUpdate ].ItemCode = CurrentCode;
				f.ItemRecord.ModifiedByUser = true;
			}

			// Update status line(s)
			if( f.ItemMatchMode.SingleLineOnly )
			{	f.ItemRecord.ItemStatusLines[0].ItemQty = 1;
				f.ItemRecord.ItemStatusLines[1].ItemCode = observer.DefaultPendingStatus;
				f.ItemRecord.ItemStatusLines[1].ItemQty = 0;
			}
			else
			{	if( f.MethodOfEntry != EntryMethod.SelectedFromList )
				{	// its incremented during a barcode scan
					// Scans, keyed IDs and defaulted entries add to the line. For example, a line
					// holding 4 plus a scan of 1 becomes 5.
					f.ItemRecord.ItemStatusLines[ lineToUpdate ].ItemQty = f.ItemRecord.ItemStatusLines[ lineToUpdate ].ItemQty + f.QtyEntered;
				}
				else
				{	if( f.QtyEntered == 0 && !f.ItemMatchMode.RetainWhenEmpty )
					{	ClearEmptyLine( f, lineToUpdate );
					}
					else
					{	// its an absolute qty set during selection from list or keying
						f.ItemRecord.ItemStatusLines[ lineToUpdate ].ItemQty = f.QtyEntered;
					}
				}
			}

			// A new additional item is given quantity 1 and added to the form's list once.
			// Clearing NeedsCreation stops later commits adding it again.
			if( f.ItemRecord.NeedsCreation )
			{	f.ItemRecord.ItemStatusLines[ lineToUpdate ].ItemQty = 1;
				f.ItemRecord.NeedsCreation = false;
				Form.AddNewItem( f.ItemRecord );
			}

			// Quantity no longer exceeds the expected quantity, so the excess comment no longer applies
			if( f.ItemRecord.ExpectedQty > 0 && f.ItemRecord.TotalItems < f.ItemRecord.ExpectedQty )
			{
				// For example, with expected 10 this runs when the total is 9 and not when it is
				// 10 or 11.
				f.ItemRecord.QtyExceededComment = null;
			}

			return resultCode;
		}

		private void ClearEmptyLine( IItemScanningContext f, int line )
		{	if( line == 0 && f.ItemRecord.ItemStatusLine2.ItemQty > 0 )
			{
				f.ItemRecord.ItemStatusLines[0] = new IdentifiableItem.ItemStatusLine( f.ItemRecord.ItemStatusLines[1] );
				ClearItemStatus( 1, f.ItemRecord );
			}
			else
				ClearItemStatus( line, f.ItemRecord );
		}
		// Add to the serialised results list taking care not to add duplicates        
		private static void AddSerialisedItem( IItemScanningContext f, int line )
		{	if( f.ItemMatchMode.CanEditQuantity  &&  f.ItemRecord.ItemStatusLines[line].ScannedItems.Count() > 0 )
				return;

			// Quantity-editable lines keep only their first record, so the method returns early
			// once any ScannedItems exist.
			var isScan = (f.MethodOfEntry == EntryMethod.Scanned || f.MethodOfEntry == EntryMethod.Keyed);
			// Scans and keyed IDs record the barcode and processed ID. List picks do the same when
			// the mode is scannable without masked identifiers. Otherwise the item type is written
			// as both values.
			var recordScan = isScan || (f.ItemMatchMode.CanBeScanned && !f.ItemMatchMode.HasMaskedIdentifiers);
			if( recordScan)
				f.ItemRecord.RecordItem( line, f.ItemEnteredOriginal, f.ProcessedItemEntered );
			else
				f.ItemRecord.RecordItem( line, f.ItemRecord.ItemType, f.ItemRecord.ItemType );
		}

		private int CommitItemDataAuto( IItemScanningContext f )
		{
			f.ItemRecord.ItemStatusLines[ 0 ].ItemCode = CurrentCode;
			f.ItemRecord.ItemStatusLines[ 0 ].ItemQty = f.QtyEntered;

			AddSerialisedItem( f, 0 );

			f.ItemRecord.ItemStatusLines[ 1 ].ItemCode = observer.LatestAutoPrompted2ndStatus;
			f.ItemRecord.ItemStatusLines[ 1 ].ItemQty = f.ItemRecord.ExpectedQty - f.QtyEntered;

			if( f.ItemRecord.ItemStatusLines[ 1 ].ItemQty > 0 )
				AddSerialisedItem( f, 1 );

			f.ItemRecord.ModifiedByUser = true;

			return 0;
		}

		/// <summary>
		/// Shared by the M change path, which then returns to ST_M_TYPE_APPLICABLE to re-add the
		/// serial under the new status, and the M clear path, which finishes. The scanned serial is
		/// removed and the quantity reduced by one.
		/// </summary>
		private int RemoveSerialisedItem( IItemScanningContext f )
		{
			var lineToUpdate = f.UpdateLineIdx;
			f.ItemRecord.ModifiedByUser = true;

			// Remove if serials recorded
			f.ItemRecord.RemoveSerialised( lineToUpdate, f.ItemEnteredOriginal );

			// remove from quantity entered
			f.ItemRecord.ItemStatusLines[ lineToUpdate ].ItemQty -= 1;

			if( f.ItemRecord.ItemStatusLines[ lineToUpdate ].ItemQty == 0 )
				ClearEmptyLine( f, lineToUpdate );

			return 0;
		}
        
		/// <summary>
		/// Clears the line chosen by IsEnteredBefore. The S and B groups use it after the
		/// clear-status question is answered yes.
		/// </summary>
		private int ClearItemStatus( IItemScanningContext f )
		{
			var lineToClear = f.UpdateLineIdx;
			ClearItemStatus( lineToClear, f.ItemRecord );
			return 0;
		}
        
		/// <summary>
		/// Clears one line back to the pending status and stamps the item as user-modified.
		/// </summary>
		private void ClearItemStatus( int line, IdentifiableItem f )
		{	f.LastUpdated = Clock.UtcNow;
			f.ModifiedByUser = true;

			f.ItemStatusLines[ line ].Clear(observer.DefaultPendingStatus);

			// When both lines are empty, the item returns to its original match mode. This undoes
			// PerformTransformation or the flexible-to-masked change. Described items also drop
			// ModifiedByUser.
			if( f.ItemStatusLine1.ItemEmpty && f.ItemStatusLine2.ItemEmpty )
			{	f.MatchMode = f.OriginalMatchMode;
				if( f.MatchMode == MatchMode.Described )
					f.ModifiedByUser = false;	// Don't show change icon
			}
		}

		/// <summary>
		/// Shared closing step of the entry groups. It ends quantity editing, drops the temporary
		/// additional item if one is in the list, re-sorts, moves the highlight and clears the
		/// entry field.
		/// </summary>
		private int Finish( IItemScanningContext f )
		{	Form.EndQuantityEditing();

			// Clear any temporary item
			var additionalEmptyItem = observer.DataCollection.FindAdditionalEmptyItem();
			if( additionalEmptyItem != null )
				observer.DataCollection.Remove( additionalEmptyItem );

			observer.DataCollection.Sort();
			Form.MoveHighlightToNext();

			ClearEntryField( f );

			// Result 1 for defaulted setups leads back to ST_START to pick up the next defaulted
			// item. Result 0 idles in ST_NO_OP.
			return f.DefaultItemStatusSetup ? 1 : 0;
		}
        
        
		/// <summary>
		/// Idle state. It clears any temporary status choice so the next entry uses the current
		/// default status.
		/// </summary>
		private int NoOp( IItemScanningContext f )
		{	observer.NewlySelectedStatus = null;
			return 0;
		}

		/// <summary>
		/// Items not due elsewhere, or any item when other tasks are YesAllowed, return 0 and go on
		/// to the additional-item checks. For items that are due elsewhere, Warn returns 2, which
		/// asks the user, and any other permission returns 1, a warning that ends in a no-op.
		/// </summary>
		private int IsItemForOtherTask( IItemScanningContext f )
		{	if( observer.AdditionalItems.AllowFromOtherTasks == Permission.YesAllowed || !observer.IsItemDueForHandlingElsewhere( f.ProcessedItemEntered ) )
				return 0;	// we have an additional data item as normal
			
			return observer.AdditionalItems.AllowFromOtherTasks == Permission.Warn ? 2 : 1;
		}


		/// <summary>
		/// Result 0 goes to the type check, 1 to the no-additional-items warning, and 2 to the
		/// add-item question. CommentRequired asks the same question, without a sound; the comment
		/// itself is demanded later by IsAdditDataReq.
		/// </summary>
		private int AreAdditItemsAllowed( IItemScanningContext f)
		{
			switch( observer.AdditionalItems.Allowed )
			{
				case Permission.YesAllowed:
					return 0;
				case Permission.Warn:
					AppSounds.UserAttention.Emit();
					return 2;
				case Permission.CommentRequired:	// same as warn
					return 2;
				default:
					return 1;
			}
		}

		/// <summary>
		/// Builds a new additional-item record once its type is known: either the only configured
		/// type, or the one chosen on the type screen. Result 0 leads to the S group. Without a
		/// type, the record and backup are cleared and result 1 opens the type screen, which
		/// returns here.
		/// </summary>
		private int IsAdditItemTypeSet( IItemScanningContext f )
		{	int resultCode = 1;

			if( observer.AdditionalItems.ItemTypes.Count == 1 || !string.IsNullOrEmpty( f.ItemTypeEntered ) )
			{
				var selectedItemType = !string.IsNullOrEmpty( f.ItemTypeEntered ) ? f.ItemTypeEntered : observer.AdditionalItems.ItemTypes[0];
				var displayedItemType = observer.GetItemTypeDescription( selectedItemType );

				// The signature requirement is decided per item type and stored on the record,
				// where IsAdditDataReq checks it before any signature behaviour applies.
				var signatureRequiredForItemType = observer.AdditionalItemSignatureRequired( selectedItemType );

				f.ItemRecord = new IdentifiableItem
								{
									ItemID = f.ProcessedItemEntered,
									ItemType = selectedItemType,
									DisplayedItemType = displayedItemType,
									DisplayedItemID = f.DisplayedItemID,
									IsAdditional = true,
									NeedsCreation = true,
									MatchMode = observer.AdditionalItems.MatchMode,
									OriginalMatchMode = observer.AdditionalItems.MatchMode,
									Consignor = "",
									AdditionalData = "",
									AdditionalItemComment = null,
									SignatureRequired = signatureRequiredForItemType,
									ItemGroup = observer.TaskGroup
								};
				// Both lines start as pending so IsEnteredBefore treats the item as never scanned.
				f.ItemRecord.ItemStatusLines[0] = new IdentifiableItem.ItemStatusLine( observer.DefaultPendingStatus );
				f.ItemRecord.ItemStatusLines[1] = new IdentifiableItem.ItemStatusLine( observer.DefaultPendingStatus );
				f.ItemMatchMode = observer.AdditionalItems.MatchMode;

				// Cleared after use so the next additional item shows the type screen again,
				// unless only one type is configured.
				f.ItemTypeEntered = null;
				resultCode = 0;	// continue
			}
			else
			{	f.ItemRecord = null;
				f.ItemRecordBackup = null;
			}

			return resultCode;
		}

		/// <summary>
		/// Called again after each capture. The first missing requirement picks the next screen: 1
		/// for a required comment, 2 photo, 3 status comment, 4 questionnaire, 5 signature, 0
		/// commit. Each requirement is skipped once its field on the status line is filled, and
		/// that is what ends the loop.
		/// </summary>
		private int IsAdditDataReq( IItemScanningContext f )
		{	var resultCode = StContinue;	//0
			var lineToUpdate = f.UpdateLineIdx;

			// Single-line items need a comment only if they are additional items and additional
			// items are CommentRequired. Other items need one only after an excess quantity under
			// a CommentRequired permission. In both cases the comment is needed only if none has
			// been entered yet.
			if( f.ItemRecord.MatchMode.SingleLineOnly )
			{	if( f.ItemRecord.IsAdditional  &&  observer.AdditionalItems.Allowed == Permission.CommentRequired  &&  f.ItemRecord.AdditionalItemComment == null )
				{	return 1;
				}
			}
			else
			{	if( f.ExcessQtyEntered  &&  f.ItemRecord.PermitExcessQty == Permission.CommentRequired  &&  f.ItemRecord.QtyExceededComment == null )
				{	return 1;
				}
			}


			// - BARCODE PHOTO REQUIRED CHECK - //

			// We want to know if we're working with a default status or just standard status
			f.CodeBeingApplied = f.AutoSecondStatus && lineToUpdate == 1 ? observer.LatestAutoPrompted2ndStatus : (f.DefaultItemStatusSetup ? f.ItemRecord.DefaultStatus : CurrentCode);

			// Check to see whether both Qty & Photo are required
			if( f.QtyEntered > 0 || f.ItemMatchMode.SingleLineOnly )
			{
				if( f.ItemRecord.ItemStatusLines[ lineToUpdate ].Status.ImageGroupID == null )	// not got a photo
				{	if (f.CodeBeingApplied.HasBehaviour("PHTM"))
					{	f.PhotoMandatory = true;
						return 2;
					}

					if (f.CodeBeingApplied.HasBehaviour("PHTO"))
					{	f.PhotoMandatory = false;
						return 2;
					}
				}

				// Works the same way for the status comment: COMM makes it mandatory, COMO
				// optional. Both return 3.
				if( f.ItemRecord.ItemStatusLines[ lineToUpdate ].Status.StatusComment == null )	// not got a comment
				{	if (f.CodeBeingApplied.HasBehaviour("COMM"))
					{	f.StatusCommentMandatory = true;
						return 3;
					}

					if (f.CodeBeingApplied.HasBehaviour("COMO"))
					{	f.StatusCommentMandatory = false;
						return 3;
					}
				}

				// This check uses QuestionnaireShown, not a captured id. QuestionEntered sets
				// QuestionnaireShown even when nothing was completed, so a skipped questionnaire
				// counts as done. A questionnaire on the item record always makes it mandatory.
				// QSTM or QSTO also need a //Questionnaire/Type node in either the item type's
				// attributes or the code's attributes.
				if( !f.ItemRecord.ItemStatusLines[ lineToUpdate ].Status.QuestionnaireShown )
				{	if ( f.ItemRecord.Questionnaire != null )
					{	f.QuestionnaireMandatory = true;
						return 4;
					}

					var itemTypeDetails = itemTypeCache[ f.ItemRecord.ItemType ];
					//assign mandatory or optional type of questionnaire from Item type
					if( f.CodeBeingApplied.HasBehaviour( "QSTM" ) )
					{	if( itemTypeDetails.itemTypeAttributesXml.SelectSingleNode( "//Questionnaire/Type" ) != null || f.CodeBeingApplied.CodeAttributes.SelectSingleNode( "//Questionnaire/Type" ) != null )
						{	f.QuestionnaireMandatory = true;
							return 4;
						}
					}

					if( f.CodeBeingApplied.HasBehaviour( "QSTO" ) )
					{	if( itemTypeDetails.itemTypeAttributesXml.SelectSingleNode( "//Questionnaire/Type" ) != null || f.CodeBeingApplied.CodeAttributes.SelectSingleNode( "//Questionnaire/Type" ) != null )
						{	f.QuestionnaireMandatory = false;
							return 4;
						}
					}
				}

				// Applies only to items with SignatureRequired. The first code that matches, in
				// the order SIGM, SIGO, SIGS, sets both the mandatory flag and the name-entry mode
				// for the signature step.
				if( f.ItemRecord.ItemStatusLines[ lineToUpdate ].Status.SignatureImageGroupID == null )	// not got a signature
				{	if (f.ItemRecord.SignatureRequired  &&  f.CodeBeingApplied.HasBehaviour("SIGM"))
					{	f.SignatureMandatory = true;
						f.SignatureNameEntry = SigNameEntry.OptionalName;
						return 5;
					}

					if (f.ItemRecord.SignatureRequired  &&  f.CodeBeingApplied.HasBehaviour("SIGO"))
					{	f.SignatureMandatory = false;
						f.SignatureNameEntry = SigNameEntry.MandatoryName;
						return 5;
					}

					if (f.ItemRecord.SignatureRequired  &&  f.CodeBeingApplied.HasBehaviour("SIGS"))
					{	f.SignatureMandatory = false;
						f.SignatureNameEntry = SigNameEntry.StaffId;
						return 5;
					}
				}

				// Reached only when nothing above returned, which is the pass just before commit.
				// These behaviours queue end-of-task captures instead of asking now. EndImage and
				// EndSigImage mark lines whose photo or signature will arrive at task end.
				if (f.CodeBeingApplied.HasBehaviour("PHTEM"))
				{	AddEndDataCaptureItem( EndDataType.PHT, f.CodeBeingApplied, f.ItemRecord.ItemID, lineToUpdate, false );
					f.ItemRecord.ItemStatusLines[lineToUpdate].EndImage = true;
				}

				if (f.CodeBeingApplied.HasBehaviour("PHTEO"))
				{	AddEndDataCaptureItem( EndDataType.PHT, f.CodeBeingApplied, f.ItemRecord.ItemID, lineToUpdate, true );
					f.ItemRecord.ItemStatusLines[lineToUpdate].EndImage = true;
				}

				if (f.CodeBeingApplied.HasBehaviour("COMEM"))
				{	AddEndDataCaptureItem( EndDataType.COM, f.CodeBeingApplied, f.ItemRecord.ItemID, lineToUpdate, false );
				}

				if (f.CodeBeingApplied.HasBehaviour("COMEO"))
				{	AddEndDataCaptureItem( EndDataType.COM, f.CodeBeingApplied, f.ItemRecord.ItemID, lineToUpdate, true );
				}

				// End questionnaires need the Type node in the code's own attributes, because
				// AddEndDataCaptureItem reads the type from the code.
				if(f.CodeBeingApplied.HasBehaviour("QSTEM") && f.CodeBeingApplied.CodeAttributes.SelectSingleNode("//Questionnaire/Type") != null)
				{	AddEndDataCaptureItem( EndDataType.QST, f.CodeBeingApplied, f.ItemRecord.ItemID, lineToUpdate, false );
				}

				if(f.CodeBeingApplied.HasBehaviour("QSTEO") && f.CodeBeingApplied.CodeAttributes.SelectSingleNode("//Questionnaire/Type") != null)
				{	AddEndDataCaptureItem( EndDataType.QST, f.CodeBeingApplied, f.ItemRecord.ItemID, lineToUpdate, true );
				}

				if (f.ItemRecord.SignatureRequired  &&  f.CodeBeingApplied.HasBehaviour("SIGEM"))
				{	AddEndDataCaptureItem( EndDataType.SIG, f.CodeBeingApplied, f.ItemRecord.ItemID, lineToUpdate, false, SigNameEntry.OptionalName );
					f.ItemRecord.ItemStatusLines[lineToUpdate].EndSigImage = true;
				}

				if (f.ItemRecord.SignatureRequired  &&  f.CodeBeingApplied.HasBehaviour("SIGEO"))
				{	AddEndDataCaptureItem( EndDataType.SIG, f.CodeBeingApplied, f.ItemRecord.ItemID, lineToUpdate, true, SigNameEntry.MandatoryName );
					f.ItemRecord.ItemStatusLines[lineToUpdate].EndSigImage = true;
				}

				if (f.ItemRecord.SignatureRequired  &&  f.CodeBeingApplied.HasBehaviour("SIGES"))
				{	AddEndDataCaptureItem( EndDataType.SIG, f.CodeBeingApplied, f.ItemRecord.ItemID, lineToUpdate, true, SigNameEntry.StaffId);
					f.ItemRecord.ItemStatusLines[lineToUpdate].EndSigImage = true;
				}
			}
			
			return resultCode;
		}

		/// <summary>
		/// Groups end-of-task captures on the observer so one capture can serve many item lines.
		/// Photos and comments are grouped by the optional flag, questionnaires by optional flag
		/// and type, and signatures by name-entry mode only. Each group collects distinct codes and
		/// distinct item and line pairs. For example, two items with PHTEM share one mandatory
		/// photo group holding two item entries.
		/// </summary>
		private void AddEndDataCaptureItem(EndDataType endDataType, Code code,string itemId, int line, bool optional, params SigNameEntry[] sigNameEntry)
		{	switch (endDataType)
			{	case EndDataType.PHT:
					EndPhotoDataCapture endPhotoDataCaptureElem;
					if( observer.EndPhotoList == null )
						observer.EndPhotoList = new List<EndPhotoDataCapture>();

					// Mandatory and optional photos are kept in separate groups.
					endPhotoDataCaptureElem = observer.EndPhotoList.Find( epdc => epdc.Optional == optional );

					if( endPhotoDataCaptureElem == null)
					{	observer.EndPhotoList.Add(new EndPhotoDataCapture
												{	ID = Guid.NewGuid(),
													Codes = new List<Code> {code},
													Items = new List<EndItemDetails> { new EndItemDetails(itemId, line)},
													Optional = optional
												});
					}
					else
					{	if(!endPhotoDataCaptureElem.Codes.Contains(code))
							endPhotoDataCaptureElem.Codes.Add(code);

						// Re-entering the same item and line does not add a second entry.
						if(!endPhotoDataCaptureElem.Items.Exists(itd => itd.ItemId == itemId && itd.Line == line))
							endPhotoDataCaptureElem.Items.Add(new EndItemDetails(itemId, line));
					}
					break;
				case EndDataType.COM:
					EndCommentDataCapture endCommentDataCaptureElem;
					if( observer.EndCommentList == null )
						observer.EndCommentList = new List<EndCommentDataCapture>();

					endCommentDataCaptureElem = observer.EndCommentList.Find( ecdc => ecdc.Optional == optional );

					if( endCommentDataCaptureElem == null)
					{	observer.EndCommentList.Add(new EndCommentDataCapture
												{	ID = Guid.NewGuid(),
													Codes = new List<Code> {code},
													Items = new List<EndItemDetails> { new EndItemDetails(itemId, line)},
													Optional = optional
												});
					}
					else
					{	if(!endCommentDataCaptureElem.Codes.Contains(code))
							endCommentDataCaptureElem.Codes.Add(code);

						if(!endCommentDataCaptureElem.Items.Exists(itd => itd.ItemId == itemId && itd.Line == line))
							endCommentDataCaptureElem.Items.Add(new EndItemDetails(itemId, line));
					}
					break;
				case EndDataType.QST:
					if(observer.EndQuestionnaireList == null)
						observer.EndQuestionnaireList = new List<EndQuestionnaireDataCapture>();

					EndQuestionnaireDataCapture endQuestionnaireDataCaptureElem;
					// The type node must exist, which the caller checks before queueing. The
					// version node may be missing, in which case Version stays null.
					var qType = code.CodeAttributes.SelectSingleNode("//Questionnaire/Type").InnerText;

					var version = code.CodeAttributes.SelectSingleNode( "//Questionnaire/Version" );

					string versionNo = null;
					if( version != null )
						versionNo = version.InnerText;

					// SavedQuestionnaireID on a new group later becomes the key under which
					// SetEndQuestion stores the answers.
					endQuestionnaireDataCaptureElem = observer.EndQuestionnaireList.Find( eqdc => eqdc.Optional == optional && eqdc.Type == qType);

					if( endQuestionnaireDataCaptureElem == null)
					{	observer.EndQuestionnaireList.Add(new EndQuestionnaireDataCapture(observer as IQuestionnaireEmbedder)
												{	SavedQuestionnaireID = Guid.NewGuid(),
													Type = qType,
													Version = versionNo,
													Codes = new List<Code> {code},
													DataObtained = false,
													DataPending = false,
													CompletedQuestionnaire = new Questionnaire(),
													Items = new List<EndItemDetails> { new EndItemDetails(itemId, line)},
													Optional = optional
												});
					}
					else
					{
						if(!endQuestionnaireDataCaptureElem.Codes.Contains(code))
							endQuestionnaireDataCaptureElem.Codes.Add(code);

						if(!endQuestionnaireDataCaptureElem.Items.Exists(itd => itd.ItemId == itemId && itd.Line == line))
							endQuestionnaireDataCaptureElem.Items.Add(new EndItemDetails(itemId, line));
					}
					break;

				case EndDataType.SIG:
					if(observer.EndSignatureList == null)
						observer.EndSignatureList = new List<EndSignatureDataCapture>();

					EndSignatureDataCapture endSigDataCaptureElem;
					// Signature groups are matched on the name-entry mode alone, so sigNameEntry
					// must hold at least one value for SIG. The optional flag is recorded only
					// when a group is first created.
					endSigDataCaptureElem = observer.EndSignatureList.Find(esdc => esdc.NameMandatory == sigNameEntry[0]);

					if(endSigDataCaptureElem == null)
					{
						observer.EndSignatureList.Add(new EndSignatureDataCapture
												{
													ID = Guid.NewGuid(),
													Codes = new List<Code>{code},
													Items = new List<EndItemDetails> { new EndItemDetails(itemId, line) },
													Optional = optional,
													NameMandatory = sigNameEntry[0]
												});
					}
					else
					{
						if(!endSigDataCaptureElem.Codes.Contains(code))
							endSigDataCaptureElem.Codes.Add(code);

						if(!endSigDataCaptureElem.Items.Exists(itd => itd.ItemId == itemId && itd.Line == line))
							endSigDataCaptureElem.Items.Add(new EndItemDetails(itemId, line));
					}
					break;
            }
		}

		/// <summary>
		/// Each press undoes one piece of collected data, newest kind first: signature,
		/// questionnaire, status comment, photo, excess comment, additional-item comment.
		/// StContinue returns to ADD_DATA_REQUIRED, which asks for the removed piece again.
		/// </summary>
		private int AdditionalDataBackPressed( IItemScanningContext f )
		{	var lineToUpdate = f.UpdateLineIdx;
			if( f.ItemRecord.ItemStatusLines[lineToUpdate].Status.SignatureImageGroupID != null )	// Remove signature (last in list)
			{	f.ItemRecord.ItemStatusLines[lineToUpdate].Status.SignatureImageGroupID = null;
				return StContinue;
			}
			if( f.ItemRecord.ItemStatusLines[lineToUpdate].Status.QuestionnaireShown )
			{	f.ItemRecord.ItemStatusLines[lineToUpdate].Status.QuestionnaireShown = false;
				f.ItemRecord.ItemStatusLines[lineToUpdate].Status.CapturedQuestionnaireID = null;
				return StContinue;
			}
			if( f.ItemRecord.ItemStatusLines[lineToUpdate].Status.StatusComment != null )	// Remove comment
			{	f.ItemRecord.ItemStatusLines[lineToUpdate].Status.StatusComment = null;
				return StContinue;
			}
			if( f.ItemRecord.ItemStatusLines[lineToUpdate].Status.ImageGroupID != null )	// Remove picture (first in list)
			{	f.ItemRecord.ItemStatusLines[lineToUpdate].Status.ImageGroupID = null;
				return StContinue;
			}
			if( f.ItemRecord.QtyExceededComment != null )
			{	f.ItemRecord.QtyExceededComment = null;
				return StContinue;
			}
			if( f.ItemRecord.AdditionalItemComment != null )
			{	f.ItemRecord.AdditionalItemComment = null;
				return StContinue;
			}
			// Nothing left to undo. StAbort leads to ABORT_ENTRY, which restores the backup and
			// finishes.
			return StAbort;
		}

		/// <summary>
		/// Deferred state that opens the status selection screen. The selected row is stashed so
		/// UseNewStatus can reselect it. With nothing selected it returns StAbort, which leads to
		/// ST_ABORT_SET_STATUS.
		/// </summary>
		private int SetStatusSelected( IItemScanningContext f )
		{	DeferredResult = StAbort;
			// Stashed before the screen opens, because the row highlight can move while the status
			// screen is shown.
			f.StashedListIndex = Form.ActiveRowIndex;
			f.ItemRecordBackup = null;

			var selectedItem = Form.GetSelectedItem();
			if( selectedItem == null )
				return StAbort;

			// Default mode doesn't take existing status changed on a temporary basis
			observer.ApplicableItemType = observer.StatusMode == StatusMode.Default ? null : selectedItem.ItemType;

			Next( SetStatusRC );
			return 0;
		}

		/// <summary>
		/// In Default mode the new selection becomes CurrentDefaultStatus and the result is 0,
		/// which restarts at ST_START. In the other mode the stashed row is loaded like
		/// ListSelected, and the temporary NewlySelectedStatus stays set for this item. NoOp and
		/// InitialState clear it afterwards.
		/// </summary>
		private int UseNewStatus( IItemScanningContext f )
		{	
			if( observer.StatusMode == StatusMode.Default )
			{
				if( observer.NewlySelectedStatus != null )
				{	observer.CurrentDefaultStatus = observer.NewlySelectedStatus;
					observer.NewlySelectedStatus = null;
				}
				return 0;
			}

			// Result 1 sends single-line items to ST_S_TYPE_APPLICABLE. Result 2 sends
			// quantity-editable unmasked items to ST_LST_ND_TYPE_APPLICABLE. Result 3 sends other
			// multi-line items to ST_NO_OP.
			Form.ActiveRowIndex = f.StashedListIndex;
			var selectedItem = Form.GetSelectedItem();

			f.ItemRecordBackup = new IdentifiableItem( selectedItem );
			f.AutoSecondStatus = false;
			f.ItemMatchMode = selectedItem.MatchMode;
			f.ProcessedItemEntered = selectedItem.ItemID;
			f.ItemEnteredOriginal = selectedItem.ItemID;
			f.ItemRecord = selectedItem;
			f.MethodOfEntry = EntryMethod.SelectedFromList;

			if( !f.ItemMatchMode.SingleLineOnly )
			{	if( f.ItemMatchMode.CanEditQuantity && !f.ItemMatchMode.HasMaskedIdentifiers )
					return 2;	// set quantity before entering item comments

				return 3;
			}
			else
				return 1;	// act like a scan
		}

		private int SetStatusForAllItems( IItemScanningContext f )
		{	var itemsToUpdate = observer.DataCollection;
			var timeNow = Clock.UtcNow;

			observer.NewlySelectedStatus = observer.SetStatusForAllItemsOptions.StatusCode;	// show as selected, and set equal to default

			foreach( var item in itemsToUpdate )
			{	
				// Can't currently set status for masked items
				if( item.MatchMode.HasMaskedIdentifiers )
					continue;

				// Both lines are cleared first, so any earlier status or serial record is
				// discarded.
				for( int i=0; i<item.ItemStatusLines.Length; ++i )
					item.ItemStatusLines[i].Clear(observer.DefaultPendingStatus);

				f.ItemRecord = item;
				f.MethodOfEntry = EntryMethod.SelectedFromList;

				f.ItemRecord.LastUpdated = timeNow;
				f.UpdateLineIdx = 0;

				f.ItemMatchMode = item.MatchMode;
				f.ItemEnteredOriginal = item.ItemID;
				f.ProcessedItemEntered = item.ItemID;

				// Quantity modes take the expected quantity, others take 1. An item expecting 0 in
				// a non-retaining quantity mode ends up cleared, because CommitItemData treats 0
				// as an empty line.
				if( item.MatchMode.CanEditQuantity )
				{	// For now perform actions as though we keyed the status in with each expected qty
					f.QtyEntered = item.ExpectedQty;
				}
				else
				{	f.QtyEntered = 1;
				}
				CommitItemData( f );
			}

			// Cleared before Finish so the next entry goes back to using the default status.
			observer.NewlySelectedStatus = null;
			return Finish( f );
		}

		/// <summary>
		/// Deferred capture pattern shared by the Get* screen states. DeferredResult is preset to
		/// StAbort, then Next names the screen. The table's two successors are the matching entered
		/// state and the back state.
		/// </summary>
		private int GetPhoto( IItemScanningContext f )
		{	DeferredResult = StAbort;

			// Let the form manage delays to user doing useful stuff
			Next( PhotoRequiredRC );
			return 0;
		}

		/// <summary>
		/// A new group id is attached to the line even if EnteredPhotos is null; in that case the
		/// id has no ImageTable entry. Setting ImageGroupID is what satisfies the photo check in
		/// IsAdditDataReq.
		/// </summary>
		private int PhotoEntered( IItemScanningContext f )
		{	var imageGroupId = Guid.NewGuid();

			if(observer.ImageTable == null)
				observer.ImageTable = new Dictionary<Guid, List<CapturedImage>>();

			if(f.EnteredPhotos != null)
				observer.ImageTable.Add(imageGroupId, f.EnteredPhotos);

			f.ItemRecord.ItemStatusLines[ f.UpdateLineIdx ].Status.ImageGroupID = imageGroupId;

			return 0;
		}

		private int AddItemGetComment( IItemScanningContext f )
		{	DeferredResult = StAbort;

			// Let the form manage delays to user doing useful stuff
			Next( NewItemCommentRC );
			return 0;
		}

		/// <summary>
		/// Satisfies the additional-item comment check in IsAdditDataReq once EnteredComment is
		/// non-null.
		/// </summary>
		private int AddItemCmdEntered( IItemScanningContext f )
		{	f.ItemRecord.AdditionalItemComment = f.EnteredComment;
			return 0;
		}

		private int GetAdditionalItemType( IItemScanningContext f )
		{	DeferredResult = StAbort;

			// Let the form manage delays to user doing useful stuff
			Next( AdditionalItemTypeRC );
			return 0;
		}

		/// <summary>
		/// Returns 0, which leads to ST_ADD_TYPE_SET. That state reads f.ItemTypeEntered to build
		/// the record.
		/// </summary>
		private int AddItemTypeEntered( IItemScanningContext f )
		{	return 0;
		}

		private int QtyLimitCmtRequired( IItemScanningContext f )
		{	DeferredResult = StAbort;

			// Let the form manage delays to user doing useful stuff
			Next( QtyLimitCommentRC );
			return 0;
		}

		/// <summary>
		/// Stored on the item, not on a line. CommitItemData drops it again if the total later
		/// falls below the expected quantity.
		/// </summary>
		private int QtyLimitCmtEntered( IItemScanningContext f )
		{	f.ItemRecord.QtyExceededComment = f.EnteredComment;
			return 0;
		}

		private int StatusCmtRequired( IItemScanningContext f )
		{	DeferredResult = StAbort;

			// Let the form manage delays to user doing useful stuff
			Next( StatusCodeCommentRC );
			return 0;
		}

		/// <summary>
		/// Stored on the line being updated. AdditionalDataBackPressed can clear it again.
		/// </summary>
		private int StatusCmtEntered( IItemScanningContext f )
		{	f.ItemRecord.ItemStatusLines[ f.UpdateLineIdx ].Status.StatusComment = f.EnteredComment;
			return 0;
		}

		private int GetQuestion( IItemScanningContext f )
		{	DeferredResult = StAbort;

			// Let the form manage delays to user doing useful stuff
			Next( QuestionnaireCapture );
			return 0;
		}

		/// <summary>
		/// The observer must implement IQuestionnaireEmbedder; otherwise this cast throws
		/// InvalidCastException.
		/// </summary>
		private int QuestionEntered( IItemScanningContext f )
		{	var occlusionHost = (IQuestionnaireEmbedder)observer;

			if(observer.QuestionnaireTable == null)
				observer.QuestionnaireTable = new Dictionary<Guid, CapturedQuestionnaire>();

			// A completed questionnaire is stored under a new id. It is then cleared from the
			// observer so it cannot be stored a second time for another line.
			if( occlusionHost.CompletedQuestionnaire != null )
			{
				var id = Guid.NewGuid();
				observer.QuestionnaireTable[id] = new CapturedQuestionnaire
				{
					CapturedTime = Clock.UtcNow,
					CapturedType = occlusionHost.CompletedQuestionnaire.Type,
					CapturedVersion = occlusionHost.CompletedQuestionnaire.Version,
					CapturedAnswers = occlusionHost.CompletedQuestionnaire.RetrieveAnswerDocument(true, occlusionHost),
					CapturedPhotos = occlusionHost.CompletedQuestionnaire.RetrievePhotos()
				};
				occlusionHost.CompletedQuestionnaire = null;
				f.ItemRecord.ItemStatusLines[ f.UpdateLineIdx ].Status.CapturedQuestionnaireID = id;
			}

			// Set whether or not anything was completed, so the questionnaire step counts as done
			// for this line.
			f.ItemRecord.ItemStatusLines[f.UpdateLineIdx].Status.QuestionnaireShown = true;
			return 0;
		}

		/// <summary>
		/// Restores the record from the backup taken when it was found. New additional items have
		/// no backup, so nothing is restored for them.
		/// </summary>
		private int Abort_Entry( IItemScanningContext f )
		{	if( f.ItemRecordBackup != null )
				IdentifiableItem.Clone( f.ItemRecordBackup, f.ItemRecord );
			return 0;
		}

		/// <summary>
		/// Deferred state that opens the second-status screen after a short quantity. The row is
		/// stashed so Abort_Auto can reselect it.
		/// </summary>
		private int ShowAuto2ndStatus( IItemScanningContext f )
		{	DeferredResult = StAbort;
			f.StashedListIndex = Form.ActiveRowIndex;

			// The second-status screen is given the item's type.
			observer.ApplicableItemType = f.ItemRecord.ItemType;

			Next( Auto2ndStatusRC );
			return 0;
		}

		private int Auto2ndStatusEntered( IItemScanningContext f )
		{	f.AutoSecondStatus = true;
			f.ItemRecord.ItemStatusLines[1].ItemCode = observer.LatestAutoPrompted2ndStatus;
			f.ItemRecord.ItemStatusLines[1].ItemQty = f.ItemRecord.ExpectedQty - f.QtyEntered;
			f.UpdateLineIdx = 1;

			return 0;
		}

		/// <summary>
		/// Marks the first group not yet obtained that has the given optional flag as DataPending,
		/// and reports whether one was found. SetEndPhoto later finds the group through that flag.
		/// The caller checks mandatory groups (false) first.
		/// </summary>
		private bool CheckEndPhotoRequired(bool optional)
		{	if(observer.EndPhotoList.Exists(epdc => !epdc.DataObtained))
			{	var thePhotoItem = observer.EndPhotoList.Find(epdc => !epdc.DataObtained && epdc.Optional == optional);
				if(thePhotoItem != null)
				{	thePhotoItem.DataPending = true;
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Same selection as CheckEndPhotoRequired, applied to the end-comment groups.
		/// </summary>
		private bool CheckEndCommentRequired(bool optional)
		{	if(observer.EndCommentList.Exists(ecdc => !ecdc.DataObtained))
			{	var theCommentItem = observer.EndCommentList.Find(ecdc => !ecdc.DataObtained && ecdc.Optional == optional);
				if(theCommentItem != null)
				{	theCommentItem.DataPending = true;
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Same selection, applied to the end-questionnaire groups.
		/// </summary>
		private bool CheckEndQuestionnaireRequired(bool optional)
		{	if(observer.EndQuestionnaireList.Exists(eqdc => !eqdc.DataObtained))
			{	var theQuestionnaireItem = observer.EndQuestionnaireList.Find(eqdc => !eqdc.DataObtained && eqdc.Optional == optional);
				if(theQuestionnaireItem != null)
				{	theQuestionnaireItem.DataPending = true;
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Signature groups are selected by name-entry mode instead of the optional flag.
		/// </summary>
		private bool CheckEndSignatureRequired(SigNameEntry sigNameEntry)
		{	if(observer.EndSignatureList.Exists(esdc => !esdc.DataObtained))
			{	var theSignatureItem = observer.EndSignatureList.Find(esdc => !esdc.DataObtained && esdc.NameMandatory == sigNameEntry);
				if(theSignatureItem != null)
				{	theSignatureItem.DataPending = true;
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Checks in the order photos, comments, questionnaires, signatures, with mandatory before
		/// optional. Signature modes go OptionalName, MandatoryName, StaffId. Each Set* handler
		/// marks its group DataObtained and returns here, so the loop reaches 0 and ST_DONE once
		/// every group is obtained.
		/// </summary>
		private int AdditionalEndData(IItemScanningContext f) //only reached by going to done control.
		{
			// A list that was never created means no such capture was queued.
			if(observer.EndPhotoList != null)
			{	if(CheckEndPhotoRequired(false) || CheckEndPhotoRequired(true)) // optional true false
					return 1;
			}

			if(observer.EndCommentList != null)
			{	if(CheckEndCommentRequired(false) || CheckEndCommentRequired(true)) // optional true false
					return 2;
			}

			if(observer.EndQuestionnaireList != null)
			{	if(CheckEndQuestionnaireRequired(false) || CheckEndQuestionnaireRequired(true)) // optional true false
					return 3;
			}

			if(observer.EndSignatureList != null)
			{	if(CheckEndSignatureRequired(SigNameEntry.OptionalName) || CheckEndSignatureRequired(SigNameEntry.MandatoryName)  || CheckEndSignatureRequired(SigNameEntry.StaffId))
					return 4;
			}

			return StContinue;
		}

		private int GetEndPhoto(IItemScanningContext f)
		{	DeferredResult = StAbort;

			// Let the form manage delays to user doing useful stuff
			Next( EndPhotoRequired );
			return 0;
		}

		/// <summary>
		/// Takes the group that CheckEndPhotoRequired marked as pending. The group is marked
		/// obtained whether or not any images came back.
		/// </summary>
		private int SetEndPhoto(IItemScanningContext f)
		{
			var photoItem = observer.EndPhotoList.Find(epdc => epdc.DataPending);
	
			if(observer.ImageTable == null)
				observer.ImageTable = new Dictionary<Guid, List<CapturedImage>>();

			// The images are stored under the group id. Each queued line whose current status is
			// still one of the group's codes is linked to them; lines whose status has changed
			// since queueing are skipped.
			if(photoItem.Images != null)
			{	observer.ImageTable.Add((Guid)photoItem.ID, photoItem.Images);
				foreach (var item in photoItem.Items)
				{	var idfItem = observer.DataCollection.FindByItemID( item.ItemId );
					if(idfItem != null)
					{	// there's a Code item for each status line that requires it in an item
						if(photoItem.Codes.Contains(idfItem.ItemStatusLines[item.Line].ItemCode))
						{
							var cuId = idfItem.ItemStatusLines[item.Line].Status.ImageGroupID;
							// A line that already has an image group gets these images appended to
							// it. Otherwise the line points at the group id itself.
							// EndPhotoRemoved reverses either case.
							if(cuId != null && observer.ImageTable.ContainsKey((Guid)cuId) && (observer.ImageTable[(Guid)cuId] != null))
							{   foreach (var cuItem in photoItem.Images)
								{	observer.ImageTable[(Guid)cuId].Add(cuItem);
								}
							}
							else
							{	idfItem.ItemStatusLines[item.Line].Status.ImageGroupID = photoItem.ID;
							}
						}
					}
				}
			 }

			photoItem.DataPending = false;
			photoItem.DataObtained = true;
			return 0;
		}

		private int GetEndComment(IItemScanningContext f)
		{	DeferredResult = StAbort;

			// Let the form manage delays to user doing useful stuff
			Next( EndCommentRequired );
			return 0;
		}

		/// <summary>
		/// Gives the end comment to lines that have none or only empty text, and appends it after
		/// "\r\n" to lines that already have one. EndCommentRemoved relies on that exact separator
		/// to strip the text out again.
		/// </summary>
		private int SetEndComment(IItemScanningContext f)
		{
			var commentItem = observer.EndCommentList.Find(ecdc => ecdc.DataPending);
			if(commentItem.EndComment != null)
			{	foreach (var item in commentItem.Items)
				{	var idfItem = observer.DataCollection.FindByItemID( item.ItemId );
					if(idfItem != null)
					{	// there's a Code item for each status line that requires it in an item
						if( commentItem.Codes.Contains( idfItem.ItemStatusLines[item.Line].ItemCode ) )
						{
							if( idfItem.ItemStatusLines[item.Line].Status.StatusComment == null || string.IsNullOrEmpty(idfItem.ItemStatusLines[item.Line].Status.StatusComment.Text))
								idfItem.ItemStatusLines[item.Line].Status.StatusComment = commentItem.EndComment;
							else
								idfItem.ItemStatusLines[item.Line].Status.StatusComment.Text += string.Format("\r\n{0}", commentItem.EndComment.Text);
						}
					}
				}
			}

			commentItem.DataPending = false;
			commentItem.DataObtained = true;
			return 0;
		}

		private int GetEndQuestion( IItemScanningContext f )
		{	DeferredResult = StAbort;

			// Let the form manage delays to user doing useful stuff
			Next( EndQuestionnaireRequired );
			return 0;
		}

		/// <summary>
		/// Stores the answers under the group's SavedQuestionnaireID and links that id on every
		/// queued line whose status still matches.
		/// </summary>
		private int SetEndQuestion( IItemScanningContext f )
		{	var questionnaireItem = observer.EndQuestionnaireList.Find( eqdc => eqdc.DataPending );
	
			if(observer.QuestionnaireTable == null)
				observer.QuestionnaireTable = new Dictionary<Guid, CapturedQuestionnaire>();

			if(questionnaireItem.CompletedQuestionnaire != null)
			{	observer.QuestionnaireTable[(Guid)questionnaireItem.SavedQuestionnaireID] = new CapturedQuestionnaire
				{
					CapturedTime = Clock.UtcNow,
					CapturedType = questionnaireItem.CompletedQuestionnaire.Type,
					CapturedVersion = questionnaireItem.CompletedQuestionnaire.Version,
					CapturedAnswers = questionnaireItem.CompletedQuestionnaire.RetrieveAnswerDocument( true, questionnaireItem ),
					CapturedPhotos = questionnaireItem.CompletedQuestionnaire.RetrievePhotos()
				};

				foreach( var item in questionnaireItem.Items )
				{	var idfItem = observer.DataCollection.FindByItemID( item.ItemId );
					if(idfItem != null)
					{	// there's a Code item for each status line that requires it in an item
						if(questionnaireItem.Codes.Contains(idfItem.ItemStatusLines[item.Line].ItemCode))
						{
							idfItem.ItemStatusLines[item.Line].Status.CapturedQuestionnaireID = questionnaireItem.SavedQuestionnaireID;
						}
					}
				}
			}

			questionnaireItem.DataPending = false;
			questionnaireItem.DataObtained = true;
			return 0;
		}

		/// <summary>
		/// Runs synchronously like GetSig. Result 0 leads to ST_END_SET_SIGNATURE and result 1 to
		/// the end back-press state.
		/// </summary>
		private int GetEndSignature(IItemScanningContext f)
		{	return DoSignatureCapture( true );
		}

		/// <summary>
		/// Stores a record only when a name or images were captured. With neither, the group is
		/// still marked obtained.
		/// </summary>
		private int SetEndSignature(IItemScanningContext f)
		{
			var signatureItem = observer.EndSignatureList.Find(esdc => esdc.DataPending);

			if(signatureItem.EnteredName != null || signatureItem.Images != null)
			{	if(observer.SignatureImageTable == null)
					observer.SignatureImageTable = new Dictionary<Guid, CapturedSignatureImage>();

				observer.SignatureImageTable.Add((Guid)signatureItem.ID, new CapturedSignatureImage
				{	Images = signatureItem.Images,
					EnteredName = signatureItem.EnteredName,
					SiteID = "",
					Disputed = signatureItem.Disputed,
					DisputedStatus = signatureItem.DisputedStatus
				});
				 
				foreach (var item in signatureItem.Items)
				{	var idfItem = observer.DataCollection.FindByItemID( item.ItemId );
					if(idfItem != null)
					{	// there's a Code item for each status line that requires it in an item
						if(signatureItem.Codes.Contains(idfItem.ItemStatusLines[item.Line].ItemCode))
						{
							var cuId = idfItem.ItemStatusLines[item.Line].Status.SignatureImageGroupID;
							// A line that already has a signature group gets these images
							// appended. Otherwise the line points at this group's id.
							if(cuId != null && observer.SignatureImageTable.ContainsKey((Guid)cuId) && (observer.SignatureImageTable[(Guid)cuId].Images != null))
							{   if(signatureItem.Images != null)
								{	foreach (var cuSigItem in signatureItem.Images)
									{	observer.SignatureImageTable[(Guid)cuId].Images.Add(cuSigItem);
									}
								}
							}
							else
							{	idfItem.ItemStatusLines[item.Line].Status.SignatureImageGroupID = signatureItem.ID;
							}
						}
					}
				}
			}

			signatureItem.DataPending = false;
			signatureItem.DataObtained = true;
			return 0;
		}

		/// <summary>
		/// Back step for end signatures. First any pending flag is cleared, then the first obtained
		/// group in list order is undone: its table entry is removed, lines that point at it are
		/// detached, merged images are removed, and the group is reset. Returns true when something
		/// was undone.
		/// </summary>
		private bool EndSignatureRemoved()
		{	if(observer.EndSignatureList != null)
			{	var theSignature =  observer.EndSignatureList.Find(esdc => esdc.DataPending);
				if(theSignature != null)
					theSignature.DataPending = false;

				theSignature =  observer.EndSignatureList.Find(esdc => esdc.DataObtained);
				if(theSignature != null)
				{
					if(theSignature.Images != null)
					{	if(theSignature.ID != null)
						{ 	observer.SignatureImageTable.Remove((Guid)theSignature.ID);

							foreach (var item in theSignature.Items)
							{	var idfItem = observer.DataCollection.FindByItemID( item.ItemId );
								if(idfItem != null)
								{	// there's a Code item for each status line that requires it in an item
									if(theSignature.Codes.Contains(idfItem.ItemStatusLines[item.Line].ItemCode))
									{
										var cuId = idfItem.ItemStatusLines[item.Line].Status.SignatureImageGroupID;
										// Lines that point at this group are detached. Lines that
										// only merged its images keep their own group and lose
										// just those images.
										if(cuId == theSignature.ID)
										{	idfItem.ItemStatusLines[item.Line].Status.SignatureImageGroupID = null;
										}
										else
										{	if(cuId != null && observer.SignatureImageTable.ContainsKey((Guid)cuId))
											{   foreach (var cuSigItem in theSignature.Images)
												{	observer.SignatureImageTable[(Guid)cuId].Images.Remove(cuSigItem);
												}
											}
										}
									}
								}
							}
							theSignature.Images.Clear();
							theSignature.Images = null;
							theSignature.EnteredName = null;
							theSignature.Disputed = false;
							theSignature.DisputedStatus = null;
						}
					}
				theSignature.DataObtained = false;
				return true;
				}
			}
			return false;
		}

		private bool EndQuestionnaireRemoved()
		{	if(observer.EndQuestionnaireList != null)
			{	var theQuestionnaire = observer.EndQuestionnaireList.Find( eqdc => eqdc.DataPending );
				if(theQuestionnaire != null)
					theQuestionnaire.DataPending = false;

				// Unlike the other end-data types, FindLast picks the most recently obtained
				// questionnaire group.
				theQuestionnaire = observer.EndQuestionnaireList.FindLast( eqdc => eqdc.DataObtained );
				if(theQuestionnaire != null)
				{
					if( theQuestionnaire.CompletedQuestionnaire != null)
					{	if(observer.QuestionnaireTable.ContainsKey((Guid) theQuestionnaire.SavedQuestionnaireID))
						{	observer.QuestionnaireTable.Remove((Guid)theQuestionnaire.SavedQuestionnaireID);
						}

						foreach (var item in theQuestionnaire.Items)
						{	var idfItem = observer.DataCollection.FindByItemID( item.ItemId );
							if(idfItem != null)
							{	// there's a Code item for each status line that requires it in an item
								if(theQuestionnaire.Codes.Contains(idfItem.ItemStatusLines[item.Line].ItemCode))
								{
									idfItem.ItemStatusLines[item.Line].Status.CapturedQuestionnaireID = null;
								}
							}
						}
						theQuestionnaire.CompletedQuestionnaire = null;
					}
				theQuestionnaire.DataObtained = false;
				return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Back step for end comments. A line whose comment is the same object as the group's
		/// comment is cleared. Otherwise the appended "\r\n" plus the text is removed from the
		/// line's comment.
		/// </summary>
		private bool EndCommentRemoved()
		{	if(observer.EndCommentList != null)
			{	var theComment = observer.EndCommentList.Find(ecdc => ecdc.DataPending);
				if(theComment != null)
					theComment.DataPending = false;

				theComment = observer.EndCommentList.Find(ecdc => ecdc.DataObtained);
				if(theComment != null)
				{
					if(theComment.EndComment != null)
					{	foreach (var item in theComment.Items)
						{	var idfItem = observer.DataCollection.FindByItemID( item.ItemId );
							if(idfItem != null)
							{	// there's a Code item for each status line that requires it in an item
								if(theComment.Codes.Contains(idfItem.ItemStatusLines[item.Line].ItemCode))
								{	if(idfItem.ItemStatusLines[item.Line].Status.StatusComment != null)
									{	if(idfItem.ItemStatusLines[item.Line].Status.StatusComment == theComment.EndComment)
											idfItem.ItemStatusLines[item.Line].Status.StatusComment = null;
										else
										{	idfItem.ItemStatusLines[item.Line].Status.StatusComment.Text = idfItem.ItemStatusLines[item.Line].Status.StatusComment.Text.Replace(string.Format("\r\n{0}", theComment.EndComment.Text), string.Empty);
										}
									}
								}
							}
						}
					theComment.EndComment = null;
					}
				theComment.DataObtained = false;
				return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Back step for end photos. It removes the group's table entry, detaches lines that point
		/// at the group, and takes its images out of lines that merged them.
		/// </summary>
		private bool EndPhotoRemoved()
		{	if(observer.EndPhotoList != null)
			{	var thePhoto =  observer.EndPhotoList.Find(epdc => epdc.DataPending);
				if(thePhoto !=null)
					thePhoto.DataPending = false;


				thePhoto =  observer.EndPhotoList.Find(epdc => epdc.DataObtained);
				if(thePhoto != null)
				{	if(thePhoto.Images != null)
					{	if(observer.ImageTable.ContainsKey((Guid)thePhoto.ID))
						{	observer.ImageTable.Remove((Guid)thePhoto.ID);
						}

						foreach (var item in thePhoto.Items)
						{	var idfItem = observer.DataCollection.FindByItemID( item.ItemId );
							if(idfItem != null)
							{	// there's a Code item for each status line that requires it in an item
								if(thePhoto.Codes.Contains(idfItem.ItemStatusLines[item.Line].ItemCode))
								{
									var cuId = idfItem.ItemStatusLines[item.Line].Status.ImageGroupID;
									if(cuId == thePhoto.ID)
									{	idfItem.ItemStatusLines[item.Line].Status.ImageGroupID = null;
									}
									else
									{	if(cuId != null && observer.ImageTable.ContainsKey((Guid)cuId))
										{   foreach (var cuItem in thePhoto.Images)
											{	observer.ImageTable[(Guid)cuId].Remove(cuItem);
											}
										}
									}
								}
							}
						}
						thePhoto.Images.Clear();
						thePhoto.Images = null;
					}
				thePhoto.DataObtained = false;
				return true;
				}
			}
			return false;
		}

		/// <summary>
		/// The || short-circuits, so each press undoes at most one kind, in the order signature,
		/// questionnaire, comment, photo. Result 1 goes back to the capture loop, which asks for
		/// that data again. Result 0 (nothing to undo) leaves through ST_NO_OP.
		/// </summary>
		private int EndDataBackPressed(IItemScanningContext f)
		{	var resultCode = StContinue;

			if(EndSignatureRemoved() || EndQuestionnaireRemoved() || EndCommentRemoved() || EndPhotoRemoved())
				resultCode = 1;

			return resultCode;
		}

		/// <summary>
		/// Read-only tasks skip every check and return 0. Otherwise items are checked in list
		/// order. An empty item stops the walk and gives 1 or 2 for the incomplete-lines message.
		/// NotAllowed shortfall gives 3, Warn gives 4, anything else 0.
		/// </summary>
		private int DoneButtonPressed( IItemScanningContext f )
		{	if( observer.IsReadOnly )
				return 0;

			// lineCount is increased for every item, so it always equals the item's index in
			// DataCollection. The ZFailed result uses it to look that item up.
			var itemRequringNoComment = -1;	// Applies to all these statuses, but warning messages will possibly reference first such item
			var viewPermission = Permission.YesAllowed;
			var lineCount = 0;
			foreach( var item in observer.DataCollection )
			{
				// Items whose ListDisplaySeq is not in IncompleteStatuses are skipped.
				if( !IdentifiableItem.IncompleteStatuses.Contains( item.ListDisplaySeq ) )
				{	// only check these flagged statuses types
					++lineCount;
					continue;
				}
				
				if( item.IsEmpty )
				{
					// An empty masked item with a default status is filled in automatically when
					// it expects 0 or allows shortfall. For example, expecting 5 with YesAllowed
					// shortfall, it gets the default status at quantity 0 with entry letter D.
					// Expecting 5 with Warn stops the walk as incomplete.
					if( (item.MatchMode == MatchMode.Masked)  &&  (item.DefaultStatus != null) )	// 'not available' is applied if default status applied to using a masked barcode
					{
						if( item.ExpectedQty != 0 && item.PermitShortfallQty != Permission.YesAllowed )
						{	itemRequringNoComment = lineCount;
							viewPermission = Permission.ZFailed;

							break;	// bail out to retain itemRequringNoComment at Item
						}
						item.ItemStatusLine1.ItemCode = item.DefaultStatus;
						item.ItemStatusLine1.ItemQty = 0;
						item.ItemStatusLine1.ItemCode = item.DefaultStatus;
						item.MethodOfEntry = "D";
						item.ModifiedWithoutUser = true;
						item.LastUpdated = Clock.UtcNow;
						item.RecordItem( 0, item.ItemType, item.ItemType );

					}
					else
					{	// unscanned items in the list need an acceptable reason.
						itemRequringNoComment = lineCount;
						viewPermission = Permission.ZFailed;

						break;	// bail out to retain itemRequringNoComment at Item
					}
				}

				// Once NotAllowed is set it is never overwritten; a later Warn item cannot lower
				// it.
				if( viewPermission == Permission.NotAllowed )
				{	++lineCount;
					continue;	// shortfall already refused
				}

				// Hard permission over-rides soft
				switch( item.PermitShortfallQty )
				{	case Permission.NotAllowed:
						viewPermission = Permission.NotAllowed;
						break;

					case Permission.Warn:
						viewPermission = Permission.Warn;
						break;

					default:
						break;
				}

				++lineCount;
			}

			// ZFailed picks the single-line or the multi-line incomplete message, depending on the
			// first empty item.
			switch( viewPermission )
			{	case Permission.ZFailed:
					// If we found an Item with no entries, ask what to do with that item
					return observer.DataCollection[itemRequringNoComment].MatchMode.SingleLineOnly ? 1 : 2;

				case Permission.NotAllowed:
					return 3;

				case Permission.Warn:
					return 4;

				default:
					return 0;
			}
		}
		/// <summary>
		/// Always returns 0, which shows the prompt. IfNoItems shows it only when no additional
		/// item has a non-zero total. Any other setting returns 1 and goes straight to end-data
		/// capture.
		/// </summary>
		private int NeedAdditionalItemDonePrompt( IItemScanningContext f )
		{
			switch( observer.AdditionalItems.DonePrompt )
			{
				case AdditionalItemPromptType.Always:
					return 0;

				case AdditionalItemPromptType.IfNoItems:
					// check to see if any additional items entered
					return observer.DataCollection.Count( item => item.IsAdditional && !(item.TotalItems == 0) ) != 0 ? 1 : 0;

				default:
					return 1;
			}
		}

		/// <summary>
		/// Sub state reached once AdditionalEndData returns 0. It saves through the observer's
		/// persister, sets ItemsSaved, and hands DoneButtonRC to the form.
		/// </summary>
		private int Done( IItemScanningContext f )
		{	observer.Persister.Save( Form );
			observer.ItemsSaved = true;
			Next( DoneButtonRC );
			return 0;
		}

		/// <summary>
		/// Used when a status change is declined and when the second-status screen is cancelled. It
		/// reselects the stashed row and restores the item from the backup. In the AUTO group the
		/// flow then runs Finish and returns to ST_LIST_SELECTED.
		/// </summary>
		private int Abort_Auto( IItemScanningContext f )
		{	Form.ActiveRowIndex = f.StashedListIndex;

			//restore the Item record from the backup record
			if( f.ItemRecordBackup != null )
				IdentifiableItem.Clone( f.ItemRecordBackup, f.ItemRecord );
			return 0;
		}

		/// <summary>
		/// The message shows the current status's short text and the item's displayed type.
		/// </summary>
		private int InvalidStatusWarningPopup( IItemScanningContext f )
		{	var itemTypeWarningSound = CurrentCode.ShortText;
            
			if( Form.Say( MessageBoxIcon.Error, "ItemTypeWarning", "", itemTypeWarningSound, base.StateContext.ItemRecord.DisplayedItemType ) )
				return StContinue;
			else
				return StAbort;
		}

		/// <summary>
		/// Same message, but it names the auto-prompted second status instead of CurrentCode.
		/// </summary>
		private int InvalidAutoStatusWarningPopup( IItemScanningContext f )
		{	var itemTypeWarningSound = observer.LatestAutoPrompted2ndStatus.ShortText;
            
			return Form.Say( MessageBoxIcon.Error, "ItemTypeWarning", "", itemTypeWarningSound, base.StateContext.ItemRecord.DisplayedItemType ) ? StContinue : StAbort;
		}

		/// <summary>
		/// Shows the line's existing status and the new one. It uses the line chosen by
		/// IsEnteredBefore or PreviousScanCheck.
		/// </summary>
		private int ChangeStatusWarningPopup( IItemScanningContext f )
		{	return Form.Ask( "ChangeStatusWarning", "", this.StateContext.ItemRecord.ItemStatusLines[f.UpdateLineIdx].ItemCode.ShortText, CurrentCode.ShortText ) ? StContinue : StAbort;	// continue-abort
		}

		private int ClearStatusWarningPopup( IItemScanningContext f )
		{	return Form.Ask( "ClearStatusWarning", "", this.StateContext.ItemRecord.ItemStatusLines[0].ItemCode.ShortText ) ? StContinue : StAbort;	// continue-abort
		}

		/// <summary>
		/// Shows both lines' statuses; it is reached when neither line can take the new status.
		/// </summary>
		private int StatusLimitWarningPopup( IItemScanningContext f )
		{	return Form.Say( MessageBoxIcon.Error, "StatusLimitWarning", "", this.StateContext.ItemRecord.ItemStatusLines[0].ItemCode.ShortText, this.StateContext.ItemRecord.ItemStatusLines[1].ItemCode.ShortText) ? StContinue: StAbort;	// continue-abort
		}

		/// <summary>
		/// Scanned and keyed quantity limits show the same message under separate states.
		/// </summary>
		private int ScannedQuantityLimitWarningPopup( IItemScanningContext f )
		{	return Form.Say( MessageBoxIcon.Error, "QtyLimitWarning", "") ? StContinue: StAbort;	// continue-abort
		}

		private int KeyedQuantityLimitWarningPopup( IItemScanningContext f )
		{	return Form.Say( MessageBoxIcon.Error, "QtyLimitWarning", "" ) ? StContinue: StAbort;	// continue-abort
		}

		/// <summary>
		/// Soft warnings use the exclamation icon. The table gives one successor, the extra-data
		/// check.
		/// </summary>
		private int SoftQuantityLimitWarningPopup( IItemScanningContext f )
		{	return Form.Say( MessageBoxIcon.Exclamation, "SoftQtyLimitWarning", "" ) ? StContinue : StAbort;	// continue-abort
		}

		private int CommentQuantityLimitWarningPopup( IItemScanningContext f )
		{	return Form.Say( "CmtQtyLimitWarning", "") ? StContinue : StAbort;	// continue-abort
		}

		private int AddQuantityWarningPopup( IItemScanningContext f )
		{	return Form.Ask( MessageBoxIcon.Exclamation, "AddQtyWarning", "" ) ? StContinue : StAbort;	// continue-abort
		}

		/// <summary>
		/// Asks before a single-line list pick is treated like a scan under CurrentCode.
		/// </summary>
		private int MarkItemWarningPopup( IItemScanningContext f )
		{	return Form.Ask( "MarkItemWarning", "", CurrentCode.ShortText) ? StContinue : StAbort;	// yes-no
		}

		private int OtherTaskWarningPopup( IItemScanningContext f )
		{	return Form.Say( "OtherTaskWarning", "" ) ? StContinue : StAbort;	// continue-abort
		}

		private int OtherTaskWarningQuestionPopup( IItemScanningContext f )
		{	return Form.Ask( MessageBoxIcon.Exclamation, "OtherTaskWarningQuestion", "" ) ? StContinue : StAbort;	// continue-abort
		}

		private int AdditionalItemQuestionPopup( IItemScanningContext f )
		{	return Form.Ask( "AddItemQuestion", "" ) ? StContinue : StAbort;	// continue-abort
		}

		private int NoAdditionalItemsWarningPopup( IItemScanningContext f )
		{	return Form.Say( "NoAdditionalItemsWarning", "" ) ? StContinue : StAbort;	// continue-abort
		}

		private int RestartScanningWarningPopup( IItemScanningContext f )
		{	return Form.Ask( MessageBoxIcon.Warning, "RestartScanningWarning", "") ? StContinue : StAbort;	// continue-abort
		}

		private int AbortWarningPopup( IItemScanningContext f)
		{	return Form.Ask( MessageBoxIcon.Warning, "AbortWarning", "") ? StContinue : StAbort;	// continue-abort
		}

		private int IncompleteSLinesWarningPopup( IItemScanningContext f )
		{	return Form.Say( "IncompleteLinesSWarning", "") ? StContinue : StAbort;	// continue-abort
		}

		private int IncompleteNMDLinesWarningPopup( IItemScanningContext f )
		{	return Form.Say( "IncompleteLinesNMDWarning", "" ) ? StContinue : StAbort;	// continue-abort
		}

		private int ShortfallNotAllowedPopup( IItemScanningContext f )
		{	return Form.Say( "ShortFallNotAllowed", "") ? StContinue : StAbort;	// continue-abort
		}

		/// <summary>
		/// A configured DonePromptMessage is passed as both arguments. Without one, the
		/// AdditionalItemDonePrompt key is used with an empty second argument.
		/// </summary>
		private int AdditionalItemDonePrompt( IItemScanningContext f )
		{
			var additionalPromptMessage = observer.AdditionalItems.DonePromptMessage;
			return Form.Ask( additionalPromptMessage ?? "AdditionalItemDonePrompt", additionalPromptMessage ?? "") ? StContinue : StAbort;	// continue-abort
		}

		/// <summary>
		/// Uses Confirm rather than Ask. Continuing leads to end-data capture and declining leads
		/// to ST_NO_OP.
		/// </summary>
		private int ShortfallWarningPopup( IItemScanningContext f )
		{	return Form.Confirm( "ShortFallWarning", "") ? StContinue : StAbort;	// continue-abort
		}


		// This context is specific to the scanning state machine
		private class ItemScanningContext  : IItemScanningContext, IStateContext<ItemStateId>
		{
			public string DisplayedItemID{ get; set; }
			public ItemStateId CurrentStateID{ get; set; }
			/// <summary>
			/// Raw barcode or typed text. PreviousScanCheck and RemoveSerialisedItem match serials
			/// against this value.
			/// </summary>
			public string ItemEnteredOriginal{ get; set; }
			public EntryMethod MethodOfEntry { get; set; }
			/// <summary>
			/// Validated ID used by the match-mode lookups.
			/// </summary>
			public string ProcessedItemEntered{ get; set; }
			public MatchMode ItemMatchMode { get; set; }
			public IdentifiableItem ItemRecord { get; set; }
			/// <summary>
			/// Copy of the record taken before editing. Abort_Entry and Abort_Auto restore from it;
			/// it is null for new additional items.
			/// </summary>
			public IdentifiableItem ItemRecordBackup { get; set; }
			public int ListSelectedIdx { get; set; }
			/// <summary>
			/// -1 after a reset means no quantity has been entered yet.
			/// </summary>
			public double QtyEntered { get; set; }
			public Comment EnteredComment { get; set; }
			public List<CapturedImage> EnteredPhotos { get; set; }
			public bool PhotoMandatory { get; set; }
			public bool StatusCommentMandatory { get; set; }
			public bool QuestionnaireMandatory { get; set; }
			public int DefferedSMResultCode { get; set; }
			public bool ExcessQtyEntered{ get; set; }
			public bool AutoSecondStatus{ get; set; }
			/// <summary>
			/// Row to reselect after a status screen; -1 means none.
			/// </summary>
			public int StashedListIndex{ get; set; }
			public string ItemTypeEntered{ get; set; }
			/// <summary>
			/// Status line being changed: 0 or 1, or -1 when none is chosen.
			/// </summary>
			public int UpdateLineIdx{ get; set; }
			public bool DefaultItemStatusSetup{ get; set; }
			public bool SignatureMandatory { get; set; }
			public SigNameEntry SignatureNameEntry { get; set; }
			public Code CodeBeingApplied { get; set; }

			/// <summary>
			/// Resets per-item fields and gives ItemRecord a new empty record instead of null.
			/// DisplayedItemID, StatusCommentMandatory and SignatureNameEntry are kept, so
			/// DisplayedItemID keeps the previous item's value until a scan or keyed entry sets it.
			/// </summary>
			public void ResetData()
			{	DefaultItemStatusSetup = false;
				UpdateLineIdx = -1;
				EnteredComment = null;
				EnteredPhotos = null;
				ExcessQtyEntered = false;
				ItemMatchMode = null;
				ItemRecord  = new IdentifiableItem();
				ItemTypeEntered = null;
				ListSelectedIdx = -1;
				MethodOfEntry = EntryMethod.Unknown;
				PhotoMandatory = false;
				QtyEntered = -1;
				StashedListIndex = -1;
				AutoSecondStatus = false;
				ItemEnteredOriginal = null;
				ProcessedItemEntered = null;
				SignatureMandatory = false;
				CodeBeingApplied = null;
				QuestionnaireMandatory = false;
			}
		}

		// This class is specific to the scanning state machine controls
		private class State : StateControl.StateBase<ItemStateId, IItemScanningContext>
		{
			/// <summary>
			/// Fixes the generic arguments. The order of nextStates must match the result codes of
			/// the handler passed in.
			/// </summary>
			public State( ItemStateId stateID, StateTypeEnum stateType, System.Converter<IItemScanningContext, int> function, params ItemStateId[] nextStates)
				: base(stateID, stateType, function, nextStates)
			{
			}
		}
	}
}
