/*
 * Runs the task-list step that starts a selected task, and holds static launchers that each run
 * one kind of job task as a nested workflow. Run asks the observer's task selection handler
 * whether the task may start and picks a branch result. Each launcher builds its task controller
 * and passes it with the job controller to CheckCanRunWorkflow. It calls ProcessFlow only when
 * that check allows it, then returns true when the task's WorkFlowResult matches the completion
 * value that launcher checks, StandardFlowComplete for some and Done for others.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Xml;
using System.Windows.Forms;

using Evvinia.Controls;
using Evvinia.CEApp.Processes.LoadCheck;
using Evvinia.CEApp.Processes.Unload;
using Evvinia.CEApp.Processes.ItemHandling;
using Evvinia.EPOD.Processes.SignatureCapture;
using Evvinia.EPOD.Processes.UpdateStatus;
using Evvinia.EPOD.Processes.MenuItemShortcut;
using Evvinia.CEApp.ProcessControl;
using Evvinia.CEApp.Language;
using Evvinia.CEApp.Process;
using Evvinia.CEApp.Forms;
using Evvinia.CEApp.Menu;
using Evvinia.Utils;

using BraneRio;
using IM2.EPOD.Resources;

namespace Evvinia.CEApp.Processes
{
	public class TaskSelected : SimpleProcessControlLogic
	{
		/// <summary>
		/// The result is 17 when the start request is refused, 37 on starting a task whose
		/// additional information is not yet viewed, and 27 otherwise. The explicit cast throws if
		/// the observer does not implement ITaskListProcessObserver.
		/// </summary>
		public override void Run()
		{
			ITaskListProcessObserver observer = (ITaskListProcessObserver)this.Observer;

			if (observer.TaskSelectionHandler.HandleTaskStartRequest(observer.TaskToRun, observer.MTaskCollection, observer))
            {
				// See if we need to show the task additional info first
                if (observer.TaskToRun.HasAdditionalTaskInformation &&
                    !observer.IsAdditionalInfoViewed(observer.TaskToRun.InternalTaskID))
                {
					// Record that the information has now been viewed
					observer.RecordAdditionalInfoViewed(observer.TaskToRun.InternalTaskID);

					// The task is marked as viewed before the 37 branch goes on to show its
					// information.
					this.WorkflowResult = new WorkflowResults(ProcessResults.Active, 37);
                }
				else
				{
					// No additional information to be seen for task - just start it
					this.WorkflowResult = new WorkflowResults(ProcessResults.Active, 27);
				}
            }
			else
			{
				// Start task cancelled/not allowed
				this.WorkflowResult = new WorkflowResults(ProcessResults.Active, 17);
			}
		}


        /// <summary>
        /// Applies the read-only rule. A writable job always allows the run and leaves the task's
        /// read-only flag as it was. A read-only job makes the task read-only when the task
        /// supports that mode; otherwise the run is refused and false is returned.
        /// </summary>
        public static bool CheckCanRunWorkflow(TaskProcessControllerBase taskController, JobProcessControllerBase jobController)
        {
            bool canRunWorkflow = true;
            // The link to the job controller is set on every path, including when the run is
            // refused.
            taskController.SetJobProcessController(jobController);

            // Check whether the task is readonly (job readonly overrides task)
            if (jobController.IsReadOnly)
            {
                if (taskController.ReadOnlyModeSupported)
                {
                    taskController.IsReadOnly = jobController.IsReadOnly;
                }
                else
                {
                    canRunWorkflow = false;
                }
            }

            return canRunWorkflow;
        }

		/// <summary>
		/// Creates the job start controller by its full type name through FactoryX. When the
		/// read-only check refuses, ProcessFlow is skipped and the return value comes from the
		/// controller's WorkFlowResult as it stands without a run.
		/// </summary>
		public static bool JobStartTask(JobProcessControllerBase jobController)
		{
			TaskProcessControllerBase startJobTask = FactoryX.CreateFromName("Evvinia.CEApp.Processes.JobStartTaskProcess") as TaskProcessControllerBase;

			if (CheckCanRunWorkflow(startJobTask, jobController))
			{
				startJobTask.ProcessFlow();
			}

			// Return whether the workflow completed normally (TRUE) or was cancelled (FALSE)
			return (startJobTask.WorkFlowResult == ProcessResults.StandardFlowComplete);
		}

		/// <summary>
		/// Same pattern as JobStartTask, for the controller created from the
		/// ValidateLocationProcess type name.
		/// </summary>
		public static bool ConfirmLocationTask(JobProcessControllerBase jobController)
		{
			TaskProcessControllerBase validateLocationTask = FactoryX.CreateFromName("Evvinia.CEApp.Processes.ValidateLocationProcess") as TaskProcessControllerBase;

			if (CheckCanRunWorkflow(validateLocationTask, jobController))
			{
				validateLocationTask.ProcessFlow();
			}

			// Return whether the workflow completed normally (TRUE) or was cancelled (FALSE)
			return (validateLocationTask.WorkFlowResult == ProcessResults.StandardFlowComplete);
		}

		/// <summary>
		/// Same pattern as JobStartTask, for the controller created from the ScanVehicleProcess
		/// type name.
		/// </summary>
		public static bool ScanVehicleTask(JobProcessControllerBase jobController)
		{
			TaskProcessControllerBase scanVehicleTask = FactoryX.CreateFromName("Evvinia.CEApp.Processes.ScanVehicleProcess") as TaskProcessControllerBase;

			if (CheckCanRunWorkflow(scanVehicleTask, jobController))
			{
				scanVehicleTask.ProcessFlow();
			}

			// Return whether the workflow completed normally (TRUE) or was cancelled (FALSE)
			return (scanVehicleTask.WorkFlowResult == ProcessResults.StandardFlowComplete);
		}

		/// <summary>
		/// Shared body of the collection, delivery and transfer launchers. taskClassName is the
		/// fallback translation key and is also passed to CustomiseItemHandlingProcess.
		/// secondStatusPrompt, when it has a value, overrides the task type's own
		/// PromptForSecondStatus. Success here means WorkFlowResult equals Done.
		/// </summary>
		private static bool ItemHandlingTask(JobProcessControllerBase jobController, string taskClassName, bool? secondStatusPrompt)
		{
			ItemHandlingProcess ihTask = new ItemHandlingProcess();

			if (CheckCanRunWorkflow(ihTask, jobController))
			{
				ITranslator translator = TranslatorFactory.ForName("ItemHandling");

				// Each text is looked up first under the selected task's type.
				string itemHandlingTitle = translator.TextWithParent(ihTask.SelectedTask.TaskType, "ItemHandlingTitle");
				string statusTitle = translator.TextWithParent(ihTask.SelectedTask.TaskType, "StatusTitle");
				string statusHelpText = translator.TextWithParent(ihTask.SelectedTask.TaskType, "StatusHelpText");

                // An empty lookup falls back to the same key under taskClassName, so a collection
                // with no type-specific ItemHandlingTitle gets the COLLECTION one. Each of the
                // three texts falls back on its own.
                if (itemHandlingTitle == "")
                {
                    itemHandlingTitle = translator.TextWithParent(taskClassName, "ItemHandlingTitle");
                }

                if (statusTitle == "")
                {
                    statusTitle = translator.TextWithParent(taskClassName, "StatusTitle");
                }

                if (statusHelpText == "")
                {
                    statusHelpText = translator.TextWithParent(taskClassName, "StatusHelpText");
                }

				// A null prompt defers to the task type entity. CollectionTaskNSS passes false, so
				// displaySecondStatus is false, and TransferOnTask passes true, so it is true.
				bool displaySecondStatus = (secondStatusPrompt.HasValue) ? secondStatusPrompt.Value : ihTask.SelectedTask.TaskTypeEntity.PromptForSecondStatus;
				// The titles and second-status setting are applied before ProcessFlow is called.
				ihTask.CustomiseItemHandlingProcess(taskClassName, itemHandlingTitle, statusTitle, statusHelpText, displaySecondStatus);
				ihTask.ProcessFlow();
			}

			// Return whether the workflow completed normally (TRUE) or was cancelled (FALSE)
			return (ihTask.WorkFlowResult == ProcessResults.Done);
		}

		/// <summary>
		/// The plain collection and delivery launchers leave the second-status choice to the task
		/// type, and their NSS versions force it off.
		/// </summary>
		public static bool CollectionTask(JobProcessControllerBase jobController)
		{
			return ItemHandlingTask(jobController, "COLLECTION", null);
		}

		public static bool CollectionTaskNSS(JobProcessControllerBase jobController)
		{
			return ItemHandlingTask(jobController, "COLLECTION", false);
		}

		public static bool DeliveryTask(JobProcessControllerBase jobController)
		{
			return ItemHandlingTask(jobController, "DELIVERY", null);
		}

		public static bool DeliveryTaskNSS(JobProcessControllerBase jobController)
		{
			return ItemHandlingTask(jobController, "DELIVERY", false);
		}

		/// <summary>
		/// Both transfer launchers force the second-status prompt on.
		/// </summary>
		public static bool TransferOnTask(JobProcessControllerBase jobController)
		{
			return ItemHandlingTask(jobController, "TRANSFERON", true);
		}

		public static bool TransferOffTask(JobProcessControllerBase jobController)
		{
			return ItemHandlingTask(jobController, "TRANSFEROFF", true);
		}

		/// <summary>
		/// The print process is initialised only after the read-only check passes, right before its
		/// flow runs. Success is StandardFlowComplete.
		/// </summary>
		public static bool PrintTask(JobProcessControllerBase jobController)
		{
			StandardPrintProcess printTask = new StandardPrintProcess();

			if (CheckCanRunWorkflow(printTask, jobController))
			{
				printTask.InitialisePrintProcess();
				printTask.ProcessFlow();
			}

			// Return whether the workflow completed normally (TRUE) or was cancelled (FALSE)
			return (printTask.WorkFlowResult == ProcessResults.StandardFlowComplete);
		}

		/// <summary>
		/// Configures a signature capture process before running it: the applicable job and task
		/// types, the screen titles, an activity summary built from the results of every task in
		/// the job, and the signature and name rules.
		/// </summary>
		public static bool SignatureCaptureTask(JobProcessControllerBase jobController)
		{
			SignatureCaptureProcess sigCaptureTask = new SignatureCaptureProcess();

			if (CheckCanRunWorkflow(sigCaptureTask, jobController))
			{
				// Custom process task-based configuration
				ISignatureCaptureProcessObserver observer = sigCaptureTask;

				ITranslator translator = TranslatorFactory.ForName("IH_SetupSignatureCapture");

				observer.ApplicableJobType = jobController.JobInfo.JobType;
				// The task type is fixed to SCT and the status function to task status for every
				// job.
				observer.ApplicableTaskType = "SCT";
				observer.ApplicableStatusFunction = ApplicableFunctions.TaskStatus;

				observer.SignatureScreenTitle = translator.Text("SignatureScreenTitle_EndCapture");
				observer.NameScreenTitle = translator.Text("NameScreenTitle_EndCapture");

				// Customise the text and summary information
				IEnumerable<string> taskResults = from task in jobController.MTaskCollection
												  select task.LatestResultSummary;

				// Tasks without a LatestResultSummary are dropped before XML parsing. Both queries
				// are deferred and are enumerated inside GetTaskItemSummaries.
				IEnumerable<string> taskSummaries = from summary in taskResults
													where (summary != null)
													select summary;
					
				// First holds quantities per group and subsection, and Second holds quantities per
				// item status category.
				Pair<IDictionary<string, IDictionary<string, int>>, IDictionary<string, int>> taskItemSummaries = GetTaskItemSummaries(taskSummaries);
				IDictionary<string, IDictionary<string, int>> summaryList = taskItemSummaries.First;
				IDictionary<string, int> totalsList = taskItemSummaries.Second;

				// If any there are task item summaries then display them
				const int MaxNumWhenDisplayedOnOneLine = 2;

				// detailedView stays false only in the empty case and in the compact single-group
				// case.
				bool detailedView = false;
				IEnumerable<string> activitySummary;

				// With no countable summary entries, the activity summary is the single EmptyTotal
				// text.
				if (summaryList.Count == 0) 
				{
					// No item summary information - just display an empty total
					activitySummary = new string[] { translator.Text("EmptyTotal") };
				} 
				else 
				{
					if (summaryList.Count == 1) 
                    {
						// Only one subsection - get it
						KeyValuePair<string, IDictionary<string, int>> summaryForSingleSubSection = summaryList.Single();

						// A single group with at most two subsections gets one line per entry,
						// quantity first, so {"T Boxes": 5} gives "5 T Boxes". Three or more
						// subsections switch to the detailed category totals.
						if (summaryForSingleSubSection.Value.Count() <= MaxNumWhenDisplayedOnOneLine) 
                        {
							IDictionary<string, int> itemSummaryData = summaryList.Single().Value;

							// The query is deferred, so it is evaluated each time the observer's
							// ActivitySummary is enumerated.
							activitySummary = from items in itemSummaryData
											  select string.Format("{0} {1}", items.Value, items.Key);
						} 
						else 
                        {
							// More than two entries for this group - list one per line
							detailedView = true;

							// Detailed lines use the category totals, not the group data. They are
							// ordered by category key and formatted with the DetailedTotal text as
							// quantity, then category.
							activitySummary = from actionQty in totalsList.OrderBy(k => k.Key)
											  select string.Format(translator.Text("DetailedTotal"), actionQty.Value, actionQty.Key);
						}
					} 
					else 
                    {
						// Multiple subsections - always display detailed info
						detailedView = true;

						// Two or more groups always use the same detailed category lines.
						activitySummary = from actionQty in totalsList.OrderBy(k => k.Key)
										  select string.Format(translator.Text("DetailedTotal"), actionQty.Value, actionQty.Key);
					}
				}

				// Load information into the observer for the signature capture form
				observer.ActivitySummary = activitySummary;
				// The per-group data is passed on even when the compact or empty summary is shown.
				observer.DetailedSummary = summaryList;
				observer.DetailedView = detailedView;

				observer.SignatureInstruction = translator.Text("SignatureInstruction");
				observer.PostSignatureInstruction = translator.Text("PostSignatureInstruction");
				// Only an exact "Y" makes the signature mandatory, and any other value leaves it
				// optional.
				observer.MandatorySignature = (jobController.JobInfo.SignatureRequired == "Y");
				observer.MandatorySignatureError = translator.Text("MandatorySignatureError");
				// Name entry takes the opposite setting: it is optional when the signature is
				// mandatory and mandatory when it is not.
				observer.MandatoryName = observer.MandatorySignature ? SigNameEntry.Optional : SigNameEntry.Mandatory;
				observer.MandatoryNameError = translator.Text("MandatoryNameError");

				sigCaptureTask.SiteID = "";
				
				// The flow runs only after all the observer fields above are set.
				sigCaptureTask.ProcessFlow();
			}

			// Return whether the workflow completed normally (TRUE) or was cancelled (FALSE)
			return (sigCaptureTask.WorkFlowResult == ProcessResults.StandardFlowComplete);
		}

		/// <summary>
		/// Parses each task result summary as XML and adds up the quantities of done summary
		/// entries two ways: per group and subsection, and per item status category. Both maps are
		/// returned in a Pair.
		/// </summary>
		private static Pair<IDictionary<string, IDictionary<string, int>>, IDictionary<string, int>> GetTaskItemSummaries(IEnumerable<string> taskSummaries)
		{
			// Obtain all action status definitions
			CategoryList itemStatusInfo = CodesLoader.Categories(ApplicableFunctions.ItemStatus);

			// The += below relies on missing keys being filled on first access, with the outer map
			// supplying a new inner DefaultingDictionary for each new group.
			DefaultingDictionary<string, IDictionary<string, int>> mapGroupToSubsectionActionTotals = new DefaultingDictionary<string, IDictionary<string, int>>(delegate { return new DefaultingDictionary<string, int>(); });
			DefaultingDictionary<string, int> categoryTotals = new DefaultingDictionary<string, int>();

			// Each string is parsed on its own, and malformed XML makes LoadXml throw.
			foreach (string taskSummary in taskSummaries)
			{
				XmlDocument xmlDoc = new XmlDocument();
				// A null resolver stops external DTDs and entities from being fetched while
				// loading.
				xmlDoc.XmlResolver = null;
				xmlDoc.LoadXml(taskSummary);

				// for each &lt;summary&gt; element
				foreach (XmlElement summaryElement in xmlDoc.SelectNodes("/result/summary[@qty and @type and @codetext and @status and @done = 'true']"))
				{						
					// The XPath keeps only summary children of the root result element that carry
					// qty, type, codetext and status and have done='true', so these attribute
					// reads find their attributes. A non-numeric qty makes Convert.ToInt32 throw.
					int summaryQty = Convert.ToInt32(summaryElement.Attributes["qty"].Value);
					string description = summaryElement.Attributes["codetext"].Value;

					// Zero and negative quantities are left out of both totals.
					if (summaryQty > 0) 
					{
                        // GetAttribute returns an empty string when group is absent, so ungrouped
                        // entries share the "" group.
                        string group = summaryElement.GetAttribute("group");
                        // The subsection key is type then code text, so type T with codetext Boxes
                        // gives "T Boxes". Equal keys in one group add up, so quantities 2 and 3
                        // give 5.
                        string subsection = string.Format("{0} {1}", summaryElement.Attributes["type"].Value, description);

						mapGroupToSubsectionActionTotals[group][subsection] += summaryQty;

						string actionStatusCode = summaryElement.Attributes["status"].Value;
						Code itemCode = itemStatusInfo.Code(actionStatusCode);
						
						// A status code missing from the item status list still counts in the
						// group totals but adds nothing to the category totals.
						if(itemCode != null) 
						{
							// Categories are keyed by their long text, which the detailed lines
							// print.
							string categoryID = itemCode.Category.LongText;
							categoryTotals[categoryID] += summaryQty;
						}
					}
				}
			}

			return new Pair<IDictionary<string, IDictionary<string, int>>, IDictionary<string, int>>(mapGroupToSubsectionActionTotals, categoryTotals);
		}

		/// <summary>
		/// Runs the questionnaire controller created by type name. Success here is Done, not
		/// StandardFlowComplete.
		/// </summary>
		public static bool QuestionnaireTask(JobProcessControllerBase jobController)
		{
			TaskProcessControllerBase questionnaireTask = FactoryX.CreateFromName("Evvinia.CEApp.Processes.StandardQuestionnaireTaskProcess") as TaskProcessControllerBase;

			if (CheckCanRunWorkflow(questionnaireTask, jobController))
			{
				questionnaireTask.ProcessFlow();
			}

			// Return whether the workflow completed normally (TRUE) or was cancelled (FALSE)
			return (questionnaireTask.WorkFlowResult == ProcessResults.Done);
		}

		/// <summary>
		/// LoadCheck, Unload and UnloadUndelivered construct their controllers directly and count
		/// Done as success.
		/// </summary>
		public static bool LoadCheck(JobProcessControllerBase jobController)
		{
			LoadCheckTaskProcess loadCheckTask = new LoadCheckTaskProcess();

			if (CheckCanRunWorkflow(loadCheckTask, jobController))
			{
				loadCheckTask.ProcessFlow();
			}

			// Return whether the workflow completed normally (TRUE) or was cancelled (FALSE)
			return (loadCheckTask.WorkFlowResult == ProcessResults.Done);
		}

		public static bool Unload(JobProcessControllerBase jobController)
		{
			UnloadTaskProcess unloadTask = new UnloadTaskProcess();

			if (CheckCanRunWorkflow(unloadTask, jobController))
			{
				unloadTask.ProcessFlow();
			}

			// Return whether the workflow completed normally (TRUE) or was cancelled (FALSE)
			return (unloadTask.WorkFlowResult == ProcessResults.Done);
		}

		public static bool UnloadUndelivered(JobProcessControllerBase jobController)
		{
			UnloadUndeliveredTaskProcess unloadTask = new UnloadUndeliveredTaskProcess();

			if (CheckCanRunWorkflow(unloadTask, jobController))
			{
				unloadTask.ProcessFlow();
			}

			// Return whether the workflow completed normally (TRUE) or was cancelled (FALSE)
			return (unloadTask.WorkFlowResult == ProcessResults.Done);
		}
		
		/// <summary>
		/// UpdateStatus and MenuItemShortcut count StandardFlowComplete as success.
		/// </summary>
		public static bool UpdateStatus(JobProcessControllerBase jobController)
		{
			UpdateStatusTaskProcess updateStatus = new UpdateStatusTaskProcess();
			
			if (CheckCanRunWorkflow(updateStatus, jobController))
			{
				updateStatus.ProcessFlow();
			}
			
			// Return whether the workflow completed normally (TRUE) or was cancelled (FALSE)
			return (updateStatus.WorkFlowResult == ProcessResults.StandardFlowComplete);
		}
				
		public static bool MenuItemShortcut(JobProcessControllerBase jobController)
		{
			MenuItemShortcutTaskProcess menuItemShortcut = new MenuItemShortcutTaskProcess();
			
			if (CheckCanRunWorkflow(menuItemShortcut, jobController))
			{
				menuItemShortcut.ProcessFlow();
			}
			
			// Return whether the workflow completed normally (TRUE) or was cancelled (FALSE)
			return (menuItemShortcut.WorkFlowResult == ProcessResults.StandardFlowComplete);
		}
	}
}
