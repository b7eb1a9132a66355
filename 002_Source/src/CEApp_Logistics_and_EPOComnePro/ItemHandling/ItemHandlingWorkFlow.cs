/*
 * Workflow steps for item handling, plus the options that govern additional items. The steps set
 * up and read back the additional-item type screen and the comment screens. Each step casts the
 * shared Observer to the interfaces it needs, writes screen parameters or state-machine context,
 * and reports Progress with result 0. Setup steps fill a screen's parameters before it is shown.
 * Set steps run after it, copying the user's entry into StateMachine.StateContext and setting
 * DeferredResult to 0. AdditionalItemOptions resolves its settings either from task data, falling
 * back to the task type, or from configuration.
 */
using System.Collections.Generic;
using System.Linq;
using BraneRio;
using Evvinia.EPOD.Processes;
using Evvinia.CEApp.Forms;
using Evvinia.CEApp.ProcessControl;
using Evvinia.CEApp.Processes.ItemIdentification;

namespace Evvinia.CEApp.Processes.ItemIdentification
{
    public class IH_SetupAdditionalItemType : SimpleProcessControlLogic
    {
        public override void Run()
        {
            // Direct casts, so an Observer that lacks either interface throws InvalidCastException
            // here.
            IItemScanningProcessObserver observer = (IItemScanningProcessObserver)Observer;
            IItemTypeSelectionParams parameters = (IItemTypeSelectionParams)Observer;

            parameters.ScreenTitle = Translator.Translate("AdditionalItemTitle", "ADDITIONAL ITEM ");
            // Clears any earlier type so a previous selection is not carried into this additional
            // item.
            observer.StateMachine.StateContext.ItemTypeEntered = null;
            parameters.ItemID = observer.StateMachine.StateContext.ProcessedItemEntered;
            parameters.StatusText = observer.CurrentDefaultStatus.LongText;
            parameters.StatusList =
                new List<ItemTypeSelectionForm.StatusListItem>(GetPotentialItemTypes(observer.AdditionalItems.ItemTypes));

            WorkflowResult = new WorkflowResults(ProcessResults.Progress, 0);
        }

        /// <summary>
        /// Lists item types joined to their descriptions with ParentTable "TYP" in the default
        /// language. An empty allowed list returns every type, and ["A"] returns only A.
        /// </summary>
        private static IEnumerable<ItemTypeSelectionForm.StatusListItem> GetPotentialItemTypes(IList<string> allowedItemTypes)
        {
            var qry = new SItemTypeQuery("IT");
            var td = new STypeDescriptionQuery("TD");
            qry.Select(qry.ItemTypeID, td.LongText);
            qry.InnerJoin(td).On(td.CodeID == qry.ItemTypeID);
            qry.Where(td.ParentTable == "TYP");
            qry.Where(td.LanguageID == Program.BaseConfig.ActiveSettings.DefaultLanguageCode);
            bool noNeedToFilter = allowedItemTypes.Count == 0;

            using (var collection = new SItemTypeCollection())
            {
                collection.Load(qry);
                // ToList runs inside the using block so the results are read before the collection
                // is disposed; returning the lazy query would enumerate a disposed collection.
                return collection.Where(it => noNeedToFilter || allowedItemTypes.Contains(it.ItemTypeID)).Select(it => new ItemTypeSelectionForm.StatusListItem
                {
                    DisplayText = it.GetValue<string>("LongText"),
                    StatusCode = it.ItemTypeID
                }).ToList();
            }
        }
    }

    public class IH_SetAdditionalItemType : SimpleProcessControlLogic
    {
        public override void Run()
        {
            // The as-casts give null for an unsupported Observer, which then fails with a
            // NullReferenceException on the next lines.
            var observer = Observer as IItemScanningProcessObserver;
            var parameters = Observer as IItemTypeSelectionParams;

            observer.StateMachine.DeferredResult = 0;
            observer.StateMachine.StateContext.ItemTypeEntered = parameters.EnteredItem.StatusCode;

            WorkflowResult = new WorkflowResults(ProcessResults.Progress, 0);
        }
    }

    public class AdditionalItemOptions
    {
        public Permission Allowed { get; set; }
        public string Identifier { get; set; }
        public IList<string> ItemTypes { get; set; }
        public MatchMode MatchMode { get; set; }
        public AdditionalItemPromptType DonePrompt { get; set; }
        public string DonePromptMessage { get; set; }
        public Permission AllowFromOtherTasks { get; set; }
        /// <summary>
        /// For each string setting, the task's own value wins if it is non-empty; otherwise the
        /// task type's value is used, then any literal default.
        /// </summary>
        public AdditionalItemOptions(MTaskData taskData)  
        {
            BraneRio.STaskType taskType = taskData.TaskTypeEntity;
            string permissionsString = PreferredOption(taskData.AdditionalItemsAllowed, taskType.AdditionalItemsAllowed);
            Allowed = Permissions.ToPermission(permissionsString, Permission.NotAllowed);
            string fromOtherTaskPermissionsString = PreferredOption(taskData.AllowAdditionalItemsFromOtherTasks, taskType.AllowAdditionalItemsFromOtherTasks);
            AllowFromOtherTasks = Permissions.ToPermission(fromOtherTaskPermissionsString, Permission.NotAllowed);
            Identifier = PreferredOption(taskData.AdditionalItemIdentifier, taskType.AdditionalItemIdentifier, "ItemHandling");
            var globalAdditionalItemTypes = taskData.AdditionalItemTypes;
            // The task's type list is used only when it has entries; an empty list falls back to
            // the task type's list.
            ItemTypes = globalAdditionalItemTypes.Count > 0 ? taskData.AdditionalItemTypes : taskType.AdditionalItemTypes;
            MatchMode = (MatchMode)PreferredOption(taskData.AdditionalItemMatchMode, taskType.AdditionalItemMatchMode, "S");
            bool donePrompt = taskData.AdditionalItemDonePrompt || taskType.AdditionalItemDonePrompt;
            bool donePromptIfNone = taskData.AdditionalItemDonePromptIfNone || taskType.AdditionalItemDonePromptIfNone;
            // No done prompt gives Never; a done prompt with the if-none flag gives Optionally; a
            // done prompt without it gives Always.
            DonePrompt = donePrompt ? (donePromptIfNone ? AdditionalItemPromptType.Optionally : AdditionalItemPromptType.Always) : AdditionalItemPromptType.Never;
            DonePromptMessage = PreferredOption(taskData.AdditionalItemDonePromptMessage, taskType.AdditionalItemDonePromptMessage);
        }

