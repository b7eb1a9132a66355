/*
 * Menu entry for accident spans: passes the accident span kind to the shared vehicle-span base and
 * fills in its translated titles, subtitles and icon, using one icon for both starting and ending.
 */
using Evvinia.EPOD.Events;
using IM2.EPOD.Resources;

namespace Evvinia.CEApp.ConcreteMenuItems
{
    public class StartAccidentMenuItem : StartVehicleSpanMenuItem
    {
        public StartAccidentMenuItem()
            : base(Span.Accident)
        {
            StartIcon = MenuIcons.VehicleAccident;
            EndIcon = MenuIcons.VehicleAccident;

            StartTitle = Translator.Text("Title_StartAccident");
            EndTitle = Translator.Text("Title_EndAccident");
            NoLastEventSubTitle = Translator.Text("SubTitle_NoPreviousAccidents");
            LastEventSubTitle = Translator.Text("SubTitle_LastAccidentOccurred");
        }
    }
}
