/*
 * Decides whether a selected task may be opened and in which mode, showing notices or confirmation
 * prompts along the way. HandleTaskStartRequest sets the task record's ReadOnly flag and takes one
 * of three paths. A completed job or task opens read-only. A job not yet arrived at also opens
 * read-only. Otherwise the task is editable once TaskStartPrerequisites passes its configured
 * rules and, if the job has not started, the user accepts the earlier-job or early-start warning.
 * A fresh RequestData per request records whether a job-start prompt was already shown, so at most
 * one appears.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using Evvinia.CEApp.Processes;
using Evvinia.CEApp.Menu;
using Evvinia.Controls;
using EntitySpaces.Interfaces;

using Evvinia.CEApp.Forms;
using Evvinia.Utils;
using Evvinia.EPOD.Events;
using Evvinia.CEApp.AppWide;
using Evvinia.CEApp.Processes.ItemIdentification;
using Evvinia.CEApp.TaskViewControllers;
using Evvinia.CEApp.ProcessControl;
using Evvinia.CEApp.Language;
using Evvinia.CEApp.ProcessControl.ProcessControllerBases;
using BraneRio;

namespace Evvinia.CEApp.ProcessControl.ProcessControllerBases
{
    public class TaskSelectionHandler
    {
        readonly Processes.JobProcessControllerBase jobController;
        readonly ConfigurationLoader configurationLoader;
        readonly TaskStartPrerequisites taskStartPrerequisites;
        /// <summary>
        /// Set once the not-arrived notice has been shown, so later requests on this handler skip
        /// it.
        /// </summary>
        bool alreadyShownNotYetArrived;

        internal TaskSelectionHandler(ConfigurationLoader configurationLoader, Processes.JobProcessControllerBase jobController, TaskStartPrerequisites taskStartPrerequisites)
        {
            this.configurationLoader = configurationLoader;
            this.jobController = jobController;
            this.taskStartPrerequisites = taskStartPrerequisites;
        }

        /// <summary>
        /// Returns true when the task may be opened. Example: a job that is complete but retrying,
        /// a task that is not complete, arrival recorded and the job started means the task is
        /// editable, subject only to prerequisites.
        /// </summary>
        public bool HandleTaskStartRequest(MTaskData taskData, MTaskDataCollection taskCollection, ITaskListProcessObserver taskListProcessObserver)
        {
            RequestData data = new RequestData { TaskRecord = taskData, TaskCollection = taskCollection };
            bool result;
            // A complete job that is being retried still allows editing, unless this task itself
            // is complete.
            if ((jobController.JobAPI.IsJobComplete && !jobController.JobAPI.JobRetrying) || IsTaskComplete(data.TaskRecord))
            {
                data.TaskRecord.ReadOnly = true;
                result = CanShowCompletedTask(data);
            }
            else if (!jobController.JobAPI.ArrivedAtJob)
            {
                data.TaskRecord.ReadOnly = true;
                result = TellUserNotArrived(data);
            }
            else
            {
                data.TaskRecord.ReadOnly = false;
                result = CheckPrerequisites(data);
                if (result && !jobController.JobAPI.IsJobStarted)
                {
                    result = AskUserAboutJobStart(data);
                }
            }
            return result;
        }

        /// <summary>
        /// The start-time check runs only if the earlier-jobs check passed without prompting, so
        /// the user answers at most one job-start question.
        /// </summary>
        bool AskUserAboutJobStart(RequestData requestData)
        {
            requestData.PromptedForJobStart = false;
            bool result = CheckForEarlierJobs(requestData);
            if (result && !requestData.PromptedForJobStart)
                result = CheckJobStartTime(requestData);
            return result;
        }

        /// <summary>
        /// The arrival notice appears at most once per handler, and only when WarnWhenNotArrived is
        /// true, which is the default. The task then opens read-only if it supports that. Otherwise
        /// a refusal message is shown and false is returned.
        /// </summary>
        bool TellUserNotArrived(RequestData requestData)
        {
            if (!alreadyShownNotYetArrived)
            {
                alreadyShownNotYetArrived = true;
                if (configurationLoader.BoolConfigValue("WarnWhenNotArrived", true))
                {
                    var tci = UserErrorMessage.GetSimpleConfirmFormSettings(UserErrorMessages.ArrivedAtJob);
                    MessagePanel.Show(tci.ConfirmUIType, string.Format(tci.ConfirmText, tci.ConfirmText), tci.DefaultResult, tci.MenuItems);
                }
            }
            bool allowReadOnly = DoesTaskSupportReadOnly(requestData.TaskRecord);
            if (!allowReadOnly)
            {
                var tci = UserErrorMessage.GetSimpleConfirmFormSettings(UserErrorMessages.TaskNotAllowedWhenNotArrived);
                MessagePanel.Show(tci.ConfirmUIType, string.Format(tci.ConfirmText, tci.ConfirmText), tci.DefaultResult, tci.MenuItems);
            }
            return allowReadOnly;
        }

        /// <summary>
        /// Task types listed in RepeatTaskWarnings get their warning. Other tasks that cannot be
        /// read-only get a refusal message. In every case the result depends only on read-only
        /// support.
        /// </summary>
        bool CanShowCompletedTask(RequestData requestData)
        {
            bool allowReadOnly = DoesTaskSupportReadOnly(requestData.TaskRecord);
            UserErrorMessage.SimpleConfirmFormSettings formSettings = null;
            UserErrorMessages repeatMessage;
            if (RepeatTaskWarnings.TryGetValue(requestData.TaskRecord.TaskType, out repeatMessage))
                formSettings = UserErrorMessage.GetSimpleConfirmFormSettings(repeatMessage);
            else if (!allowReadOnly) 
                formSettings = UserErrorMessage.GetSimpleConfirmFormSettings(UserErrorMessages.NoAmendableTaskOnceJobComplete);
            if (formSettings != null)
                MessagePanel.Show(formSettings.ConfirmUIType, string.Format(formSettings.ConfirmText, formSettings.ConfirmText), formSettings.DefaultResult, formSettings.MenuItems);
            return allowReadOnly;
        }

        /// <summary>
        /// Tasks in category S and questionnaire tasks cannot be opened read-only.
        /// </summary>
        bool DoesTaskSupportReadOnly(MTaskData taskRecord)
        {
            return taskRecord.TaskTypeCategory != "S" && taskRecord.ClassName != "QuestionnaireTask";
        }

        /// <summary>
        /// A status counts as complete when its code has DONE or PERM behaviour but not PART. An
        /// unknown code counts as incomplete.
        /// </summary>
        bool IsTaskComplete(MTaskData taskRecord)
        {
            string status = taskRecord.CurrentTaskStatus;
            var codeInfo = CodesLoader.Code(status, ApplicableFunctions.TaskStatus);
            if (codeInfo != null)
            {
                if (codeInfo.HasAnyBehaviour("DONE", "PERM"))
                {
                    return !codeInfo.HasBehaviour("PART");
                }
            }
            return false;
        }

        /// <summary>
        /// A failure that comes with an empty message blocks the task without showing anything.
        /// </summary>
        bool CheckPrerequisites(RequestData requestData)
        {
            string failureMessage;
            bool canStart = taskStartPrerequisites.HavePrerequisitesBeenMet(requestData.TaskRecord, requestData.TaskCollection, out failureMessage);
            if (canStart == false && failureMessage != String.Empty)
            {
                var tci = UserErrorMessage.GetSimpleConfirmFormSettings(UserErrorMessages.PerformingTaskPrerequisitesNotMet);
                MessagePanel.Show(tci.ConfirmUIType, string.Format(tci.ConfirmText, failureMessage), tci.DefaultResult, tci.MenuItems);
            }
            return canStart;
        }

        /// <summary>
        /// When CheckForEarlierJobs is on, this walks JobStatusHelper.JobData in order and stops at
        /// the first job whose sequence is at or after the current job's. The first incomplete job
        /// met before that point prompts the user, and only Yes confirms. If either sequence is
        /// null, the loop cannot stop on sequence. Example: with current sequence 5 and jobs 3
        /// (Paused), 4 and 6, job 3 triggers the prompt.
        /// </summary>
        bool CheckForEarlierJobs(RequestData requestData)
        {
            bool jobStartConfirmed = true;
            if (configurationLoader.BoolConfigValue("CheckForEarlierJobs"))
            {
                decimal? previousJobSequence = jobController.JobData.JobSequence;
                foreach (UJobData previousJob in JobStatusHelper.JobData)
                {
                    decimal? currentJobSequence = previousJob.JobSequence;
                    if (currentJobSequence >= previousJobSequence && currentJobSequence != null && previousJobSequence != null)
                        break;
                    var acceptanceState = previousJob.CalculateAcceptanceState();
                    bool jobIsStillIncomplete = IncompleteJobStates.Contains(acceptanceState);
                    if (jobIsStillIncomplete)
                    {
                        var tci = UserErrorMessage.GetSimpleConfirmFormSettings(UserErrorMessages.JobsAreListedBeforeThisJob);
                        var result = MessagePanel.Show(tci.ConfirmUIType, tci.ConfirmText, tci.DefaultResult, tci.MenuItems);
                        jobStartConfirmed = result == System.Windows.Forms.DialogResult.Yes;
                        requestData.PromptedForJobStart = true;
                        break;
                    }
                }
            }
            return jobStartConfirmed;
        }

        /// <summary>
        /// Acceptance states that count as an unfinished earlier job.
        /// </summary>
        static readonly List<UJobData.AcceptanceState> IncompleteJobStates = new List<UJobData.AcceptanceState>()
		{
			UJobData.AcceptanceState.Acknowledged,
			UJobData.AcceptanceState.AcknowledgementRequired,
			UJobData.AcceptanceState.Pending,
			UJobData.AcceptanceState.HasStatus,
			UJobData.AcceptanceState.Paused,
		};

        /// <summary>
        /// Task types that show a repeat warning when opened after completion.
        /// </summary>
        static readonly IDictionary<string, UserErrorMessages> RepeatTaskWarnings = new Dictionary<string, UserErrorMessages>()
						{
							{"CLT", UserErrorMessages.WarnRepeatingCollection},
							{"SCT", UserErrorMessages.WarnRepeatingDelivery}
						};

        /// <summary>
        /// Prompts only when CheckFirstTaskStart is on and the current UTC time is before the job
        /// window start, which is formatted into the message; only Yes confirms.
        /// </summary>
        bool CheckJobStartTime(RequestData requestData)
        {
            bool jobStartConfirmed = true;
            if (configurationLoader.BoolConfigValue("CheckFirstTaskStart"))
            {
                if (jobController.JobData.JobWindowStart.HasValue && Clock.UtcNow < jobController.JobData.JobWindowStart)
                {
                    var tci = UserErrorMessage.GetSimpleConfirmFormSettings(UserErrorMessages.TaskStartsEarly);
                    string promptMessage = string.Format(tci.ConfirmText, jobController.JobData.JobWindowStart);
                    var result = MessagePanel.Show(tci.ConfirmUIType, promptMessage, tci.DefaultResult, tci.MenuItems);
                    jobStartConfirmed = result == System.Windows.Forms.DialogResult.Yes;
                    requestData.PromptedForJobStart = true;
                }
            }
            return jobStartConfirmed;
        }

        /// <summary>
        /// PromptedForJobStart links the two job-start checks within a single request.
        /// </summary>
        private class RequestData
        {
            internal bool PromptedForJobStart;
            internal MTaskData TaskRecord;
            internal MTaskDataCollection TaskCollection;
        }
    }

    /// <summary>
    /// Prerequisite rules built from a string handed to the base class. This class supplies the
    /// case selector, the named checks and the Task method used to test a task against the tasks
    /// before it.
    /// </summary>
    internal class TaskStartPrerequisites : EPODPrerequisitesBase<TaskStartPrerequisites.PrerequisiteData>
    {
        internal TaskStartPrerequisites(string preRequisites)
            : base(preRequisites)
        {
        }

        /// <summary>
        /// A case's rules apply when the case name equals the task's TaskType.
        /// </summary>
        protected override Predicate<PrerequisiteData> CasePredicate(string currentCase)
        {
            return pd => pd.Task.TaskType == currentCase;
        }

        /// <summary>
        /// Messages are translated each time this property is read. ImpliesJobStarted tests the
        /// task's own flag. PreviousTask requires the task immediately before this one, if there is
        /// one, to be complete.
        /// </summary>
        protected override IDictionary<string, Func<PrerequisiteData, bool?>> ThisFunctions
        {
            get
            {
                string messageImplies = Translator.Text("ThisImpliesJobStarted");
                string messagePrevious = Translator.Text("ThisPreviousTask");
                return new Dictionary<string, Func<PrerequisiteData, bool?>>
                {
                    {"ImpliesJobStarted", pd => pd.Assert(pd.Task.ImpliesJobStarted, messageImplies)},
                    {"PreviousTask", pd=>pd.Assert(pd.IsDone(pd.PreviousTask), messagePrevious)},
                };
            }
        }

        protected override IDictionary<string, PrequesiteMethodGenerator> SpecificMethods
        {
            get { return new Dictionary<string, PrequesiteMethodGenerator> { { "Task", PrerequisiteTask } }; }
        }

        /// <summary>
        /// Handles a rule of the form Task(type), reading only the first parameter. It passes when
        /// the first earlier task of that type is complete, or when there is no such task.
        /// </summary>
        FunctionCommand<bool?, PrerequisiteData> PrerequisiteTask(params FluentParseParameter[] parameters)
        {
            string taskType = parameters[0].StrValue;
            string message = string.Format(Translator.Text("RequiredTaskFormat"), taskType);
            Func<PrerequisiteData, bool?> test = pd => pd.Assert(pd.IsDone(pd.PreviousTaskOfType(taskType)), string.Format(message));
            return new FunctionCommand<bool?, PrerequisiteData>(string.Format(Translator.Text("Task"), taskType), test);
        }

        /// <summary>
        /// failureMessage is empty on success; otherwise it holds the message recorded on the data
        /// object during evaluation.
        /// </summary>
        internal bool HavePrerequisitesBeenMet(MTaskData taskRecord, MTaskDataCollection taskDataCollection, out string failureMessage)
        {
            var prerequisiteData = new PrerequisiteData { Task = taskRecord, Collection = taskDataCollection };
            var result = Execute(prerequisiteData);
            failureMessage = (result) ? String.Empty : prerequisiteData.FailureMessage;
            return result;
        }

        internal class PrerequisiteData : PrerequisiteDataBase
        {
            /// <summary>
            /// A missing task counts as done, so a rule about a task that is absent passes.
            /// </summary>
            internal bool IsDone(MTaskData task)
            {
                return task == null || task.IsCurrentlyComplete;
            }

            internal MTaskData Task { get; set; }
            internal MTaskDataCollection Collection { get; set; }

            /// <summary>
            /// The last task listed before this one, matched by InternalTaskID; null when this task
            /// is first. If the task is not in the collection, the whole collection is taken and
            /// its last item returned.
            /// </summary>
            internal MTaskData PreviousTask
            {
                get
                {
                    return Collection.TakeWhile(t=>t.InternalTaskID!=Task.InternalTaskID).LastOrDefault();
                }
            }

            /// <summary>
            /// The earliest task of the given type listed before this one, or null.
            /// </summary>
            public MTaskData PreviousTaskOfType(string taskType)
            {
                return Collection.TakeWhile(t => t.InternalTaskID != Task.InternalTaskID).FirstOrDefault(t => t.TaskType == taskType);
            }
        }
    }
}
