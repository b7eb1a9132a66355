/*
 * Tracks progress across a set of synchronisation profiles and turns sync events into a short,
 * translated, bindable log for a sync screen. Each subclass declares its required and additional
 * profiles, its retry policy and its start rules. A static registry maps names to instances, and
 * SetSynchronisationControl picks the current one. The constructor builds the state table from
 * RequiredProfiles and subscribes handlers to the sync events. StartSynchronisation then activates
 * or queues profiles and marks them InProgress. Each handler updates a profile's state, adds a log
 * line and checks whether every tracked profile has finished; at that point Completed is stamped
 * and the UI is notified.
 */
using EntitySpaces.Interfaces.CF;
using log4net;
using Evvinia.CEApp;
using Evvinia.CEApp.Synchronisation;
using Evvinia.Synchronization.Client;
using BraneRio;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Evvinia.CEApp.Processes
{
  /// <summary>
  /// Subclass constructors run after this base constructor, which already reads RequiredProfiles,
  /// AdditionalProfiles, ProfileStillRequired and Name. Overrides of these must not depend on
  /// fields set in the subclass constructor.
  /// </summary>
  public abstract class SynchronisationControl
  {
    private static readonly ILog log = LogManager.GetLogger(typeof(SynchronisationControl));

    /// <summary>
    /// Registry keyed by control name. It is built with a "Users" control during type
    /// initialisation, which runs that instance's constructor and event hookup at once.
    /// </summary>
    private static readonly Dictionary<string, SynchronisationControl> knownControls = new Dictionary<string,SynchronisationControl> {{"Users", new UserSynchronisation()}};

    /// <summary>
    /// Translated format strings set by InitialiseText. Most take the profile description or a
    /// record count as {0}.
    /// </summary>
    private string synchronisingFormat;
    private string uploadingFormat;
    private string downloadedFormat;
    private string completedFormat;
    private string noActionFormat;
    private string synchronisationStarted;
    private string synchronisationCompleted;
    private string failedRetryFormat;
    private string failedFormat;
    private string noRouteRetryFormat;
    private string noRouteFormat;

    private ITranslator synchTranslator;

    private ISynchronisationUI currentUI;

    /// <summary>
    /// State of each tracked required profile. Its entry count is ProfileCount, and completion is
    /// judged over all its values. Profiles rejected by ProfileStillRequired have no entry.
    /// </summary>
    private readonly Dictionary<SyncProfiles, SyncStateData> syncState;
    /// <summary>
    /// Additional profiles whose events are logged but never counted toward completion. Every value
    /// stored here is null.
    /// </summary>
    private readonly Dictionary<SyncProfiles, object> additionalSyncState;

    /// <summary>
    /// When true, profiles are activated at UserBlocking priority instead of Normal, both at start
    /// and on immediate retry.
    /// </summary>
    public abstract bool CompleteToProgress
    {
      get;
    }

    public abstract IEnumerable<SyncProfiles> RequiredProfiles
    {
      get;
    }

    public abstract IEnumerable<SyncProfiles> AdditionalProfiles
    {
      get;
    }

    /// <summary>
    /// When true, profiles left at RequiresManualSync count as finished in ProfileCompletedCount.
    /// </summary>
    public abstract bool TreatManualAsCompleted
    {
      get;
    }

    public abstract RetryType RetryOnFailure
    {
      get;
    }

    public abstract bool AutoStart
    {
      get;
    }

    /// <summary>
    /// Decides per profile whether StartSynchronisation activates it directly. Profiles that return
    /// false are left to the sync queue started afterwards.
    /// </summary>
    public abstract bool AutoStartProfile(SyncProfiles profile);
    public abstract string Name
    {
      get;
    }
    
    public static SynchronisationControl CurrentSyncControl { get; private set; }

    public static void AddSynchronisationControl(string name, SynchronisationControl control)
    {
      // Overwrites any control already registered under the same name.
      knownControls[name] = control;
    }

    public static void ResetSynchronisationLanguage()
    {
      // Re-reads every format string for each registered control, so later log lines use the new
      // language. Lines already in Log keep their old text.
      foreach (var control in knownControls.Values)
      {
        control.InitialiseText();
      }
    }


    /// <summary>
    /// Returns null when no control is registered under the name.
    /// </summary>
    public static SynchronisationControl Lookup(string name)
    {
      if (knownControls.ContainsKey(name))
      {
        return knownControls[name];
      }

      return null;
    }

    protected SynchronisationControl()
    {
      InitialiseText();

      syncState = new Dictionary<SyncProfiles, SyncStateData>();
      additionalSyncState = new Dictionary<SyncProfiles, object>();

      // Text and both dictionaries are in place before Hookup subscribes, because the handlers use
      // both as soon as events arrive.
      PopulateSyncState();

      Log = new SynchronisationBoundList();

      Hookup();
    }

    protected void InitialiseText()
    {
      synchTranslator = TranslatorFactory.ForName("Synchronisation");

      synchronisingFormat = synchTranslator.Translate("SynchronisingFormat", "Synchronising {0}");
      uploadingFormat = synchTranslator.Translate("UploadingFormat", "Uploading {0} modified records...");
      downloadedFormat = synchTranslator.Translate("DownloadedFormat", "Downloaded {0} updated records...");
      completedFormat = synchTranslator.Translate("CompletedFormat", "Completed {0}");
      noActionFormat = synchTranslator.Translate("NoActionFormat", "No action required for {0}");
      synchronisationStarted = synchTranslator.Translate("SynchronisationStarted", "Synchronisation Started");
      // Takes the failure count as {0}; filled in by InternalCheckSyncState.
      synchronisationCompleted = synchTranslator.Translate("SynchronisationCompleted", "Synchronisation Completed with {0} Errors");

      failedRetryFormat = synchTranslator.Translate("FailedRetryFormat", "Failed {0}, retrying");
      failedFormat = synchTranslator.Translate("FailedFormat", "Failed {0}");

      noRouteRetryFormat = synchTranslator.Translate("NoConnectionRetryFormat", "No Connection For {0}, retrying");
      noRouteFormat = synchTranslator.Translate("NoConnectionFormat", "No Connection For {0}");


    }

    public bool InProgess
    {
      get
      {
        // Only InProgress counts. A profile in Retrying or RetryAfterCompletion does not make this
        // true.
        return syncState.Values.Any(b => b == SyncStateData.InProgress);
      }
    }
    public DateTime? Completed { get; private set; }

    public SynchronisationBoundList Log { get; private set; }

    public int ProfileCount
    {
      get
      {
        return syncState.Count;
      }
    }

    public int ProfileCompletedCount
    {
      get
      {
        // Counts failed as well as successful finishes; Unknown, InProgress and Retrying never
        // count. Example: three profiles in FinishedCompleted, FinishedFailed and
        // RequiresManualSync give 2, or 3 when TreatManualAsCompleted is true.
        return syncState.Values.Count(b => (TreatManualAsCompleted && b == SyncStateData.RequiresManualSync) || b == SyncStateData.FinishedCompleted || b == SyncStateData.FinishedFailed || b == SyncStateData.FinishedNoFilter || b == SyncStateData.FinishedNoAction || b == SyncStateData.FinishedNoRoute);
      }
    }

    public int ProfileFailureCount
    {
      get
      {
        // Only failed and no-route outcomes count. This is the number shown in the completion
        // summary.
        return syncState.Values.Count(b => b == SyncStateData.FinishedFailed || b == SyncStateData.FinishedNoRoute);
      }
    }

    public static void SetSynchronisationControl(string controlType)
    {
      // An unregistered name falls back to the control under "Full". If that key is also absent,
      // the indexer throws KeyNotFoundException, so "Full" must be registered before an unknown
      // name is passed.
      CurrentSyncControl = knownControls.ContainsKey(controlType) ? knownControls[controlType] : knownControls["Full"];
      
      // A control with a sync still running keeps its log and state; otherwise both are cleared
      // for a fresh run.
      if (!CurrentSyncControl.InProgess)
      {
        CurrentSyncControl.Reset();
      }

    }

    public void Hookup()
    {
      // Runs from the constructor. Each of the nine sync events gets a handler registered with
      // ThreadType.UI and tagged with this control's Name.
      IM2.MAIN.Events.Sync.Started.AddHandler(OnSyncStarted, string.Format("Started ({0})", Name), Evvinia.ThreadType.UI);
      IM2.MAIN.Events.Sync.ApplyingChanges.AddHandler(OnApplyingChanges, string.Format("Applying ({0})", Name), Evvinia.ThreadType.UI);
      IM2.MAIN.Events.Sync.GotChanges.AddHandler(OnGotChanges, string.Format("Got ({0})", Name), Evvinia.ThreadType.UI);
      IM2.MAIN.Events.Sync.Completed.AddHandler(OnSyncCompleted, string.Format("Completed ({0})", Name), Evvinia.ThreadType.UI);
      IM2.MAIN.Events.Sync.Failed.AddHandler(OnSyncFailed, string.Format("Failed ({0})", Name), Evvinia.ThreadType.UI);
      IM2.MAIN.Events.Sync.NoFilter.AddHandler(OnSyncNoFilter, string.Format("NoFilter ({0})", Name), Evvinia.ThreadType.UI);
      IM2.MAIN.Events.Sync.NoRoute.AddHandler(OnSyncNoRoute, string.Format("No Route ({0})", Name), Evvinia.ThreadType.UI);
      IM2.MAIN.Events.Sync.Feedback.AddHandler(OnSyncFeedback, string.Format("Feedback ({0})", Name), Evvinia.ThreadType.UI);
      IM2.MAIN.Events.Sync.CompletedNoAction.AddHandler(OnSyncNoAction, string.Format("NoAction ({0})", Name), Evvinia.ThreadType.UI);

      AdditionalHookup();
    }

    /// <summary>
    /// Hook for subclasses to subscribe to further events. It runs at the end of Hookup, so it is
    /// still inside the base constructor.
    /// </summary>
    public virtual void AdditionalHookup()
    {
    }

    /// <summary>
    /// Each call logs the start line and clears Completed so a later completion stamps a fresh
    /// time. forceStart activates every required profile regardless of AutoStartProfile.
    /// </summary>
    public void StartSynchronisation(bool forceStart)
    {
      var manualRequired = false;

      AddLogEntry(synchronisationStarted);

      Completed = null;

      // Reverse() means the last-declared profile is handled first. Profiles that
      // ProfileStillRequired rejects are removed from syncState so they stop counting toward
      // ProfileCount.
      foreach (var profile in RequiredProfiles.Reverse())
      {
        if (ProfileStillRequired(profile))
        {
          // A profile already InProgress is neither reactivated nor counted as manual. Every other
          // one, including a profile with no entry yet, is set to InProgress even if it was only
          // left for the queue.
          if (!syncState.ContainsKey(profile) || syncState[profile] != SyncStateData.InProgress)
          {
            if (forceStart || AutoStartProfile(profile))
            {
              ActivateProfile(profile);
            }
            else
            {
              manualRequired = true;
            }

            syncState[profile] = SyncStateData.InProgress;
          }
        }
        else
        {
          // Clean up
          syncState.Remove(profile);
        }
      }

      // The sync queue is started once if any profile was left to it rather than activated.
      if (manualRequired)
      {
        IM2SyncManager.StartSyncQueue();
      }

      // Additional profiles are re-registered on every start, which restores any that have no
      // entry.
      foreach (var additionalProfile in AdditionalProfiles)
      {
        additionalSyncState[additionalProfile] = null;
      }
    }

    private void ActivateProfile(SyncProfiles profile)
    {
      if (CompleteToProgress)
      {
        IM2SyncManager.ActivateProfile(profile, SyncPriorityClass.UserBlocking, true);
      }
      else
      {
        IM2SyncManager.ActivateProfile(profile, SyncPriorityClass.Normal, true);
      }
    }

    public void SetCurrentUI(ISynchronisationUI ui)
    {
      currentUI = ui;
    }

    /// <summary>
    /// True once SetCurrentUI has stored a non-null UI. InternalCheckSyncState notifies that UI on
    /// completion.
    /// </summary>
    protected bool IsCurrentUI
    {
      get
      {
        return currentUI != null;
      }
    }

    /// <summary>
    /// additionalSyncState is left as it is. syncState stays empty, and ProfileCount stays 0, until
    /// the next StartSynchronisation refills it.
    /// </summary>
    public void Reset()
    {
      Log.Clear();
      syncState.Clear();
    }

    /// <summary>
    /// Subclasses override this to drop profiles. It is consulted both when the state table is
    /// first built and on every StartSynchronisation.
    /// </summary>
    public virtual bool ProfileStillRequired(SyncProfiles profile)
    {
      return true;
    }

    /// <summary>
    /// Only changes profiles that are already tracked; an unknown profile is ignored rather than
    /// added. No completion check follows.
    /// </summary>
    protected void ForceSyncState(SyncProfiles profile, SyncStateData state)
    {
      if (syncState.ContainsKey(profile))
      {
        syncState[profile] = state;
      }
    }

    /// <summary>
    /// Subclass hook; the default logs the profile description and marks the profile InProgress.
    /// </summary>
    protected virtual void HandleSyncStarted(CEvents cevent, SyncProfiles profile)
    {
      HandleWorkingSync(profile, synchronisingFormat, SyncStateData.InProgress, profile.Description);
    }
    
    protected virtual void HandleSyncCompleted(CEvents cevent, SyncProfiles profile)
    {
      HandleWorkingSync(profile, completedFormat, SyncStateData.FinishedCompleted, profile.Description);
    }

    private static void DebugLog(string logFormat, params object[] parms)
    {
      log.DebugFormat(logFormat, parms);
    }

    /// <summary>
    /// Row type for the bound log; each row holds one display string.
    /// </summary>
    public class SynchronisationDisplay
    {
        private string display;
        public string Display
        {
          get
          {
            return display;
          }
          set
          {
            display = value;
          }
        }
    };

    /// <summary>
    /// A BindingList, so a list control can bind to the log and see rows added, removed or reset.
    /// </summary>
    public class SynchronisationBoundList : BindingList<SynchronisationDisplay>
    {
      public void UpdateOrAddPleaseWait()
      {
		// Locks the list itself while reading and changing the last row.
		lock (this)
		{
			if (Count > 0)
			{
				SynchronisationDisplay lastItem = this[Count - 1];

				// Repeated calls extend one row instead of adding rows: "Please wait.." becomes
				// "Please wait...." and then "Please wait......". ResetItem tells bound controls
				// that the row's text changed.
				if (lastItem.Display.StartsWith("Please wait"))
				{
					lastItem.Display += "..";
					ResetItem(Count - 1);
				}
				else
				{
					Add(new SynchronisationDisplay { Display = "Please wait.." });
				}
			}
			else
			{
				Add(new SynchronisationDisplay { Display = "Please wait.." });
			}
		}
      }
    }


    /// <summary>
    /// Background profiles start as Unknown. Others start as RequiresManualSync, which counts as
    /// finished only under TreatManualAsCompleted.
    /// </summary>
    private void PopulateSyncState()
    {
      foreach (var profile in RequiredProfiles)
      {
        if (ProfileStillRequired(profile))
        {
          if (IM2SyncManager.BackgroundProfile(profile))
          {
            syncState.Add(profile, SyncStateData.Unknown);
          }
          else
          {
            syncState.Add(profile, SyncStateData.RequiresManualSync);
          }
        }
      }

      foreach (var profile in AdditionalProfiles)
      {
        additionalSyncState.Add(profile, null);
      }

    }

    /// <summary>
    /// Shared path for start, progress, completed and no-action events, with description filling
    /// {0} in format. A tracked profile gets a log line, a state change and a completion check. An
    /// additional profile gets only a log line. Any other profile only feeds the Please wait row.
    /// </summary>
    private void HandleWorkingSync(SyncProfiles profile, string format, SyncStateData state, string description)
    {
      if (syncState.ContainsKey(profile))
      {
        // A profile marked RetryAfterCompletion runs again. Its finishing event is swallowed
        // without a log line and it goes back to InProgress. Example: RetryAfterCompletion plus
        // FinishedCompleted yields InProgress, with no log line and no completion check.
        if (syncState[profile] == SyncStateData.RetryAfterCompletion)
        {
          if (state == SyncStateData.FinishedCompleted ||
              state == SyncStateData.FinishedNoAction)
          {
            syncState[profile] = SyncStateData.InProgress;
            return;
          }

        }

        AddLogEntry(format, description);

        // Non-finishing events for such a profile are logged but leave RetryAfterCompletion in
        // place, so only a finishing event clears it.
        if (syncState[profile] != SyncStateData.RetryAfterCompletion)
        {
          syncState[profile] = state;
        }

        InternalCheckSyncState();
      }
      else if (additionalSyncState.ContainsKey(profile))
      {
        AddLogEntry(format, description);
      }
      else
      {
        AddPleaseWaitLogEntry(format, description);
      }
    }

    /// <summary>
    /// Failure and no-route events both arrive here, each with its own retry and plain format
    /// strings. RetryOnFailure decides whether the profile stays open as Retrying or is marked
    /// FinishedFailed and checked for completion.
    /// </summary>
    private void HandleFailedSync(SyncProfiles profile, string retryFormat, string normalFormat, CEvents syncEvent)
    {
      if (syncState.ContainsKey(profile))
      {
        switch (RetryOnFailure)
        {
          case RetryType.ImmediateRetry:
            LogSynchError(retryFormat, profile, syncEvent);
            // Retrying is not a finished state. No completion check runs, so the overall sync
            // stays open until the retried run reports back.
            syncState[profile] = SyncStateData.Retrying;
            IM2SyncManager.ActivateProfile(profile, CompleteToProgress ? Evvinia.CEApp.Synchronisation.SyncPriorityClass.UserBlocking : Evvinia.CEApp.Synchronisation.SyncPriorityClass.Normal, true);
            break;

          case RetryType.TimedRetry:
            // The profile is rescheduled after RetryPeriod but marked failed now, so the current
            // run can finish and report it as an error.
            IM2SyncManager.ActivateProfileWithDelay(profile, IM2SyncManager.RetryPeriod);
            LogSynchError(normalFormat, profile, syncEvent);
            syncState[profile] = SyncStateData.FinishedFailed;
            InternalCheckSyncState();
            break;

          case RetryType.NoRetry:
            LogSynchError(normalFormat, profile, syncEvent);
            syncState[profile] = SyncStateData.FinishedFailed;
            InternalCheckSyncState();
            break;
        }
      }
      else if (additionalSyncState.ContainsKey(profile))
      {
        // Additional profiles only log the error; their state is not touched.
        switch (RetryOnFailure)
        {
          case RetryType.ImmediateRetry:
            LogSynchError(retryFormat, profile, syncEvent);
            break;

          default:
            LogSynchError(normalFormat, profile, syncEvent);
            break;
        }
      }
      else
      {
        switch (RetryOnFailure)
        {
          case RetryType.ImmediateRetry:
            AddPleaseWaitLogEntry(retryFormat, profile.Description);
            break;

          default:
            AddPleaseWaitLogEntry(normalFormat, profile.Description);
            break;
        }
      }
    }

    private void LogSynchError(string retryFormat, SyncProfiles profile, CEvents syncEvent)
    {
      AddLogEntry(retryFormat, profile.Description);

      // Additional1 is skipped when it is empty or when it holds the framework's stock placeholder
      // for missing error-message resources, which carries no detail.
      if (!string.IsNullOrEmpty(syncEvent.Additional1)
       && syncEvent.Additional1 != "An error message cannot be displayed because an optional resource assembly containing it cannot be found")
      {
        AddLogEntry("{0}", syncEvent.Additional1);
      }

      if (!string.IsNullOrEmpty(syncEvent.Additional2))
      {
        AddLogEntry("{0}", syncEvent.Additional2);
      }
    }

    private void OnSyncStarted(CEvents cevent)
    {
      SyncProfiles profile;
      // Events whose text names no known profile are ignored.
      if (SyncProfiles.TryLookup(cevent.EventText, out profile))
      {
        HandleSyncStarted(cevent, profile);
      }
    }

    private void OnApplyingChanges(CEvents cevent)
    {
      SyncProfiles profile;
      if (SyncProfiles.TryLookup(cevent.EventText, out profile))
      {
        // Additional2 fills {0} in the uploading format instead of the profile description.
        HandleWorkingSync(profile, uploadingFormat, SyncStateData.InProgress, cevent.Additional2);
      }
    }

    private void OnGotChanges(CEvents cevent)
    {
      SyncProfiles profile;
      // A download count of "0" produces no log line and no state change.
      if (SyncProfiles.TryLookup(cevent.EventText, out profile) && cevent.Additional2 != "0")
      {
        HandleWorkingSync(profile, downloadedFormat, SyncStateData.InProgress, cevent.Additional2);
      }
    }

    private void OnSyncCompleted(CEvents cevent)
    {
      SyncProfiles profile;
      if (SyncProfiles.TryLookup(cevent.EventText, out profile))
      {
        HandleSyncCompleted(cevent, profile);
      }
    }

    private void OnSyncNoAction(CEvents cevent)
    {
      SyncProfiles profile;
      if (SyncProfiles.TryLookup(cevent.EventText, out profile))
      {
        HandleWorkingSync(profile, noActionFormat, SyncStateData.FinishedNoAction, profile.Description);
      }
    }

    private void OnSyncFailed(CEvents cevent)
    {
      SyncProfiles profile = SyncProfiles.Lookup(cevent.EventText);

      HandleFailedSync(profile, failedRetryFormat, failedFormat, cevent);
    }

    private void OnSyncNoFilter(CEvents cevent)
    {
      SyncProfiles profile = SyncProfiles.Lookup(cevent.EventText);

      // Only tracked profiles are handled here; the log entry reuses the no-action text.
      if (syncState.ContainsKey(profile))
      {
        syncState[profile] = SyncStateData.FinishedNoFilter;
        AddLogEntry(noActionFormat, profile.Description);
        InternalCheckSyncState();
      }
    }

    /// <summary>
    /// Feedback events are subscribed to but produce no log line and no state change.
    /// </summary>
    private void OnSyncFeedback (CEvents cevent)
    {
    }


    private void OnSyncNoRoute(CEvents cevent)
    {
      SyncProfiles profile = SyncProfiles.Lookup(cevent.EventText);

      HandleFailedSync(profile, noRouteRetryFormat, noRouteFormat, cevent);
    }

    protected void InternalCheckSyncState()
    {
      // Runs after each state change on a tracked profile. Example: two tracked profiles, one
      // FinishedCompleted and one FinishedFailed, give 2 == 2. Completed is then stamped and
      // "Synchronisation Completed with 1 Errors" is logged.
      if (ProfileCount == ProfileCompletedCount)
      {
        // Completed also decides whether AddPleaseWaitLogEntry still touches the list.
        Completed = Clock.UtcNow;

        AddLogEntry(synchronisationCompleted, ProfileFailureCount);

        AddLogEntry("-------------------------");

        if (currentUI != null)
        {
          currentUI.SynchronisationComplete();
        }
      }
    }

    private void AddLogEntry(string logFormat, params object[] param)
    {
      string logString = string.Format(logFormat, param);

      // ArgumentOutOfRangeException and NotSupportedException from the list are swallowed, and the
      // line still reaches the debug log. Formatting happens before this try, so a format error is
      // not caught here.
      try
      {
        Log.Add(
                new SynchronisationDisplay
                  {
                    Display = logString
                  });

        // Keeps only the 100 newest rows by removing from the front.
        while (Log.Count > 100)
        {
          Log.RemoveAt(0);
        }
      }
      catch (ArgumentOutOfRangeException)
      {
      }
      catch (NotSupportedException)
      {
      }

      DebugLog(logString);
    }

    private void AddPleaseWaitLogEntry(string logFormat, string description)
    {
      // Once a run has completed without failures, the list is left unchanged. The message still
      // goes to the debug log with description in place of {0}.
      if (!Completed.HasValue || ProfileFailureCount > 0)
      {
        Log.UpdateOrAddPleaseWait();

        while (Log.Count > 100)
        {
          Log.RemoveAt(0);
        }
      }

      DebugLog(logFormat, description);
    }

    /// <summary>
    /// Retry and RetryWithUI are aliases with the same values as TimedRetry and ImmediateRetry, so
    /// switches on RetryOnFailure match them through those cases.
    /// </summary>
    public enum RetryType
    {
      NoRetry,
      ImmediateRetry,
      TimedRetry,
      Retry = TimedRetry,
      RetryWithUI = ImmediateRetry
    };

    /// <summary>
    /// JustSelected equals InProgress and NoJobSetSelected equals FinishedNoFilter, so the aliases
    /// count wherever those states are tested.
    /// </summary>
    protected enum SyncStateData
    {
      Unknown,
      RetryAfterCompletion,
      RequiresManualSync,
      InProgress,
      Retrying,
      FinishedFailed,
      FinishedNoRoute,
      FinishedCompleted,
      FinishedNoFilter,
      FinishedNoAction,
      JustSelected = InProgress,
      NoJobSetSelected = FinishedNoFilter
    }
  }
}
