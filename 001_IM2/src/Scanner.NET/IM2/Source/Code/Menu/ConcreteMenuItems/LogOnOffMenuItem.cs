/*
 * Menu entry that switches between log-on and log-off wording depending on whether the current
 * user context holds a user. All texts are translated once in the constructor. UpdateStatus picks
 * the title, subtitle and icon from them, and Activate calls it. The entry is therefore refreshed
 * only when it is activated or when UpdateStatus is called directly.
 */
using Evvinia.CEApp.Menu;
using static Evvinia.CEApp.Processes.UserActivity;
using Evvinia.Resources;

namespace Evvinia.CEApp.ConcreteMenuItems
{
    public class LogOnOffMenuItem : MenuItem
    {
        private readonly string LogOff;
        private readonly string LogOn;
        private readonly string CurrentlyLoggedOn;
        private readonly string CurrentlyLoggedOff;

        public LogOnOffMenuItem()
        {
            LogOff = Translator.Translate("LogOff", "Log Off");
            LogOn = Translator.Translate("LogOn", "Log On");
            CurrentlyLoggedOff = Translator.Translate("CurrentlyLoggedOff", "Currently logged off");
            CurrentlyLoggedOn = Translator.Translate("CurrentlyLoggedOn", "{0} is logged on");
        }

        public void UpdateStatus()
        {
            if (UserStrategy.CurrentUserContext.CurrentUser != null)
            {
                Title = LogOff; 
                // The {0} placeholder is filled with the user object's ToString result.
                SubTitle = string.Format(CurrentlyLoggedOn, UserStrategy.CurrentUserContext.CurrentUser.ToString());
                Icon = MenuIcons.Logoff;
            }
            else
            {
                Title = LogOn;
                SubTitle = CurrentlyLoggedOff;
                Icon = MenuIcons.Logon;
            }
        }

        public override void Activate()
        {
            UpdateStatus();
        }
    }
}
