/*
 * Runs a task whose work is a linear chain: embed the questionnaire, save it, then the done step.
 * It answers the questionnaire's type, version and data sources from the selected task and job.
 * When the workflow ends in Fail or Done, PostProcess turns the outcome into a task status code
 * and stamps the captured task record with time and GPS. Saving a questionnaire ID also stamps
 * When with the current UTC time.
 */
using System;
using System.Collections.Generic;

using log4net;

using Evvinia.CEApp.Forms.Questionnaire;
using Evvinia.CEApp.Process;
using Evvinia.CEApp.ProcessControl;
using Evvinia.CEApp.Processes;

namespace Evvinia.CEApp.Processes
{
	public class StandardQuestionnaireTaskProcess : TaskProcessControllerBase, IQuestionnaireEmbedder, IQuestionnaireData, IQuestionnaireSummary, IContext
	{
		private static readonly ILog Log = LogManager.GetLogger(typeof(StandardQuestionnaireTaskProcess));

		private Questionnaire completedQuestionnaire;

		private Nullable<Guid> savedQuestionnaireID;
		
		private DateTime when;
		
		public override void Update(IProcessControlUI f)
		{
		}
		
		public override void Loading(IProcessControlUI f)
		{
		}
		
		public override Menu.MenuItem PreferredMenuItem()
		{
			return null;
		}
		
		protected override void PostProcess()
		{
			// Any other result skips the status update and base.PostProcess entirely.
			if (WorkFlowResult == ProcessResults.Fail || WorkFlowResult == ProcessResults.Done)
			{
				// Per the log text, sub-result 99 means the questionnaire type and version could
				// not be determined. It records the Fail status and leaves QuestionnaireID unset.
				if (WorkFlowResult.Second == 99)
				{
					Log.Error("StandardQuestionnaireTaskProcess::PostProcess() - Unable to determine questionnaire type and version");

					// The status code is looked up per job type and task type. If no code is
					// found, the method throws rather than leave the task status unchanged.
					Code statusError = CodesLoader.Categories(ApplicableFunctions.TaskStatus, JobController.JobInfo.JobType, JobController.TaskToRun.TaskType).Code(DefaultCodes.Fail);
					
					if (statusError != null)
					{
						CapturedTaskRecord.TaskStatus = statusError.StatusCodeID;
					}
					else
					{
						Log.Error("StandardQuestionnaireTaskProcess::PostProcess() - Category CodesList is null");
						throw new NullReferenceException("StandardQuestionnaireTaskProcess::PostProcess() - Category CodesList is null");
					}
				}
				else
				{
					Code statusDone = CodesLoader.Categories(ApplicableFunctions.TaskStatus, JobController.JobInfo.JobType, JobController.TaskToRun.TaskType).Code(DefaultCodes.Done);
	
					if (statusDone != null)
					{
						CapturedTaskRecord.TaskStatus = statusDone.StatusCodeID;
					}
					else
					{
						Log.Error("StandardQuestionnaireTaskProcess::PostProcess() - Category CodesList is null");
						throw new NullReferenceException("StandardQuestionnaireTaskProcess::PostProcess() - Category CodesList is null");
					}
					
					// This may be null when no questionnaire was saved, because the setter is the
					// only thing that fills it.
					CapturedTaskRecord.QuestionnaireID = SavedQuestionnaireID;
				}
				
				// Both branches stamp time and GPS before base.PostProcess, so the base sees a
				// complete record.
				CapturedTaskRecord.TaskStatusTime = Clock.UtcNow;
				CapturedTaskRecord.TaskStatusGPS = AppGlobals.RecordLatestGPS();
				
				base.PostProcess();
			}
		}
		
		
		#region Construction
		
		public StandardQuestionnaireTaskProcess()
		{
			WorkBranches flow = new WorkBranches
					{
						WorkBranch.Inst<EmbedStandardQuestionnaireProcess>().Next<SaveStandardQuestionnaireProcess>(),
						WorkBranch.Inst<SaveStandardQuestionnaireProcess>().Next<ProcessDoneProcess>(),
						WorkBranch.Inst<ProcessDoneProcess>()
					};

			this.flowControl = flow;
		}

		#endregion Construction


		#region IQuestionnaireData Members

		public string Type
		{
			get
			{
				return SelectedTask.QuestionnaireType;
			}
		}

		public string Version
		{
			get
			{
				return SelectedTask.QuestionnaireVersion;
			}
		}

		/// <summary>
		/// This is a lazy iterator, so every enumeration builds new source objects. SelectedTask
		/// and JobController are read when enumeration happens, not when the property is fetched.
		/// </summary>
		public IEnumerable<DataSources.IDataInterchange> DataSources
		{
			get
			{
				yield return new DataSources.Task(SelectedTask);
				yield return new DataSources.Job(JobController.JobData);
				yield return new DataSources.JobSet(SelectedTask.InternalJobSetID);
				yield return new DataSources.Vehicle();
				yield return new DataSources.User();
				yield return new DataSources.SystemInformation();
			}
		}

		#endregion IQuestionnaireData Members


		#region IQuestionnaireEmbedder Members
		
		public Questionnaire CompletedQuestionnaire
		{
			get
			{
				return completedQuestionnaire;
			}
			set
			{
				completedQuestionnaire = value;
			}
		}

		#endregion IQuestionnaireEmbedder Members


		#region IQuestionnaireSummary Members

		public Nullable<Guid> SavedQuestionnaireID
		{
			get
			{
				return savedQuestionnaireID;
			}
			// Every assignment, null included, moves When to the current UTC time.
			set
			{
				When = DateTime.UtcNow;
				savedQuestionnaireID = value;
			}
		}

		public DateTime When
		{
			get
			{
				return when;
			}
			// The private setter means When changes only through SavedQuestionnaireID.
			private set
			{
				when = value;
			}
		}

		#endregion IQuestionnaireSummary Members
		

		#region IQuestionnaireRecording Members

		public bool ShowMissingMessage
		{
			get
			{
				return true;
			}
		}

		public bool SkipIfNoQuestionnaire
		{
			get
			{
				return false;
			}
		}

		#endregion IQuestionnaireRecording Members
		

		#region IContext Members
		
		/// <summary>
		/// The context holds two entries, the job's InternalJobID and the selected task's
		/// InternalTaskID.
		/// </summary>
		public Context GetContext()
		{
			Context context = new Context();
			
			context.Add("InternalJobID", JobController.JobInfo.InternalJobID);
			context.Add("InternalTaskID", SelectedTask.InternalTaskID);

			return context;
		}

		#endregion IContext Members
	}
}
