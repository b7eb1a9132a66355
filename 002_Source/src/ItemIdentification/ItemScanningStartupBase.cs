/*
 * Prepares the shared item-scanning observer before a scanning screen opens. Run takes the
 * observer from the base class and fills in the job and task context and the status category list.
 * It then lets a subclass supply the persister, extra item options, item calculator and any
 * further settings, computes the items, and checks that the default Done status fits every item
 * type. The protected properties give subclasses the state that Run gathers. Order matters: the
 * category list must exist before any Code lookup, and the items must be calculated before the
 * Done-status check, which scans them.
 */
using System.Linq;
using Evvinia.CEApp.Language;
using Evvinia.CEApp.Menu;
using Evvinia.CEApp.ProcessControl;
using Evvinia.CEApp.ProcessControl.ProcessControllerBases;
using Evvinia.CEApp.Synchronisation;
using log4net;
using BraneRio;
using System.Linq.Expressions;

namespace Evvinia.CEApp.Processes.ItemIdentification
{
    /// <summary>
    /// Base class for ALL ItemScanningProcesses which are configured as part of a JobController Workflow.
    /// </summary>
    public abstract partial class ItemScanningStartupBase : SimpleProcessControlLogic
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(ItemScanningStartupBase));

        /// <summary>
        /// Immutable pair of long and short text, because the setters are private and are only
        /// called from the constructor. Empty holds two empty strings.
        /// </summary>
        public class DescriptionData
        {
            public static readonly DescriptionData Empty = new DescriptionData("", "");

            private string longText;
            private string shortText;

            public DescriptionData(string longText, string shortText)
            {
                LongText = longText;
                ShortText = shortText;
            }

            public string LongText
            {
                get { return longText; }
                private set { longText = value; }
            }

            public string ShortText
            {
                get { return shortText; }
                private set { shortText = value; }
            }
        }

        /// <summary>
        /// Assigned in Run with an as-cast, so it is null when the observer is not a task observer.
        /// That null selects the ad hoc branches in Run and in PopulateCategoryAndCodeSelection.
        /// </summary>
        private ITaskProcessObserver taskController;

        /// <summary>
        /// Observer/Interface pair used to display results,
        /// and coordinate between UI and 'back end'.
        /// Set by Run.
        /// </summary>
        private IItemScanningProcessObserver itemScanningProcessObserver;

        /// <summary>
        /// The currently selected Language.
        /// Set by Run.
        /// </summary>
        private string langID;

        private CategoryList categoryList;
        
        /// <summary>
        /// Sets up the Valid Data Items (if necessary) and Status Categories which apply currently.
        /// </summary>
        public override void Run()
        {
            // Hard cast: the observer must implement IItemScanningProcessObserver or Run throws.
            // Task support is optional and is taken with the as-cast below.
            itemScanningProcessObserver = (IItemScanningProcessObserver)base.Observer;
            taskController = base.Observer as ITaskProcessObserver;

            langID = Program.BaseConfig.ActiveSettings.DefaultLanguageCode;

            // Must run before any categoryList.Code call below, because it is what assigns
            // categoryList.
            PopulateCategoryAndCodeSelection();

            //-- Set the Item Scanning details only
            itemScanningProcessObserver.TaskDirection = TaskDirectionType;
            itemScanningProcessObserver.AdditionalItems = CreateAdditionalItemOptions();

            //-- Apply subclass functionality
            PerformAdditionalConfig();

            // These task-level values are set after PerformAdditionalConfig, so they replace
            // anything a subclass assigned to the same properties. Without a task, Enter-as-scan
            // is disabled and the all-items options use their parameterless constructor.
            if (taskController != null)
            {
                itemScanningProcessObserver.TaskGroup = taskController.SelectedTask.FullLongTaskType;
                itemScanningProcessObserver.TaskSize = taskController.SelectedTask.TaskSize;
                //-- Set the values which include potentially Task level info
                itemScanningProcessObserver.DisableEnterAsScan = taskController.SelectedTask.DisableEnterAsScan;
                itemScanningProcessObserver.SetStatusForAllItemsOptions = new SetStatusForAllItemsOptions(itemScanningProcessObserver.TaskClassName, taskController.SelectedTask);
            }
            else
            {
                itemScanningProcessObserver.DisableEnterAsScan = true;
                itemScanningProcessObserver.SetStatusForAllItemsOptions = new SetStatusForAllItemsOptions();
            }

            itemScanningProcessObserver.Persister = CreatePersister();
            // Null when no Pend code exists for this status function, job type and task type.
            itemScanningProcessObserver.DefaultPendingStatus = categoryList.Code(DefaultCodes.Pend);

            // The same user message is shown whether the Pending code is missing or the
            // Done-status check fails.
            const UserErrorMessages noPendErrorMessage = UserErrorMessages.EvtJmDependencyNotMet;

            if (itemScanningProcessObserver.DefaultPendingStatus == null)
            {
                Log.ErrorFormat("No default Pending code for Job=[{0}], Task=[{1}].  Cannot proceed with item identification.", itemScanningProcessObserver.ApplicableJobType, itemScanningProcessObserver.ApplicableTaskType);
                ((IMessageProcessObserver)Observer).UserErrorMessage = noPendErrorMessage;
                // Ends on branch 1 rather than a failure result, so the workflow follows whatever
                // is wired to index 1. The items are never calculated on this path.
                WorkflowResult = new WorkflowResults(ProcessResults.CompletedSuccessfully, 1);
                return;
            }

            // Wrapped in a debug timer. It must run before CheckDefaultStatusCompatibility,
            // because that check reads the DataCollection this step fills.
            Logging.ElapsedTimer.TimeIfDebug("TASKTIME Calculate", PopulateItemsAndIdentifiers);

            itemScanningProcessObserver.CurrentDefaultStatus = categoryList.Code(DefaultCodes.Done);

            // A missing Done code, or an item type it does not apply to, ends on branch 1 just
            // like the missing Pending code above.
            if (!CheckDefaultStatusCompatibility())
            {
                ((IMessageProcessObserver)Observer).UserErrorMessage = noPendErrorMessage;
                WorkflowResult = new WorkflowResults(ProcessResults.CompletedSuccessfully, 1);
                return;
            }

            // Subclass hook; it is reached only after both default-status checks pass, just before
            // branch 0 is set.
            RaiseStartedEvent();

            WorkflowResult = new WorkflowResults(ProcessResults.CompletedSuccessfully, 0);
        }

        /// <summary>
        /// Sets up the Item Scanning Context and the categories/statuses which apply currently.
        /// </summary>
        private void PopulateCategoryAndCodeSelection()
        {
            // Set first, because the category lookup at the end of this method reads the function
            // back from the observer.
            itemScanningProcessObserver.ApplicableStatusFunction = ApplicableStatusFunction;

            if (taskController != null)
            {
                // Ties the scanning to the selected job and task by their internal IDs.
                itemScanningProcessObserver.ItemScanningContext = new Context
                {
                    { "InternalJobID", taskController.JobController.JobInfo.InternalJobID },
                    { "InternalTaskID", taskController.SelectedTask.InternalTaskID }
                };

                itemScanningProcessObserver.ApplicableJobType = taskController.JobController.JobInfo.JobType;
                itemScanningProcessObserver.ApplicableTaskType = taskController.SelectedTask.TaskType;
            }
            else
            {
                // Ad hoc scanning has no task, so it uses an inferred context and the AdHoc job
                // and task types, which are null unless a subclass overrides them.
                itemScanningProcessObserver.ItemScanningContext = Context.Inferred;
                itemScanningProcessObserver.ApplicableJobType = AdHocJobType;
                itemScanningProcessObserver.ApplicableTaskType = AdHocTaskType;
            }
            // The category list is keyed by the same function, job type and task type recorded on
            // the observer. Later default-code lookups depend on it.
            this.categoryList = CodesLoader.Categories(itemScanningProcessObserver.ApplicableStatusFunction, itemScanningProcessObserver.ApplicableJobType, itemScanningProcessObserver.ApplicableTaskType);
        }

        protected abstract IItemScanningPersister CreatePersister();

        protected abstract AdditionalItemOptions CreateAdditionalItemOptions();

        protected abstract string TaskDirectionType { get; }

        /// <summary>
        /// Job and task type whose categories and statuses apply when the scanning runs outside a task (ad hoc);
        /// none by default.
        /// </summary>
        protected virtual string AdHocJobType
        {
            get { return null; }
        }

        protected virtual string AdHocTaskType
        {
            get { return null; }
        }

        protected abstract ApplicableFunctions ApplicableStatusFunction { get; }

        /// <summary>
        /// Run passes the observer's IsReadOnly flag, so a subclass can choose a different
        /// calculator for viewing than for editing.
        /// </summary>
        protected abstract ItemCalculatorBase CreateItemCalculator(bool readOnly);

        protected ITaskProcessObserver TaskController
        {
            get { return taskController; }
            private set { taskController = value; }
        }

        protected IItemScanningProcessObserver ItemScanningProcessObserver
        {
            get { return itemScanningProcessObserver; }
            private set { itemScanningProcessObserver = value; }
        }

        protected string LangID
        {
            get { return langID; }
            private set { langID = value; }
        }

        protected CategoryList CategoryList
        {
            get { return categoryList; }
            private set { categoryList = value; }
        }

        /// <summary>
        /// Empty by default; Run calls it only on success.
        /// </summary>
        protected virtual void RaiseStartedEvent()
        {
        }

        /// <summary>
        /// Returns true at once in read-only mode. Otherwise it fails when there is no Done code,
        /// or when any item type in DataCollection is not covered by it. Example: items of types A,
        /// A and B give the distinct types A and B. If Done applies only to A, the offending list
        /// is [B], "…Item Types: B" is logged and the method returns false.
        /// </summary>
        private bool CheckDefaultStatusCompatibility()
        {
            if (itemScanningProcessObserver.IsReadOnly)
            {
                return true;
            }

            Code defaultStatus =  itemScanningProcessObserver.CurrentDefaultStatus;
            if (defaultStatus == null)
            {
                Log.ErrorFormat("No default Done code for Job=[{0}], Task=[{1}].", itemScanningProcessObserver.ApplicableJobType, itemScanningProcessObserver.ApplicableTaskType);
                return false;
            }

            // Distinct, so each item type is tested and logged only once, however many items share
            // it.
            var offendingItemTypes = itemScanningProcessObserver.DataCollection.Select(i => i.ItemType)
                .Distinct()
                .Where(type => !defaultStatus.AppliesToItemType(type))
                .ToArray();

            if (offendingItemTypes.Any())
            {
                Log.ErrorFormat("Default Status {0} does not apply to all Item Types: {1}", defaultStatus, string.Join(",", offendingItemTypes));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Empty by default. Run calls it after the task direction and additional options are set,
        /// but before the task-level values.
        /// </summary>
        protected virtual void PerformAdditionalConfig()
        {
        }

        #region Item & ItemCodes

        private void PopulateItemsAndIdentifiers()
        {
            // The same read-only flag goes both to the subclass factory and to Calculate.
            ItemCalculatorBase itemCalculator = CreateItemCalculator(base.Observer.IsReadOnly);
            ItemCalculatorResults results = itemCalculator.Calculate(TaskController, itemScanningProcessObserver, CategoryList, base.Observer.IsReadOnly);
            // Replaces the observer's items and identifier types with the calculator's output,
            // which the Done-status check then reads.
            itemScanningProcessObserver.DataCollection = results.Items;
            itemScanningProcessObserver.IdentifierTypes = results.IdentifierTypes;
        }
        
        #endregion
    }
}
