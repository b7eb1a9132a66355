/*
 * Menu entry for maintenance spans: passes the maintenance span kind to the shared vehicle-span
 * base, uses one icon for start and end, and sets the translated titles and subtitles the base
 * chooses from.
 */
using Evvinia.EPOD.Events;
using IM2.EPOD.Resources;

namespace Evvinia.CEApp.ConcreteMenuItems
{
    public class StartMaintenanceMenuItem : StartVehicleSpanMenuItem
    {
        public StartMaintenanceMenuItem()
            : base(Span.Maintenance)
        {
            StartIcon = MenuIcons.VehicleMaintenance;
            EndIcon = MenuIcons.VehicleMaintenance;

            StartTitle = Translator.Text("Title_StartMaintenance");
            EndTitle = Translator.Text("Title_EndMaintenance");
            NoLastEventSubTitle = Translator.Text("SubTitle_NoMaintenanceHistory");
            LastEventSubTitle = Translator.Text("SubTitle_LastMaintainedAt");
        }
    }
}
