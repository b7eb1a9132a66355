/*
 * Concrete control that tracks only the Users profile for completion. It logs Messages events
 * without counting them, activates at UserBlocking priority and does not retry failures. An
 * instance is registered under "Users" in the base registry.
 */
using System.Collections.Generic;
using Evvinia.Synchronization.Client;

namespace Evvinia.CEApp.Processes
{
  public class UserSynchronisation : SynchronisationControl
  {
    public override bool CompleteToProgress
    {
      get { return true; }
    }

    public override IEnumerable<SyncProfiles> RequiredProfiles
    {
      get { yield return SyncProfiles.Users; }
    }

    public override IEnumerable<SyncProfiles> AdditionalProfiles
    {
      get { yield return SyncProfiles.Messages; }
    }

    public override bool TreatManualAsCompleted
    {
      get { return false; }
    }

    public override RetryType RetryOnFailure
    {
      get { return RetryType.NoRetry; }
    }

    public override bool AutoStart
    {
      get { return true; }
    }

    public override string Name
    {
      get { return "User Synchronization"; }
    }

    public override bool AutoStartProfile(SyncProfiles profile)
    {
      // Compares by reference, so only the SyncProfiles.Users instance is activated without
      // forceStart.
      return ReferenceEquals(profile, SyncProfiles.Users);
    }
  }

}
