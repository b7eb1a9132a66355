/*
 * After logon, keeps user records consistent with this device. When no previous user was still
 * logged on, it loads every user whose logged-on name equals this device's ESN. It blanks that
 * field for users absent from the logged-on list and saves only if something changed. Otherwise it
 * records a PreviousUserLoggingOn event for the scheduled user. Either way it ends with Next and
 * branch 0.
 */
namespace Evvinia.CEApp.Processes.UserActivities
{
    using System.Linq;
    using IM2.MAIN;
    using BraneRio;
    using Evvinia.CEApp.ProcessControl;
    using Evvinia.CEApp;
using EntitySpaces.DynamicQuery;

    public class StandardPostLogonUpdateHhtTable : SimpleProcessControlLogic
    {

        #region private methods

        private void ClearThisHHTForOtherUsers()
        {
            // If a user was not logged in before we need to get rid of the ESN for any other users if it exists.
              BraneRio.MUserQuery tbq = new BraneRio.MUserQuery();
              tbq.Where(tbq.LoggedOnUniqueName == Evvinia.CEApp.HHT.Hardware.Instance.Device.ESN);

              MUserCollection userCollection = new MUserCollection();
              try
              {
                  userCollection.Load(tbq);
                  foreach (BraneRio.MUser user in userCollection)
                  {
                      // Users still in the logged-on list keep the ESN; only the others are
                      // released.
                      if (!UserActivity.UserAPI.LoggedOn.Any(loggedOn => user.UserID == loggedOn.UserID))
                      {
                          user.LoggedOnUniqueName = "";
                      }
                  }
                  // Save is skipped when no user was changed.
                  if (userCollection.IsDirty)
                  {
                      userCollection.Save();
                  }
              }
              finally
              {
                  // Disposal runs even if Load or Save throws.
                  if (userCollection != null)
                  {
                      userCollection.Dispose();
                  }
              }
        }

        #endregion

        #region IProcessControl
        
        public override void Run()
        {

            if (!UserActivity.UserStrategy.CurrentUserContext.PreviousUserLoggedOn)
            {
                ClearThisHHTForOtherUsers();
            }
            else
            {
                // make a note if not logged out the standard way
                EventRecording.Instant(IM2.MAIN.Events.Instant.PreviousUserLoggingOn, new EventData(UserActivity.UserAPI.ScheduledUser.UserID), Context.Inferred);
            }

            WorkflowResult = new WorkflowResults(ProcessResults.Next, 0);
        }

        #endregion

    }
}
