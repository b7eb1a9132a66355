/*
 * Lunch entry built on StartEndBreakMenuItemBase. It uses the Lunch span from the current user
 * context, lunch wording and the same break start and end icons, so only the texts distinguish it
 * from the break entry. Through MaxHoursSinceBreakToReport, the base treats a lunch that ended
 * more than 12 hours ago as no lunch today.
 */
using Evvinia.CEApp.Processes;
using static Evvinia.CEApp.Processes.UserActivity;
using Evvinia.Resources;

namespace Evvinia.CEApp.ConcreteMenuItems
{
    public class StartEndLunchBreakMenuItem:StartEndBreakMenuItemBase
    {
        protected override StartAndEndOfInfo EventInfo
        {
            get { return UserStrategy.CurrentUserContext.GetSpanInfo(IM2.MAIN.Events.Span.Lunch); }
        }

        public StartEndLunchBreakMenuItem()
        {
            NoBreaksToday = Translator.Translate("NoBreaksToday", "No lunch taken today");
            StartOfBreak = Translator.Translate("StartOfBreak", "Start Lunch");
            EndOfBreak = Translator.Translate("EndOfBreak", "End Lunch");
            SubTitleLastStartedAt = Translator.Translate("SubTitleLastStartedAt", "Lunch started {0} ({1:0} minutes)");
            SubTitleLastEndedAt = Translator.Translate("SubTitleLastEndedAt", "Lunch ended {0}");
            LogOnFirst = Translator.Translate("LogOnFirst", "Log user on before starting lunch");
        }

        protected override ImageResourceCache StartIcon { get { return MenuIcons.BreakStart; } }
        protected override ImageResourceCache EndIcon { get { return MenuIcons.BreakEnd; } }
    }
}
