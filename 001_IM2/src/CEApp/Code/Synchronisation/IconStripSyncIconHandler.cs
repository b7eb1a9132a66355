/*
 * Keeps the SyncState icon on an icon strip in step with a sync monitor's state. Initialise reads
 * the ShowAllSyncingProfiles setting, subscribes to sync-completed events, monitor state changes
 * and icon clicks, then draws the current state; Dispose removes those three subscriptions. The
 * setting is reloaded whenever a reference-profile sync completes, and clicks on the icon are
 * recorded as instant events.
 */
using System.Drawing;
using Evvinia.CEApp.HHT;
using Evvinia.Controls;
using Evvinia.Resources;
using Evvinia.Synchronization.Client;
using BraneRio;
using System;

namespace Evvinia.CEApp.Synchronisation
{
    public class IconStripSyncIconHandler : IDisposable
    {
        private const string SyncIconKey = "SyncState";
        private readonly string identity;
        private bool showAllSyncingProfiles = false;
        private readonly SyncMonitor syncMonitor;
        private readonly IconStrip iconStrip;
        private readonly bool showDoubleSizeIcons;

        public IconStripSyncIconHandler(SyncMonitor syncMonitor, IconStrip iconStrip, bool showDoubleSizeIcons)
        {
            this.syncMonitor = syncMonitor;
            this.iconStrip = iconStrip;
            this.showDoubleSizeIcons = showDoubleSizeIcons;
            // Type name plus hash code gives a per-instance handler key, so RemoveHandler in
            // Dispose removes only this instance's handler.
            identity = GetType().Name + GetHashCode();
        }

        public void Initialise()
        {
            LoadConfig();
            //the status is updated when a configuration sync completes
            IM2.MAIN.Events.Sync.Completed.AddHandler(OnSyncCompleted, identity);
            iconStrip.ShowIcon("SyncState", true);
            syncMonitor.SyncStateHandler += UpdateSyncIcon;
            iconStrip.IconMouseDown += IconStrip_IconMouseDown;
            UpdateSyncIcon(syncMonitor.LatestSyncState);
        }

        public void Dispose()
        {
            IM2.MAIN.Events.Sync.Completed.RemoveHandler(identity);
            syncMonitor.SyncStateHandler -= UpdateSyncIcon;
            iconStrip.IconMouseDown -= IconStrip_IconMouseDown;
        }

        private void OnSyncCompleted(CEvents evt)
        {
            // Only completion of the reference profile reloads the setting; other profiles'
            // completions are ignored.
            if (evt.EventText == SyncProfiles.Reference.Name)
            {
                LoadConfig();
            }
        }

        private void LoadConfig()
        {
            var syncStatus = new ConfigurationLoader("SyncStatus");
            showAllSyncingProfiles = syncStatus.BoolConfigValue("ShowAllSyncingProfiles", true);
        }

        void IconStrip_IconMouseDown(object source, IconMouseEventArgs e)
        {
            if (e.IconName == "SyncState")
            {
                EventRecording.Instant(IM2.MAIN.Events.Instant.SyncIconClicked, new EventData("SyncIconClicked"), Program.AppEntryPoint.UniversalScope);
            }
        }

        private void UpdateSyncIcon(SyncMonitor.SyncState syncState)
        {
            IconResourceCache icon;

            // Another profile's sync shows the active icon only when ShowAllSyncingProfiles is on.
            if (syncState.Activity == SyncMonitor.SyncActivity.MonitoredProfileSyncing
                || (showAllSyncingProfiles && syncState.Activity == SyncMonitor.SyncActivity.OtherProfileSyncing))
            {
                icon = FooterPanelIcons.NormalSize.SyncStatus_Active;
            }
            else if (syncState.Activity == SyncMonitor.SyncActivity.Idle)
            {
                if (syncState.Volume == 0)
                {
                    icon = FooterPanelIcons.NormalSize.SyncStatus_XX;
                }
                else
                {
                    // Time picks one letter of "ABC" by its numeric value and Volume is appended,
                    // so Time 1 with Volume 3 gives "SyncStatus_B3". A Time outside 0 to 2 makes
                    // Substring throw.
                    var resourceName = string.Format("SyncStatus_{0}{1}", "ABC".Substring((int) syncState.Time, 1), syncState.Volume);
                    icon = FooterPanelIcons.NormalSize.Get(resourceName);
                }
            }
            else
            {
                // Any other activity, including another profile syncing while that setting is off,
                // leaves the current icon unchanged.
                return;
            }
            iconStrip.SetIcon("SyncState", (Icon)icon);
        }
    }
}
