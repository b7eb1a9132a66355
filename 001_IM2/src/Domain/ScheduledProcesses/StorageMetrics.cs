/*
 * Samples free space on the root volume and then on the storage card, saving each as a Storage
 * metric batch labelled Internal or StorageCard. A volume whose free-space query fails is skipped.
 * The card is queried only when StorageCardInfo reports ExistsValid.
 */
using System;
using System.Collections.Generic;
using Evvinia.CEApp.AppWide;
using BraneRio;

namespace Evvinia.CEApp.ScheduledProcesses
{
  public class StorageMetrics : IScheduledProcess
  {
    #region IScheduledProcess Members

    public void Run(DateTime runAt)
    {
      ulong freeBytesAvailableToCaller;
      ulong totalNumberOfBytes;
      ulong totalNumberOfFreeBytes;
      Dictionary<string, int> data;

      if (NativeMethods.Environment.GetDiskFreeSpaceEx("\\", 
                                                       out freeBytesAvailableToCaller, 
                                                       out totalNumberOfBytes, 
                                                       out totalNumberOfFreeBytes))
      {
        data = new Dictionary<string, int>();
        // FreeSpaceMb divides the bytes available to the caller by 1048576. FreePercent compares
        // that same figure with the total size, so 512 MiB free of 2048 MiB gives 25.
        data.Add("FreeSpaceMb", (int)(freeBytesAvailableToCaller / 1048576));
        data.Add("FreePercent", (int)(freeBytesAvailableToCaller * 100 / totalNumberOfBytes));
        ZHHTMetrics.SaveBatch(ZHHTMetrics.MetricGroups.Storage, "Internal", data);
      }

      Utils.Pair<Program.StorageCardStatus, string> cardInfo = Program.StorageCardInfo(true);
      // The && short-circuits, so the card path is queried only for a valid card. The out
      // variables from the first query are reused here.
      if (cardInfo.First == Program.StorageCardStatus.ExistsValid &&
          NativeMethods.Environment.GetDiskFreeSpaceEx(cardInfo.Second, 
                                                       out freeBytesAvailableToCaller, 
                                                       out totalNumberOfBytes, 
                                                       out totalNumberOfFreeBytes))
      {
        // A fresh dictionary is built, so the Internal batch is not mixed into this one.
        data = new Dictionary<string, int>();
        data.Add("FreeSpaceMb", (int)(freeBytesAvailableToCaller / 1048576));
        data.Add("FreePercent", (int)(freeBytesAvailableToCaller * 100 / totalNumberOfBytes));
        ZHHTMetrics.SaveBatch(ZHHTMetrics.MetricGroups.Storage, "StorageCard", data);
      }
    }

    #endregion

  }
}
