/*
 * Provides a single-user strategy with one fixed user context that is never switched, plus
 * translated header format strings. The constructor calls ResetLanguage, which replaces the
 * context and reloads the formats, so any user held in the old context is dropped. RecoverContext
 * restores the user whose IDs were saved in app recording, and every user property reads that one
 * context's current user.
 */
using System.Collections.Generic;
using Evvinia.Synchronization.Client;

namespace Evvinia.CEApp.Processes.UserActivities
{
    public class SingleUserStrategy : IUserStrategy, IUserAPI
    {
        UserContext SingleUserContext;

        public SingleUserStrategy()
        {
            ResetLanguage();
        }

        public void ResetLanguage()
        {
            var translator = TranslatorFactory.ForName("UserStrategy");
            // A new context starts with CurrentUser null; the IDs recorded under "SingleUser1" are
            // not touched here.
            SingleUserContext = new UserContext("SingleUser1", translator.Translate("User1", "USER 1"));
            HeaderTextFormat = translator.Translate("WorkingDayFormat", "WORKING DAY - {0}");
            ConfirmBreakHeaderTextFormat = translator.Translate("ConfirmBreakFormat", "CONFIRM BREAK - {0}");
            ConfirmPOAHeaderTextFormat = translator.Translate("ConfirmPOAFormat", "CONFIRM POA - {0}");
            ViewTimeLogHeaderTextFormat = translator.Translate("ViewTimeLogFormat", "VIEW TIME LOG - {0}");
        }

        public bool MultiUser { get { return false; } }

        public bool NextUserContextEnabled { get { return false; } }

        public bool PreviousUserContextEnabled { get { return false; } }

        public string HeaderTextFormat { get; private set; }

        public string ConfirmBreakHeaderTextFormat { get; private set; }

        public string ConfirmPOAHeaderTextFormat { get; private set; }

        public string ViewTimeLogHeaderTextFormat { get; private set; }

        public UserContext CurrentUserContext { get { return SingleUserContext; } }

        /// <summary>
        /// Does nothing, since there is only one context; NextUserContextEnabled reports false.
        /// </summary>
        public void NextUserContext() { }

        public void PreviousUserContext() { }


        public void RecoverContext()
        {
            string OperatingSiteID, UserID;
            // Recovery needs recording to be available, the M_User table to exist and user data to
            // be valid for the active operating site; otherwise the context stays without a user.
            if (AppRecording.Available && SyncSchema.TableExists("M_User") && UserActivity.LogonStrategy.ValidateUserDataForOperatingSite(Program.BaseConfig.ActiveSettings.OperatingSite))
            {
                // Both IDs must load; if either is missing, nothing is restored and nothing is
                // deleted.
                if (AppRecording.TryLoad(SingleUserContext.ContextID, "OperatingSiteID", out OperatingSiteID) &&
                    AppRecording.TryLoad(SingleUserContext.ContextID, "UserID", out UserID))
                {
                    if (!string.IsNullOrEmpty(OperatingSiteID) && !string.IsNullOrEmpty(UserID))
                    {
                        SingleUserContext.ReLogon(OperatingSiteID, UserID);
                    }

                    // A failed relogon (empty IDs, or ReLogon finding no matching user) leaves
                    // CurrentUser null, so the recorded IDs are removed and the next recovery will
                    // not try them again.
                    if (SingleUserContext.CurrentUser == null)
                    {
                        AppRecording.Delete(SingleUserContext.ContextID, "OperatingSiteID");
                        AppRecording.Delete(SingleUserContext.ContextID, "UserID");
                    }
                }
            }
        }

        /// <summary>
        /// Yields zero or one user, depending on whether the context has a current user.
        /// </summary>
        public IEnumerable<User> LoggedOn { get { if (SingleUserContext.CurrentUser != null) yield return SingleUserContext.CurrentUser; } }

        public User PrimaryUser { get { return SingleUserContext.CurrentUser; } }

        public User ScheduledUser { get { return SingleUserContext.CurrentUser; } }


    }
}
