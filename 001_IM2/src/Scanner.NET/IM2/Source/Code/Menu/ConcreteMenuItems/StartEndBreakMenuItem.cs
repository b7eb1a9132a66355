/*
 * Break entry built on StartEndBreakMenuItemBase, which decides what is shown. This class supplies
 * the Break span from the current user context, the break texts and the break start and end icons.
 * EventInfo is fetched again on every access, so each status update and each timer tick sees the
 * span as it is at that moment.
 */
using Evvinia.CEApp.Processes;
using static Evvinia.CEApp.Processes.UserActivity;
using Evvinia.Resources;

namespace Evvinia.CEApp.ConcreteMenuItems
{
    public class StartEndBreakMenuItem:StartEndBreakMenuItemBase
    {
        protected override StartAndEndOfInfo EventInfo
        {
            get { return UserStrategy.CurrentUserContext.GetSpanInfo(IM2.MAIN.Events.Span.Break); }
        }

        public StartEndBreakMenuItem()
        {
            NoBreaksToday = Translator.Translate("NoBreaksToday", "No breaks taken today");
            StartOfBreak = Translator.Translate("StartOfBreak", "Start Break");
            EndOfBreak = Translator.Translate("EndOfBreak", "End Break");
            SubTitleLastStartedAt = Translator.Translate("SubTitleLastStartedAt", "Break started {0} ({1:0} minutes)");
            SubTitleLastEndedAt = Translator.Translate("SubTitleLastEndedAt", "Break ended {0}");
            LogOnFirst = Translator.Translate("LogOnFirst", "Log user on before starting break");
        }

        protected override ImageResourceCache StartIcon { get { return MenuIcons.BreakStart; } }
        protected override ImageResourceCache EndIcon { get { return MenuIcons.BreakEnd; } }

    }
}
