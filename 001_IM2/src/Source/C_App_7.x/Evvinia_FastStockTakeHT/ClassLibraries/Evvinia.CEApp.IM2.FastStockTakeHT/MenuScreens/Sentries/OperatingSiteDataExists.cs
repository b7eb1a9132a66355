/*
 * Sentry step that counts the rows of the V_Sites view with a raw scalar query. One or more rows
 * give branch 0. No rows set the SynchronisationRequired message and give branch 1.
 */
using EntitySpaces.Core;
using Evvinia.CEApp.Language;
using Evvinia.CEApp.ProcessControl;
using Evvinia.CEApp;
using EntitySpaces.DynamicQuery;

namespace Evvinia.CEApp.MenuScreens.Sentries
{
    public class OperatingSiteDataExists : SentryLogic
    {
        public override void RunSentry()
        {
            EntitySpaces.Core.esUtility util = new EntitySpaces.Core.esUtility();

            // ExecuteScalar returns an object, so the count(*) value is unboxed to int before the
            // test. An empty view gives 0 and so takes the failing branch.
            int count = (int)util.ExecuteScalar(esQueryType.Text, "SELECT count(*) FROM V_Sites");
            if (count>0)
            {
                WorkflowResult = new WorkflowResults(ProcessResults.Next, 0);
            }
            else
            {
                MessageObserver.UserErrorMessage = Evvinia.CEApp.Language.UserErrorMessages.SynchronisationRequired;
                WorkflowResult = new WorkflowResults(ProcessResults.Next, 1);
            }
        }
    }
}
