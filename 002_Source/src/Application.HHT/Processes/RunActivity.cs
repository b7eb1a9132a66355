/*
 * Keeps the run-wide job set state. It builds the job set selection and enforcement strategies
 * from configuration, then handles job set selected, cleared and sync completed events by
 * activating sync profiles and stamping newly downloaded rows. Initialise must run first, because
 * it installs the run strategy that Reload and every handler read through JobSetStrategy.
 * Selecting a job set opens a ChangeJobSetSelection span. A later JobSet sync closes it once the
 * selected job set's row is present locally.
 */
using System;
using System.Windows.Forms;
using Evvinia.CEApp.Processes.RunActivities;
using System.Data.SqlServerCe;
using Evvinia.CEApp.Synchronisation;
using Evvinia.CEApp;
using Evvinia.CEApp.Menu;
using BraneRio;
using Evvinia.CEApp.Processes;
using Evvinia.CEApp.ProcessControl;
using Evvinia.EPOD;
using Evvinia.EPOD.Forms;
using Evvinia.Synchronization.Client;
using Evvinia.CEApp.MenuScreens.Sentries;

namespace Evvinia.CEApp.Processes.RunActivities
{
    class GeneratedJobSetSelectionStrategy : ConfigurableJobSetSelectionStrategy
    {
        protected override string ConfigurationName
        {
            get { return "GeneratedStrategy"; }
        }

        /// <summary>
        /// Always reports the error as not retryable. The GeneratedStrategy/Format string gets {0}
        /// the recorded RunID, {1} the RunDate (null if none was recorded, which String.Format
        /// writes as empty), {2} the scheduled user ID and {3} the operating site. For example,
        /// "{0}_{2}" with RunID "R7" and user "U3" gives "R7_U3".
        /// </summary>
        public override string GetNewInternalJobSetID(out bool canRetryError)
        {
            canRetryError = false;
            string runID = AppRecording.Load(SystemName, "RunID");
            DateTime? runDate = null;

            string runDateString;
            if(AppRecording.TryLoad(SystemName, "RunDate", out runDateString))
            {
                // ParseExact throws a FormatException when the recorded text does not match
                // yyyy/MM/dd exactly.
                runDate = DateTime.ParseExact(runDateString,"yyyy/MM/dd",System.Globalization.CultureInfo.InvariantCulture);
            }

            string format = Config.Get("GeneratedStrategy", "Format");
            string result = String.Format(format, runID, runDate, UserActivity.UserAPI.ScheduledUser.UserID, Program.BaseConfig.ActiveSettings.OperatingSite);

            return result;
        }
    }
}

namespace Evvinia.CEApp.Processes
{
    public class RunActivity
    {
		private static ConfigurationLoader runActivityConfig;
		
		private static IJobSetStrategy m_JobSetStrategy;
        private static JobSetSelectionStrategyBase m_JobSetSelectionStrategy;
		private static IJobSetEnforcementStrategy m_JobSetEnforcementStrategy;
		
        /// <summary>
        /// A missing Strategy value or an unrecognised name falls back to the basic strategy.
        /// AvailableStrategy picks the on-request variant only when its NoSync flag is true.
        /// </summary>
        private static JobSetSelectionStrategyBase GetJobSetSelectionStrategy(ConfigurationLoader jobSetSelection)
		{
            var strategyName = jobSetSelection["Strategy"] ?? "BasicStrategy";
            switch (strategyName)
            {
                case "BasicStrategy":
                    return new BasicJobSetSelectionStrategy();
                case "GeneratedStrategy":
                    return new GeneratedJobSetSelectionStrategy();
                case "AvailableStrategy":
                    if (jobSetSelection.BoolConfigValue("AvailableStrategy", "NoSync", false))
                    {
                        return new AvailableOnRequestJobSetSelectionStrategy();
                    }
                    else
                    {
                        return new AvailableJobSetSelectionStrategy();
                    }
                default:
                    return new BasicJobSetSelectionStrategy();
            }
		}
		
		/// <summary>
		/// JobSetStrategy is assigned before Reload because Reload ends by calling RecoverContext
		/// on it. Handlers are attached last, after the strategies they read exist.
		/// </summary>
		public static void Initialise(string jobSetStrategy, bool ReferenceDataAvailable)
		{
			JobSetStrategy = new StandardRunStrategy();
			
			Reload(ReferenceDataAvailable);
			
			Evvinia.EPOD.Events.Instant.JobSetSelected.AddHandler(OnJobSetSelected, "RunActivity.OnJobSetSelected");
			Evvinia.EPOD.Events.Instant.JobSetCleared.AddHandler(OnJobSetCleared, "RunActivity.OnJobSetCleared");
			
			IM2.MAIN.Events.Sync.Completed.AddHandler(OnSyncCompleted, "RunActivity.Initialise");
		}
		
