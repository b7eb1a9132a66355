/*
 * Periodically records available virtual memory and managed heap size, both as a Memory metric
 * batch and as a log line. The tick period comes from the Metrics configuration group. It is read
 * once in the constructor and read again whenever a sync of the reference profile completes with a
 * positive Additional1 value, so the frequency can change while the app runs.
 */
using System;
using System.Collections.Generic;
using Evvinia.NativeMethods;
using log4net;
using Evvinia.CEApp.AppWide;
using Environment = Evvinia.NativeMethods.Environment;

namespace Evvinia.CEApp.Metrics
{
  public class MemoryMetrics : TimerHandler
  {
    private static readonly ILog Log = LogManager.GetLogger(typeof(MemoryMetrics));

    public MemoryMetrics()
        : base("MemoryMetrics", 0, false, OnTick)
    {
      this.UpdateConfiguration();
      IM2.MAIN.Events.Sync.Completed.AddHandler(this.OnSyncComplete, "MemoryFrequency." + "OnSyncComplete");
    }

    private void OnSyncComplete(BraneRio.CEvents cevent)
    {
      if (cevent.EventText == Synchronization.Client.SyncProfiles.Reference.Name &&
          Convert.ToInt32(cevent.Additional1) > 0)
      {
        this.UpdateConfiguration();
      }
    }

    private void UpdateConfiguration()
    {
      ConfigurationLoader loader = new ConfigurationLoader(ConfigurationLoader.GroupName.Metrics);
      // The frequency is in seconds and defaults to 3600, which gives an Interval of 3,600,000 ms.
      // A value of 0 or less disables the timer.
      int freq = loader.IntConfigValue("MemoryFrequency", 3600);

      Enabled = freq > 0;
      Interval = (int)(freq * 1000);
    }

    private static void OnTick(TimerHandlerEventArgs args)
    {
      Environment.MemoryStatus ms = Environment.GetMemoryStatus();
      if (ms != null)
      {
        // Byte counts are divided by 1024 to give kilobytes and cast to int. GetTotalMemory(true)
        // forces a collection before measuring.
        BraneRio.ZHHTMetrics.SaveBatch(BraneRio.ZHHTMetrics.MetricGroups.Memory, String.Empty,
            new[] { new KeyValuePair<string, int>("AvailableVirtualKb", (int)(ms.ullAvailVirtual / 1024)),
            new KeyValuePair<string, int>("AllocatedManagedKb", (int)(GC.GetTotalMemory(true) / 1024)) });
        Log.InfoFormat("MemoryTick\tAvailableVirtual(kb)\t{0:n0}\tAllocatedManaged(kb):\t{1:n0}",
                        ms.ullAvailVirtual / 1024, GC.GetTotalMemory(true) / 1024);
      }
      else
      {
        // When the memory status is null, only this warning is logged and no metric is saved.
        Log.Warn("Cannot retrieve memory status");
      }
    }
  }
}
