/*
 * Task that asks the user to confirm, then moves captured jobs from one status to another. The
 * From and To pairs and the confirmation message come from the task type's custom attributes, read
 * once on the first Loading; the message also titles the menu item. After a successful workflow,
 * PostProcess applies every mapping, sets the default Done status and runs the base
 * post-processing inside one transaction scope.
 */
using System.Collections.Generic;
using System.Linq;
using Evvinia.CEApp;
using Evvinia.CEApp.Forms;
using Evvinia.CEApp.Language;
using Evvinia.CEApp.Menu;
using Evvinia.CEApp.Process;
using Evvinia.CEApp.ProcessControl;
using Evvinia.EPOD.Events;
using EntitySpaces.DynamicQuery;
using EntitySpaces.Interfaces;
using BraneRio;

namespace Evvinia.EPOD.Processes.UpdateStatus
{
    public class UpdateStatusTaskProcess : TaskProcessControllerBase
    {
        private class StatusMap
        {
            public readonly string FromStatus;
            public readonly string ToStatus;

            public StatusMap(string fromStatus, string toStatus)
            {
                FromStatus = fromStatus;
                ToStatus = toStatus;
            }
        }

        private readonly ITranslator translator;
        private List<StatusMap> jobStatusMaps;
        private string message;

        public UpdateStatusTaskProcess()
        {
            translator = TranslatorFactory.ForName("UpdateStatus");
            flowControl = new WorkBranches
            {
                WorkBranch.Inst<TaskConfirmForm>()
            };
        }

        public override void Loading(IProcessControlUI f)
        {
            Initialise();
            
            var form = f as TaskConfirmForm;
            if (form != null)
            {
                form.ConfirmType = TaskConfirmForm.ConfirmTypeEnum.TaskCompleteConfirmOnly;
                form.ConfirmMessageType = TaskConfirmForm.ConfirmMessageTypeEnum.Warning;
                form.ConfirmText = message;
            }
        }

        /// <summary>
        /// Guards Initialise so the maps and the message are read only once, even though Loading
        /// may run more than once.
        /// </summary>
        private bool initialised;

        private void Initialise()
        {
            if (!initialised)
            {
                initialised = true;

                // Each UpdateJobStatus custom element becomes one map built from its From and To
                // attributes.
                var coll = SelectedTask.TaskTypeEntity.Attributes.CustomElements("UpdateJobStatus");
                jobStatusMaps = coll.Select(e => new StatusMap(e.GetAttribute("From"), e.GetAttribute("To"))).ToList();
                string messageId = SelectedTask.TaskTypeEntity.Attributes.CustomValue("MessageId", "UpdateStatus");
                message = translator.Text(messageId);
            }
        }

        protected override void PostProcess()
        {
            // Only CompletedSuccessfully changes anything; any other result leaves the job
            // statuses as they are.
            if (WorkFlowResult == ProcessResults.CompletedSuccessfully)
            {
                using (esTransactionScope transaction = new esTransactionScope())
                {
                    UpdateJobStatuses();
                    SetDefaultDoneStatus();
                    base.PostProcess();
                    // Complete is reached only after all three steps return. An exception before
                    // it leaves the scope uncompleted.
                    transaction.Complete();
                }
            }
        }

        /// <summary>
        /// Each map loads the captured job records that are current for some job and whose status
        /// equals From, sets them to To and saves them. Maps run in order within the same
        /// transaction, so A→B followed by B→C moves jobs that started at A on to C.
        /// </summary>
        private void UpdateJobStatuses()
        {
            foreach (StatusMap map in jobStatusMaps)
            {
                CJobDataQuery cjQry = new CJobDataQuery("cj");
                UJobDataQuery ujQry = new UJobDataQuery("uj");
                cjQry.SelectAll();
                // The inner join keeps only captured records that a job row points at as its
                // current captured record.
                cjQry.InnerJoin(ujQry).On(cjQry.Id == ujQry.CurrentCapturedRecordID);
                cjQry.Where(cjQry.JobStatus == map.FromStatus);

                using (CJobDataCollection cjColl = new CJobDataCollection())
                {
                    cjColl.Load(cjQry);
                    foreach (CJobData cj in cjColl)
                    {
                        cj.JobStatus = map.ToStatus;
                    }
                    cjColl.Save();
                }
            }
        }

        public override MenuItem PreferredMenuItem()
        {
            // The title is the translated message, which is null until Loading has run Initialise.
            return new MenuItem
            {
                Title = message,
                Icon = null
            };
        }

        public override void Update(IProcessControlUI f)
        {
        }
    }
}