        /// <summary>
        /// Returns the first non-null, non-empty option, or null if all are empty.
        /// </summary>
        private string PreferredOption(params string[] options)
        {
            return options.FirstOrDefault(o => !string.IsNullOrEmpty(o));
        }

        /// <summary>
        /// Configuration form: a missing AdditionalItemsAllowed means CommentRequired, the item
        /// type falls back to "ITEM", and matching is always serialised.
        /// </summary>
        public AdditionalItemOptions(ConfigurationLoader config)
        {
            string allowed = config["AdditionalItemsAllowed"];
            Allowed = allowed == null ? Permission.CommentRequired : Permissions.ToPermission(allowed);
            AllowFromOtherTasks = Permission.YesAllowed;
            ItemTypes = new[] { config["DefaultItemType"] ?? "ITEM" };
            Identifier = "ItemHandling";
            MatchMode = MatchMode.Serialised;
            DonePrompt = config.BoolConfigValue("AdditionalItemDonePrompt") ? AdditionalItemPromptType.Always : AdditionalItemPromptType.Never;
            DonePromptMessage = config["AdditionalItemDonePromptMessage"];
        }
    }

    /// <summary>
    /// Uses the same keys as the additional-item comment setup, but the texts come from this step's
    /// translator; MinLength 1 makes the comment required.
    /// </summary>
    public class IH_SetupQtyExceededCmt : SimpleProcessControlLogic
    {
        public override void Run()
        {
            var parameters = Observer as IEnterCommentParams;
            parameters.ScreenTitle = Translator.Text("ScreenTitle");
            parameters.MinLength = 1;
            parameters.ErrorMessage = Translator.Text("ErrorMessage");
            parameters.CommentTitle = Translator.Text("CommentTitle");
            parameters.CommentInstruction = Translator.Text("CommentInstruction");
            WorkflowResult = new WorkflowResults(ProcessResults.Progress, 0);
        }
    }

    public class IH_SetupAdditItemCmt : SimpleProcessControlLogic
    {
        public override void Run()
        {
            var parameters = Observer as IEnterCommentParams;
            parameters.ScreenTitle = Translator.Text("ScreenTitle");
            parameters.MinLength = 1;
            parameters.ErrorMessage = Translator.Text("ErrorMessage");
            parameters.CommentTitle = Translator.Text("CommentTitle");
            parameters.CommentInstruction = Translator.Text("CommentInstruction");
            WorkflowResult = new WorkflowResults(ProcessResults.Progress, 0);
        }
    }

    public class IH_SetupStatusCmt : SimpleProcessControlLogic
    {
        public override void Run()
        {
            var parameters = Observer as IEnterCommentParams;
            var observer = Observer as IItemScanningProcessObserver;

            parameters.ScreenTitle = Translator.Text("ScreenTitle");
            string defaultInstruction;
            // The mandatory flag sets both the minimum length (1 or 0) and the generic instruction
            // text.
            if (observer.StateMachine.StateContext.StatusCommentMandatory)
            {
                parameters.MinLength = 1;
                defaultInstruction = Translator.Text("CommentInstructionMandatory");
            }
            else
            {
                parameters.MinLength = 0;
                defaultInstruction = Translator.Text("CommentInstructionOptional");
            }
            // Prefers the newly selected status; a translation keyed by its StatusCodeID replaces
            // the generic instruction when one exists.
            var code = observer.NewlySelectedStatus ?? observer.CurrentDefaultStatus;
            defaultInstruction = Translator.Translate(code.StatusCodeID, defaultInstruction);
            parameters.CommentInstruction = defaultInstruction;
            parameters.ErrorMessage = Translator.Text("ErrorMessage");
            parameters.CommentTitle = observer.StateMachine.StateContext.CodeBeingApplied.LongText;
            WorkflowResult = new WorkflowResults(ProcessResults.Progress, 0);
        }
    }

    public class IH_SetComment : SimpleProcessControlLogic
    {
        public override void Run()
        {
            var observer = Observer as IItemScanningProcessObserver;
            var parameters = Observer as IEnterCommentParams;

            // Stores the entered comment in the state context for later steps to pick up.
            observer.StateMachine.DeferredResult = 0;
            observer.StateMachine.StateContext.EnteredComment = parameters.EnteredComment;

            WorkflowResult = new WorkflowResults(ProcessResults.Progress, 0);
        }
    }
}