		/// <summary>
		/// Rebuilds the loaders and strategies on each call, so changed configuration is picked up.
		/// The selection strategy is configured with the same loader it was chosen from.
		/// </summary>
		public static void Reload(bool ReferenceDataAvailable)
		{
			ConfigurationLoader jobSetSelection = new ConfigurationLoader(ConfigurationLoader.GroupName.JobSetSelection);
			
			// Kept in a static field because MarkJobSetAsInProgress reads PushJobSetDownloaded
			// from it after later syncs.
			runActivityConfig = new ConfigurationLoader(ConfigurationLoader.GroupName.RunActivity);
			
			JobSetSelectionStrategy = GetJobSetSelectionStrategy(jobSetSelection);
			JobSetSelectionStrategy.Configure(jobSetSelection);
				
			JobSetEnforcementStrategy = new JobSetEnforcementStrategy(runActivityConfig);
			
			JobSetStrategy.RecoverContext();
		}
		
		public static IJobSetStrategy JobSetStrategy
		{
			get
			{
				return m_JobSetStrategy;
			}
			private set
			{
				m_JobSetStrategy = value;
			}
		}
		
		public static JobSetSelectionStrategyBase JobSetSelectionStrategy
		{
			get
			{
				return m_JobSetSelectionStrategy;
			}
			private set
			{
				m_JobSetSelectionStrategy = value;
			}
		}
		
		public static IJobSetEnforcementStrategy JobSetEnforcementStrategy
		{
			get
			{
				return m_JobSetEnforcementStrategy;
			}
			private set
			{
				m_JobSetEnforcementStrategy = value;
			}
		}
		
		/// <summary>
		/// Opens the span that CheckChangeOfJobSetSelection closes. Then, only if a job set is
		/// current, it requests JobSet at high and Inventory at low priority, both filtered to that
		/// InternalJobSetID.
		/// </summary>
		public static void OnJobSetSelected(CEvents Event)
		{
            EventRecording.Start(Evvinia.EPOD.Events.Span.ChangeJobSetSelection, new CheckChangingJobSetSelection(),EventData.Empty, Context.Inferred);

			if (!String.IsNullOrEmpty(JobSetStrategy.CurrentInternalJobSetID))
			{
				var syncFilter = new SyncFilter();
				syncFilter.Add("InternalJobSetID", JobSetStrategy.CurrentInternalJobSetID);
                IM2SyncManager.ActivateProfile(SyncProfiles.Lookup("JobSet"), SyncPriorityClass.HIGH, true, syncFilter);
                IM2SyncManager.ActivateProfile(SyncProfiles.Lookup("Inventory"), SyncPriorityClass.LOW, false, syncFilter);
			}
		}
		
		/// <summary>
		/// For each profile, the next sync is marked as a clear-out before the profile is
		/// activated, so that activation runs the clear-out.
		/// </summary>
		public static void OnJobSetCleared(CEvents Event)
		{
			IM2SyncManager.GetProfile(SyncProfiles.Lookup("JobSet")).SetNextFilterAsClearOut();
            IM2SyncManager.ActivateProfile(SyncProfiles.Lookup("JobSet"), SyncPriorityClass.LOW);
			
			IM2SyncManager.GetProfile(SyncProfiles.Lookup("Inventory")).SetNextFilterAsClearOut();
            IM2SyncManager.ActivateProfile(SyncProfiles.Lookup("Inventory"), SyncPriorityClass.LOW);
		}
		
		/// <summary>
		/// Closes the span only while it is recording, and only when no job set is current or the
		/// current one's MJobSetData row now loads. Otherwise the span waits for a later JobSet
		/// sync.
		/// </summary>
		private static void CheckChangeOfJobSetSelection()
		{
		    var checkSentry = new CheckChangingJobSetSelection();
			if (EventRecording.GetSpanState(Evvinia.EPOD.Events.Span.ChangeJobSetSelection, checkSentry) ==
			    SpanState.Recording)
			{
				MJobSetData jobSetData = new MJobSetData();
				if (string.IsNullOrEmpty(JobSetStrategy.CurrentInternalJobSetID) ||
				    jobSetData.LoadByPrimaryKey(JobSetStrategy.CurrentInternalJobSetID))
				{
					EventRecording.End(Evvinia.EPOD.Events.Span.ChangeJobSetSelection, checkSentry, EventData.Empty,
					                   Context.Inferred);
				}
			}
		}

