/*
 * Menu entry for breakdown spans: passes the breakdown span kind to the shared vehicle-span base
 * and sets separate start and end icons plus the translated titles and subtitles that the base
 * switches between.
 */
using Evvinia.EPOD.Events;
using IM2.EPOD.Resources;

namespace Evvinia.CEApp.ConcreteMenuItems
{
    public class StartBreakdownMenuItem : StartVehicleSpanMenuItem
    {
        public StartBreakdownMenuItem()
            : base(Span.Breakdown)
        {
            StartIcon = MenuIcons.VehicleBreakdownStart;
            EndIcon = MenuIcons.VehicleBreakdownEnd;

            StartTitle = Translator.Text("Title_StartBreakdown");
            EndTitle = Translator.Text("Title_EndBreakdown");
            NoLastEventSubTitle = Translator.Text("SubTitle_NoPreviousBreakdowns");
            LastEventSubTitle = Translator.Text("SubTitle_LastBreakdownOccurred");
        }
    }
}
