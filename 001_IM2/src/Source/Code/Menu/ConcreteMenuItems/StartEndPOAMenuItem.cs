/*
 * POA entry built on StartEndBreakMenuItemBase, using the POA span, POA icons and POA texts.
 * NoBreaksToday is empty, so when no POA is open or recently ended the subtitle is blank.
 */
using Evvinia.CEApp.Processes;
using static Evvinia.CEApp.Processes.UserActivity;
using Evvinia.Resources;

namespace Evvinia.CEApp.ConcreteMenuItems
{
    public class StartEndPOAMenuItem:StartEndBreakMenuItemBase
    {
        protected override StartAndEndOfInfo EventInfo
        {
            // Fetched again on each access, so every update and timer tick reads the current POA
            // span.
            get { return UserStrategy.CurrentUserContext.GetSpanInfo(IM2.MAIN.Events.Span.POA); }
        }

        public StartEndPOAMenuItem()
        {
            NoBreaksToday = string.Empty;
            StartOfBreak = Translator.Translate("StartOfPOA", "Start POA");
            EndOfBreak = Translator.Translate("EndOfPOA", "End POA");
            SubTitleLastStartedAt = Translator.Translate("POAStartedAt", "POA started at {0:HH:mm} ({1:0} minutes)");
            SubTitleLastEndedAt = Translator.Translate("POAEndedAt", "POA ended at {0:HH:mm}");
            LogOnFirst = Translator.Translate("LogOnFirst", "Log user on before starting POA");
        }

        protected override ImageResourceCache StartIcon { get { return MenuIcons.POAStart; } }
        protected override ImageResourceCache EndIcon { get { return MenuIcons.POAEnd; } }
    }
}
