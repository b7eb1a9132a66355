/*
 * Provides shared helpers for logon and logoff forms, choosing what to do from the interfaces a
 * form implements. Loading fills in the configured operating site on a logon form. On a disclaimer
 * form it shows the customer logo and the disclaimer text from the Config group. Update logs on
 * with the form's site and user IDs, or logs off the current user context.
 */
using Evvinia.CEApp.ProcessControl;
using Evvinia.CEApp.Forms;

namespace Evvinia.CEApp.Processes.UserActivities
{
    public static class StandardLogOnOffProcess
    {
        public static void Update(IProcessControlUI f)
        {
            ILogonSource ls = f as ILogonSource;
            ILogoffSource lf = f as ILogoffSource;
            if (ls != null)
            {
                UserActivity.UserStrategy.CurrentUserContext.Logon(ls.OperatingSiteID, ls.UserID);
            }
            // Both checks run in this order, so a form implementing both interfaces logs on and
            // then immediately logs off.
            if (lf != null)
            {
                UserActivity.UserStrategy.CurrentUserContext.Logoff();
            }
        }

        public static void Loading(IProcessControlUI f)
        {           
            ILogonUI log = f as ILogonUI;
            if (log != null)
            {
                log.SetOperatingSiteID(Program.BaseConfig.ActiveSettings.OperatingSite);
            }

            IDisclaimerForm disclaimerForm = f as IDisclaimerForm;
            if (disclaimerForm != null)
            {
                ConfigurationLoader cfl = new ConfigurationLoader(@"Config");
                // A missing setting falls back to the text "Standard".
                string disclaimerText = cfl[@"LogOnDisclaimerText"] ?? "Standard";
                disclaimerForm.ShowImage(Program.BaseConfig.CustomerLogo);
                disclaimerForm.DisclaimerText(disclaimerText);
            }
        }
    }
}
