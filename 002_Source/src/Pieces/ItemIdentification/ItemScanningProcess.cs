/*
 * Drives the item scanning workflow and stores the data shared by the scanning screen and the
 * forms it branches to. BuildFlowControl maps each result code of the startup process and the
 * scanning form to setup handlers, and those handlers lead on to comment, item type or image
 * capture forms that return to the scanning form. The explicitly implemented interface properties
 * hold the values those forms read and write. Loading creates an ItemStateMachine the first time
 * an ItemScanningForm loads and resumes it on later loads, while Update detaches the form. Type
 * must be read before Version, because Type sets itemTypeQuestion and Version uses it to choose
 * its XML source.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using log4net;
using Evvinia.CEApp.DataSources;
using Evvinia.CEApp.Forms;
using Evvinia.CEApp.Forms.ItemIdentification;
using Evvinia.CEApp.Forms.Questionnaire;
using Evvinia.CEApp.Language;
using Evvinia.CEApp.Menu;
using Evvinia.CEApp.Process;
using Evvinia.CEApp.ProcessControl;
using BraneRio;

namespace Evvinia.CEApp.Processes.ItemIdentification
{
	public class ItemScanningProcess : StandardProcessControllerBaseX, IItemScanningProcessObserver, IStatusSelectionParams, IItemTypeSelectionParams, IEnterCommentParams, Forms.ImageCapture.IImageCaptureParams, IQuestionnaireEmbedder, IQuestionnaireData, IQuestionnaireSummary, IContext, IMessageProcessObserver, IProcessObserverX, IProcessObserver
	{
		/// <summary>
		/// Item type lookup used by AdditionalItemSignatureRequired.
		/// </summary>
		private readonly IEntityCache<SItemType> itemTypeCache = Program.EntityCacheManager.GetCache<SItemType>();
		/// <summary>
		/// Language code captured at construction and used to filter the description query in
		/// GetItemTypeDescription.
		/// </summary>
		private readonly string langID = Program.BaseConfig.ActiveSettings.DefaultLanguageCode;

		public ItemScanningProcess()
		{
			((IItemScanningProcessObserver)this).ProcessStart = Clock.UtcNow;
			ConfigurationLoader configLoader = new ConfigurationLoader(ConfigurationLoader.GroupName.ItemScanningProcess);
			// Read once at construction, so a config change has no effect on a running process; a
			// missing "UseStatusOnSelect" value gives StatusMode.Normal.
			this.StatusMode = (configLoader.BoolConfigValue("UseStatusOnSelect", false)) ? StatusMode.UseStatusOnSelect : StatusMode.Normal;
		}

		/// <summary>
		/// Generic over the startup process so that IH_RestartScanning can route back to it, which
		/// runs the startup branching again.
		/// </summary>
		internal WorkBranches BuildFlowControl<TStartupProcess>() where TStartupProcess : IProcessControl
		{
			WorkBranches workBranches = new WorkBranches();
			// Startup result 0 opens the scanning form and result 1 shows a message box instead.
			workBranches.Add(WorkBranch.Inst<TStartupProcess>().When(0).Go<ItemScanningForm>().When(1).Go<DisplayMessageBoxEx>());
			// The message box has no outgoing branch here, and neither does ProcessDoneProcess.
			workBranches.Add(WorkBranch.Inst<DisplayMessageBoxEx>());
			// The scanning form's result code selects the next step: for example, 1 sets up a
			// quantity-exceeded comment and 7 ends the process. Codes 9 and 12 have no branch in
			// this table.
			workBranches.Add(WorkBranch.Inst<ItemScanningForm>().When(0).Go<IH_CallNormalStatusSelectionProcess>().
				When(1).Go<IH_SetupQtyExceededCmt>().When(2).Go<IH_SetupAdditItemCmt>().When(3).Go<IH_CallAutoSecondStatusProcess>().
				When(4).Go<IH_SetupAdditionalItemType>().When(5).Go<IH_SetupPhotoCapture>().When(6).Go<IH_SetupStatusCmt>().When(7).Go<ProcessDoneProcess>().
				When(8).Go<IH_RestartScanning>().When(10).Go<IH_SetupEndPhotoCapture>().When(11).Go<IH_SetupEndStatusCmt>().
				When(13).Go<IH_SetupQuestionnaire>().When(14).Go<IH_SetupEndQuestionnaire>());
			// Both status selection results lead back to the scanning form.
			workBranches.Add(WorkBranch.Inst<IH_CallNormalStatusSelectionProcess>().When(0).Go<ItemScanningForm>().When(1).Go<ItemScanningForm>());
			workBranches.Add(WorkBranch.Inst<IH_CallAutoSecondStatusProcess>().When(0).Go<ItemScanningForm>().When(1).Go<ItemScanningForm>());
			// The quantity-exceeded, additional-item and status comment setups all lead to the
			// same EnterCommentForm.
			workBranches.Add(WorkBranch.Inst<IH_SetupQtyExceededCmt>().Next<EnterCommentForm>());
			workBranches.Add(WorkBranch.Inst<IH_SetupAdditItemCmt>().Next<EnterCommentForm>());
			workBranches.Add(WorkBranch.Inst<IH_SetupStatusCmt>().Next<EnterCommentForm>());
			// Comment result 0 goes straight back to scanning, 1 stores a normal comment and 2
			// stores an end comment.
			workBranches.Add(WorkBranch.Inst<EnterCommentForm>().When(0).Go<ItemScanningForm>().When(1).Go<IH_SetComment>().When(2).Go<IH_SetEndComment>());
			workBranches.Add(WorkBranch.Inst<IH_SetComment>().Next<ItemScanningForm>());
			workBranches.Add(WorkBranch.Inst<IH_SetupEndStatusCmt>().Next<EnterCommentForm>());
			workBranches.Add(WorkBranch.Inst<IH_SetEndComment>().Next<ItemScanningForm>());
			workBranches.Add(WorkBranch.Inst<IH_SetupQuestionnaire>().Next<ItemScanningForm>());
			workBranches.Add(WorkBranch.Inst<IH_SetupEndQuestionnaire>().Next<ItemScanningForm>());
			workBranches.Add(WorkBranch.Inst<IH_SetupAdditionalItemType>().Next<ItemTypeSelectionForm>());
			// Item type selection result 0 returns without IH_SetAdditionalItemType; 1 runs it
			// first.
			workBranches.Add(WorkBranch.Inst<ItemTypeSelectionForm>().When(0).Go<ItemScanningForm>().When(1).Go<IH_SetAdditionalItemType>());
			workBranches.Add(WorkBranch.Inst<IH_SetAdditionalItemType>().Next<ItemScanningForm>());
			workBranches.Add(WorkBranch.Inst<IH_SetupPhotoCapture>().Next<Forms.ImageCapture.ImageCaptureForm>());
			// Capture results 1 and 2 both go to IH_SetCapturedImages, while 3 goes to the
			// end-of-process variant.
			workBranches.Add(WorkBranch.Inst<Forms.ImageCapture.ImageCaptureForm>().When(0).Go<ItemScanningForm>().
				When(1).Go<IH_SetCapturedImages>().When(2).Go<IH_SetCapturedImages>().When(3).Go<IH_SetEndCapturedImages>());
			workBranches.Add(WorkBranch.Inst<IH_SetCapturedImages>().Next<ItemScanningForm>());
			workBranches.Add(WorkBranch.Inst<IH_SetupEndPhotoCapture>().Next<Forms.ImageCapture.ImageCaptureForm>());
			workBranches.Add(WorkBranch.Inst<IH_SetEndCapturedImages>().Next<ItemScanningForm>());
			workBranches.Add(WorkBranch.Inst<IH_RestartScanning>().Next<TStartupProcess>());
			workBranches.Add(WorkBranch.Inst<ProcessDoneProcess>());
			return workBranches;
		}		

		#region IItemScanningProcessObserver Members

		/// <summary>
		/// These explicit members are reachable only through IItemScanningProcessObserver, which is
		/// why this class casts itself to that interface to use them.
		/// </summary>
		Context IItemScanningProcessObserver.ItemScanningContext { get; set; }
		string IItemScanningProcessObserver.TaskClassName { get; set; }
		string IItemScanningProcessObserver.ScreenTitle { get; set; }
		ApplicableFunctions IItemScanningProcessObserver.ApplicableStatusFunction { get; set; }
		string IItemScanningProcessObserver.ApplicableJobType { get; set; }
		string IItemScanningProcessObserver.ApplicableTaskType { get; set; }
		string IItemScanningProcessObserver.ApplicableItemType { get; set; }
		string IItemScanningProcessObserver.TaskGroup { get; set; }
		string IItemScanningProcessObserver.TaskSize { get; set; }
		string IItemScanningProcessObserver.CategoryTitle { get; set; }
		string IItemScanningProcessObserver.StatusTitle { get; set; }
		string IItemScanningProcessObserver.CategoryHelpText { get; set; }
		string IItemScanningProcessObserver.StatusHelpText { get; set; }
		bool IItemScanningProcessObserver.AutoPromptForSecondStatus { get; set; }
		bool IItemScanningProcessObserver.DisableEnterAsScan { get; set; }
		DateTime IItemScanningProcessObserver.ProcessStart { get; set; }
		
		public List<EndPhotoDataCapture> EndPhotoList { get; set; }
		public List<EndCommentDataCapture> EndCommentList { get; set; }
		public List<EndQuestionnaireDataCapture> EndQuestionnaireList { get; set; }
		public List<EndSignatureDataCapture> EndSignatureList { get; set; }
		public bool ItemsSaved { get; set; }
		
		AdditionalItemOptions IItemScanningProcessObserver.AdditionalItems { get; set; }
		SetStatusForAllItemsOptions IItemScanningProcessObserver.SetStatusForAllItemsOptions { get; set; }

		Code IItemScanningProcessObserver.DefaultPendingStatus { get; set; }
		Code IItemScanningProcessObserver.CurrentDefaultStatus { get; set; }
		Code IItemScanningProcessObserver.LatestAutoPrompted2ndStatus { get; set; }
		Code IItemScanningProcessObserver.NewlySelectedStatus { get; set; }
		IdentifiableItemBoundList IItemScanningProcessObserver.DataCollection { get; set; }
		/// <summary>
		/// Stays null until an ItemScanningForm first loads, so StateMachineResume and
		/// StateMachineNext depend on Loading having run.
		/// </summary>
		public ItemStateMachine StateMachine { get; set; }

		Dictionary<Guid, List<Forms.ImageCapture.CapturedImage>> IItemScanningProcessObserver.ImageTable { get; set; }
		Dictionary<Guid, CapturedSignatureImage> IItemScanningProcessObserver.SignatureImageTable { get; set; }
		Dictionary<Guid, CapturedQuestionnaire> IItemScanningProcessObserver.QuestionnaireTable { get; set; }

		public string TaskDirection { get; set; }
		IEnumerable<string> IItemScanningProcessObserver.IdentifierTypes { get; set; }

		/// <summary>
		/// Forwards to the state machine, which continues from its current state.
		/// </summary>
		void IItemScanningProcessObserver.StateMachineResume()
		{
			StateMachine.ProcessNext();
		}

		/// <summary>
		/// Forwards to the state machine with a specific target state.
		/// </summary>
		void IItemScanningProcessObserver.StateMachineNext(ItemStateId nextState)
		{
			StateMachine.ProcessNext(nextState);
		}

		IItemScanningPersister IItemScanningProcessObserver.Persister { get; set; }

		public StatusMode StatusMode { get; private set; }

		/// <summary>
		/// Queries the long description text where the parent table is "TYP", the language is
		/// langID and the code is itemType. It returns the first row's LongText, or an empty string
		/// when no row matches.
		/// </summary>
		public string GetItemTypeDescription(string itemType)
		{
			STypeDescriptionQuery qry = new STypeDescriptionQuery("TD");

			qry.Select(qry.LongText);
			qry.Where(
				qry.ParentTable.Equal("TYP"),
				qry.LanguageID.Equal(this.langID),
				qry.CodeID == itemType
			);
			string returnValue = "";
			STypeDescriptionCollection sTypeDescriptionCol = new STypeDescriptionCollection();
			// The finally block disposes the collection even when Load throws.
			try
			{
				sTypeDescriptionCol.Load(qry);
				if (sTypeDescriptionCol.Count > 0)
				{
					returnValue = sTypeDescriptionCol[0].LongText;
				}
			}
			finally
			{
				if (sTypeDescriptionCol != null)
					sTypeDescriptionCol.Dispose();
			}
			return returnValue;
		}

		/// <summary>
		/// The base answer is always false; subclasses may override it.
		/// </summary>
		public virtual bool IsItemDueForHandlingElsewhere(string itemId)
		{
			return false;
		}

		public bool AdditionalItemSignatureRequired(string itemTypeName)
		{
			SItemType item = itemTypeCache[itemTypeName];
			return item.AdditionalItemSignatureRequired;
		}

		/// <summary>
		/// The default supplies no signee data; subclasses may override it.
		/// </summary>
		public virtual ISigneeData SigneeData
		{
			get { return SignatureCapture.NoSigneeData.Instance; }
		}
		
		#endregion

		#region Implementation of IStatusSelectionParams
		List<Forms.StatusSelectionForm.StatusListItem> IStatusSelectionParams.StatusList { get; set; }
		string IStatusSelectionParams.ScreenTitle { get; set; }
		string IStatusSelectionParams.HeaderTitle { get; set; }
		string IStatusSelectionParams.ExplanatoryText { get; set; }
		Forms.StatusSelectionForm.StatusListItem IStatusSelectionParams.EnteredItem { get; set; }
		#endregion

		#region Implementation of IItemTypeSelectionParams
		List<Forms.ItemTypeSelectionForm.StatusListItem> IItemTypeSelectionParams.StatusList { get; set; }
		string IItemTypeSelectionParams.ItemID { get; set; }
		string IItemTypeSelectionParams.ScreenTitle { get; set; }
		string IItemTypeSelectionParams.StatusText { get; set; }
		Forms.ItemTypeSelectionForm.StatusListItem IItemTypeSelectionParams.EnteredItem { get; set; }
		#endregion

		#region Implementation of IEnterCommentParams
		string IEnterCommentParams.ScreenTitle { get; set; }
		int IEnterCommentParams.MinLength { get; set; }
		int IEnterCommentParams.MaxLength { get; set; }
		Comment IEnterCommentParams.EnteredComment { get; set; }
		string IEnterCommentParams.CommentTitle { get; set; }
		string IEnterCommentParams.CommentInstruction { get; set; }
		string IEnterCommentParams.ErrorMessage { get; set; }
		bool IEnterCommentParams.EndCapture { get; set; }
		#endregion
		
		#region IImageCaptureParams

		List<Forms.ImageCapture.CapturedImage> Forms.ImageCapture.IImageCaptureParams.Images { get; set; }
		int Forms.ImageCapture.IImageCaptureParams.MinRequiredImages { get; set; }
		string Forms.ImageCapture.IImageCaptureParams.MandatoryWarnText { get; set; }
		string Forms.ImageCapture.IImageCaptureParams.Instructions { get; set; }
		string Forms.ImageCapture.IImageCaptureParams.EndInstructions { get; set; }
		bool Forms.ImageCapture.IImageCaptureParams.EndCapture { get; set; }

		#endregion

		/// <summary>
		/// Looks in three places, in this order: the "Type" child of the item record's
		/// questionnaire XML, then "//Questionnaire/Type" in the item type attributes, then the
		/// same path in the attributes of the code being applied. Each read records in
		/// itemTypeQuestion whether the type came from the record or the item type.
		/// </summary>
		public string Type
		{
			get
			{
				XmlNode typeNode;
				if (StateMachine.StateContext.ItemRecord.Questionnaire != null)
				{
					typeNode = ((XmlNode)StateMachine.StateContext.ItemRecord.Questionnaire).SelectSingleNode("Type");
					if (typeNode == null)
					{
						// When the record has a questionnaire but no Type node, the result is null
						// and the other sources are not checked.
						itemTypeQuestion = false;
						return null;
					}
					itemTypeQuestion = true;
					return typeNode.InnerText;
				}
				SItemType itemType = new SItemType();
				// The item type is reloaded by primary key on each read of Type.
				itemType.LoadByPrimaryKey(StateMachine.StateContext.ItemRecord.ItemType);
				typeNode = ((XmlNode)itemType.itemTypeAttributesXml).SelectSingleNode("//Questionnaire/Type");
				if (typeNode == null)
				{
					itemTypeQuestion = false;
					// The flag is cleared here even when the code attributes also lack a Type
					// node, in which case null is returned.
					typeNode = ((XmlNode)StateMachine.StateContext.CodeBeingApplied.CodeAttributes).SelectSingleNode("//Questionnaire/Type");
				}
				else
				{
					itemTypeQuestion = true;
				}
				if (typeNode != null)
				{
					return typeNode.InnerText;
				}
				return null;
			}
		}

		/// <summary>
		/// Reads Version from the source Type last chose. If Type was never read, itemTypeQuestion
		/// is still false and the code attributes are used.
		/// </summary>
		public string Version
		{
			get
			{
				XmlNode versionNode = null;
				if (StateMachine.StateContext.ItemRecord.Questionnaire != null)
				{
					versionNode = ((XmlNode)StateMachine.StateContext.ItemRecord.Questionnaire).SelectSingleNode("Version");
				}
				else if (itemTypeQuestion)
				{
					SItemType itemType = new SItemType();
					itemType.LoadByPrimaryKey(StateMachine.StateContext.ItemRecord.ItemType);
					versionNode = ((XmlNode)itemType.itemTypeAttributesXml).SelectSingleNode("//Questionnaire/Version");
				}
				else
				{
					versionNode = ((XmlNode)StateMachine.StateContext.CodeBeingApplied.CodeAttributes).SelectSingleNode("//Questionnaire/Version");
				}
				if (versionNode != null)
				{
					return versionNode.InnerText;
				}
				return null;
			}
		}

		public bool ShowMissingMessage
		{
			get { return true; }
		}

		public bool SkipIfNoQuestionnaire
		{
			get { return false; }
		}

		/// <summary>
		/// The iterator creates new User and SystemInformation instances each time it is
		/// enumerated.
		/// </summary>
		public IEnumerable<IDataInterchange> DataSources {
			get {
				yield return new User();
				yield return new SystemInformation();
			}
		}
		
		/// <summary>
		/// Every assignment, including null, stamps When with the current UTC time.
		/// </summary>
		public Guid? SavedQuestionnaireID {
			get { return savedQuestionnaireID; }
			set { When = DateTime.UtcNow; savedQuestionnaireID = value; }
		}

		private bool itemTypeQuestion;
		private Guid? savedQuestionnaireID;

		public DateTime When { get; private set; }
		
		public Questionnaire CompletedQuestionnaire { get; set; }

		/// <summary>
		/// Exposes the explicitly implemented ItemScanningContext through the IContext interface.
		/// </summary>
		public Context GetContext()
		{
			IItemScanningProcessObserver ish = this;
			return ish.ItemScanningContext;
		}

		UserErrorMessages IMessageProcessObserver.UserErrorMessage { get; set; }

		/// <summary>
		/// Loading sets the form reference again when the scanning form is shown next.
		/// </summary>
		public override void Update(IProcessControlUI f)
		{
			//clear the backpointer in the state machine.
			StateMachine.Form = null;
		}
		
		/// <summary>
		/// Reacts only to ItemScanningForm. The first load builds the state machine. Later loads,
		/// for example on return from a comment or photo form, resume the existing machine from its
		/// deferred point. In both cases the form is attached and given the title, item collection,
		/// identifier types and read-only flag.
		/// </summary>
		public override void Loading(IProcessControlUI f)
		{
			if(f is ItemScanningForm)
			{
				ItemScanningForm itemScanningForm = f as ItemScanningForm;
				IItemScanningProcessObserver dataSource = this;
				if (StateMachine == null)
				{
					StateMachine = new ItemStateMachine(this);
				}
				else
				{
					StateMachine.ResumeFromDeferred();
				}
				StateMachine.Form = itemScanningForm;
				itemScanningForm.SetupProperties(dataSource.ScreenTitle, dataSource.DataCollection, dataSource.IdentifierTypes, IsReadOnly);
			}
		}
		
		/// <summary>
		/// A null result means this process offers no preferred menu item.
		/// </summary>
		public override MenuItem PreferredMenuItem()
		{
			return null;
		}

	}
}
