/*
 * Menu entry that shows the primary user from UserAPI as its subtitle, or the logged-off text when
 * there is none. Its icon can be replaced from menu configuration through ReadConfig. The subtitle
 * is refreshed only when the entry is activated.
 */
using System.Xml;
using Evvinia.CEApp.Menu;
using Evvinia.CEApp.Processes.UserActivities;
using static Evvinia.CEApp.Processes.UserActivity;
using Evvinia.Resources;

namespace Evvinia.CEApp.ConcreteMenuItems
{
    internal class UserActivitiesMenuItem : MenuItem, IMenuConfigReader
    {
        private readonly string NoLoggedOnUsers;
        private readonly string PrimaryUser;

        public UserActivitiesMenuItem()
        {
            Title = Translator.Translate("Title", "User Activities");
            Icon = MenuIcons.SetClock;
            NoLoggedOnUsers = Translator.Translate("NoLoggedOnUsers", "Currently logged off");
            PrimaryUser = Translator.Translate("PrimaryUser", "Primary User: {0}");
        }

        public void ReadConfig(XmlReader configSettings)
        {
            // An absent or empty Icon attribute keeps the default clock icon. When the attribute
            // is present, IconSource is resolved through Manager.LookupSource to locate the image.
            if (!string.IsNullOrEmpty(configSettings["Icon"]))
            {
                Icon = new ImageResourceCache(configSettings["Icon"], Manager.LookupSource(configSettings["IconSource"]));
            }
        }

        private void UpdateStatus()
        {
            var user = UserAPI.PrimaryUser;
            if (user != null)
            {
                SubTitle = string.Format(PrimaryUser, user);
            }
            else
            {
                SubTitle = NoLoggedOnUsers;
            }
        }


        public override void Activate()
        {
            UpdateStatus();
        }
    }
}
