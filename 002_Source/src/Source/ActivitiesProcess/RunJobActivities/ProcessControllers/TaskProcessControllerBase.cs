/*
 * Shared base for controllers that run a single task of a job. SetJobProcessController must be
 * called first. It stores the job controller, through which SelectedTask reads and writes
 * TaskToRun, and loads the task's update entity by its internal ID. It then applies read-only mode
 * and creates a new captured task record stamped with the start time and GPS. PostProcess stamps
 * the end, reports completion to the job controller and saves whichever entities are dirty.
 * SetDefaultDoneStatus fills in the Done status for the task's job type and task type.
 */
using System;
using log4net;

using IM2.MAIN;
using BraneRio;
using Evvinia.CEApp.Processes;
using Evvinia.Utils;




using Evvinia.CEApp.Language;

namespace Evvinia.CEApp.ProcessControl
{
    /// <summary>
    /// Base class for all RunTask activites. Implements most of the standard behavior common to RunTask activities
    /// Child classes can override virtual methods to implement or cusomize processing to meet their needs.
    /// </summary>
    public abstract class TaskProcessControllerBase : StandardProcessControllerBaseX,
         Evvinia.CEApp.ProcessControl.ProcessControllerBases.ITaskProcessObserver, IEventContext
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(TaskProcessControllerBase)); 

        /// <summary>
        /// Loaded in SetJobProcessController and given the captured record's ID; it is saved only
        /// when dirty.
        /// </summary>
        private BraneRio.UTaskData uSelectedTask;

        private JobProcessControllerBase jobController;

        /// <summary>
        /// This is the USER's reference to the JobProcessController. If you are writing an Activity or
        /// something that is not a subclass of <see cref="TaskProcessControllerBase"/>
        /// then you should use the Observer property
        /// </summary>
        public JobProcessControllerBase JobController
        {
            get { return jobController; }
            private set { jobController = value; }
        }

        #region ITaskProcess Members

        public BraneRio.MTaskData SelectedTask
        {
            get
            {
                return JobController.TaskToRun;
            }
            set
            {
                JobController.TaskToRun = value;
            }
        }

        /// <summary>
        /// Stored on the selected task, so changing SelectedTask also changes which captured record
        /// is seen.
        /// </summary>
        public CTaskData CapturedTaskRecord
        {
            get
            {
                return SelectedTask.CurrentVisitCapturedTaskRecord;
            }
            set
            {
                SelectedTask.CurrentVisitCapturedTaskRecord = value;
            }
        }

        #endregion


        /// <summary>
        /// Saves the task entity and the captured record independently, each only when dirty. The
        /// job is saved only together with a dirty captured record. Any exception is logged and
        /// rethrown unchanged.
        /// </summary>
        public void Save()
        {
            try
            {
                if (Dirty(uSelectedTask))
                {
                    uSelectedTask.Save();
                }
                if (Dirty(CapturedTaskRecord))
                {
                    CapturedTaskRecord.Save();
                    JobController.JobAPI.SaveJob();
                }
            }
            catch (Exception e)
            {
                Log.Error("JobOverviewProcessControllerBase::Save", e);
                throw;
            }

        }

        /// <summary>
        /// Creates a record with a new GUID, linked to the task, the job set and the captured job
        /// record. Its creation and start times come from the same clock, with the latest GPS fix.
        /// The task entity then points at it as its current captured record.
        /// </summary>
        private void CreateCapturedTaskRecord()
        {
            CapturedTaskRecord = new CTaskData
            {
                Id = Guid.NewGuid(), 
                InternalTaskID = SelectedTask.InternalTaskID,
                InternalJobSetID = SelectedTask.InternalJobSetID,
                JobCapturedID= this.JobController.JobAPI.CapturedJobRecordID,
                RecordCreateTime = Clock.UtcNow,
                TaskActualStart = Clock.UtcNow,
                TaskActualStartGPS = AppGlobals.RecordLatestGPS()
            };
            uSelectedTask.CurrentCapturedRecordID = CapturedTaskRecord.Id;
        }

        public void SetJobProcessController(JobProcessControllerBase jobController)
        {
            JobController = jobController;
            // The task entity must be loaded before CreateCapturedTaskRecord, which writes the new
            // record's ID into it.
            uSelectedTask = new UTaskData();
            uSelectedTask.LoadByPrimaryKey(SelectedTask.InternalTaskID);
            IsReadOnly = SelectedTask.ReadOnly;
            CreateCapturedTaskRecord();
        }

        private bool isReadOnly;
        /// <summary>
        /// Read-only is true only when ReadOnlyModeSupported is also true; setting true otherwise
        /// stores false.
        /// </summary>
        public override bool IsReadOnly
        {
            get { return isReadOnly; }
            set
            {
                isReadOnly = value && ReadOnlyModeSupported;
            }
        }

        
        /// <summary>
        /// Returns false for a null entity or a null es rather than throwing.
        /// </summary>
        private static bool Dirty(BraneRio.EntityBase entity)
        {
            return entity != null && entity.es != null && entity.es.IsDirty;
        }


        /// <summary>
        /// End time and GPS are set first so that the Save below writes them. The job controller
        /// receives the task and its start time.
        /// </summary>
        protected override void PostProcess()
        {
            CapturedTaskRecord.TaskActualEnd = Clock.UtcNow;
            CapturedTaskRecord.TaskActualEndGPS = AppGlobals.RecordLatestGPS();

            this.JobController.UpdateJobOnTaskCompletion(SelectedTask, this.CapturedTaskRecord.TaskActualStart);

            this.Save();

            Log.DebugFormat("WorkFlowResult {0}", this.WorkFlowResult);
        }

        #region IEventContext Members

        /// <summary>
        /// Returns the job set ID and job ID joined by a bar; for example, job set 12 and job 34
        /// give 12|34.
        /// </summary>
        string IEventContext.GetEventContext(SpanEvent @event)
        {
            return String.Format("{0}|{1}",
                        JobController.JobInfo.InternalJobSetID,
                        JobController.JobInfo.InternalJobID);
        }

        bool IEventContext.DeleteOnEndEvent(SpanEvent @event)
        {
            return true;
        }

        #endregion

        /// <summary>
        /// Looks up the task status codes for this job type and task type and takes the Done
        /// default. If none is configured it throws with a translated message naming both types,
        /// and the captured record is left unchanged.
        /// </summary>
        public void SetDefaultDoneStatus()
        {
            var ts = CodesLoader.Categories(Evvinia.CEApp.ApplicableFunctions.TaskStatus,
                 this.JobController.JobInfo.JobType,
                 this.JobController.TaskToRun.TaskType);

            var doneStatusCode = ts.Code(DefaultCodes.Done);

            if (doneStatusCode == null)
            {
                throw new Exception(String.Format(TranslatorFactory.ForName(this.Name).Text("NoDefaultDoneCode"),
                    JobController.JobInfo.JobType, JobController.TaskToRun.TaskType));
            }
            CapturedTaskRecord.TaskStatus = doneStatusCode.StatusCodeID;
            CapturedTaskRecord.TaskStatusTime = Clock.UtcNow;
            CapturedTaskRecord.TaskStatusGPS = AppGlobals.RecordLatestGPS();
        }
    }

}