		/// <summary>
		/// EventText names the finished profile and Additional1 holds a number parsed as int. A
		/// JobSet sync always checks the pending span but updates rows only when that number is
		/// above zero. For an AvailableJobSet sync, the returned retry flag is not used.
		/// </summary>
		public static void OnSyncCompleted(CEvents Event)
        {
            try
            {
                var SyncResult = int.Parse(Event.Additional1);

                if (Event.EventText == ApplicationSyncProfiles.JobSet.Name)
                {
                    CheckChangeOfJobSetSelection();

                    if (SyncResult > 0)
                    {
                        //If additions or updates
                        HandleUpdatedRecords();
                    }
                }
                else if (Event.EventText == ApplicationSyncProfiles.AvailableJobSet.Name)
                {
                    switch (JobSetSelectionStrategy.ActionOnAvailableJobSetSync)
                    {
                        case AvailableJobSetSyncAction.UpdateInternalJobSetID:
                            {
                                bool canRetryError;
                                var newInternalJobSetID = JobSetSelectionStrategy.GetNewInternalJobSetID(out canRetryError);
                                JobSetStrategy.SetInternalJobSetID(newInternalJobSetID);
                                break;
                            }
                        default:
                            break;
                    }
                }                
            }
            catch (Exception)
            {
                
            }
        }
		
		private static void HandleUpdatedJobSetData()
		{
			SyncSchema.ExecuteNonQuery(@"UPDATE U_JobSetData SET [Updated] = 'N' WHERE [Updated] = 'Y'");
			
			MarkJobSetAsInProgress();
		}
		
		/// <summary>
		/// Does nothing when JSetStatus has no JobSetPreDeparture code. The service call is made
		/// only when the NoPrevious record returned an ID and PushJobSetDownloaded is true.
		/// </summary>
		private static void MarkJobSetAsInProgress()
		{
			Code code = CodesLoader.Categories(ApplicableFunctions.JSetStatus).Code(DefaultCodes.JobSetPreDeparture);
				
			if (code != null)
			{
                //Mark as downloaded
                var captureJobSetID = JobSetStrategy.CreateCapturedJobsetRecord(code, CreationType.NoPrevious);
                if(captureJobSetID.HasValue && runActivityConfig.BoolConfigValue("PushJobSetDownloaded"))
                {
                	Program.DataService.CreateCapturedJobSetRecord(JobSetStrategy.CurrentInternalJobSetID, captureJobSetID.Value,UserActivity.UserAPI.PrimaryUser.UserID,code.StatusCodeID,Evvinia.CEApp.HHT.Hardware.Instance.Device.ESN);
                }


			}
			
		}
		
		private static void HandleUpdatedJobData()
		{
			// GPS and time are read once, so every row updated below gets the same values.
			Guid? currentGps = AppGlobals.RecordGPS();
			DateTime currentUtcTime = Clock.UtcNow;
				
			// 'Y' becomes 'N', 'O' becomes 'A' and 'U' becomes 'R'. Only those rows get the
			// received time and GPS; a row already 'N' is untouched.
			SyncSchema.ExecuteNonQuery(@"UPDATE U_JobData 
    SET [Updated] = CASE [Updated] 
        WHEN 'Y' THEN 'N'
        WHEN 'O' THEN 'A' 
        WHEN 'U' THEN 'R' 
        ELSE Updated 
        END,
    JobReceivedTime = @now,  
    JobReceivedGPS = @gps
    WHERE [Updated] IN ('Y', 'O', 'U')",
                                       
                                       new SqlCeParameter("@now", currentUtcTime),
                                       new SqlCeParameter("@gps", currentGps ?? (object)DBNull.Value));
			
		}

		/// <summary>
		/// Runs only with a current job set, and updates job set rows before job rows.
		/// </summary>
		private static void HandleUpdatedRecords()
		{
            if (!String.IsNullOrEmpty(JobSetStrategy.CurrentInternalJobSetID))
            {
                HandleUpdatedJobSetData();
                HandleUpdatedJobData();
            }
		}		
    }
}
