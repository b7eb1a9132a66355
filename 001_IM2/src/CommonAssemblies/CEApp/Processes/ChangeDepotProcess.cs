/*
 * Lets the user pick a different operating site (depot) through ChangeOperatingSiteForm. The
 * form's list comes from GetOperatingSites, whose display column and order depend on the
 * OperatingSiteFormat setting. When the form reports Next, Update saves the chosen ID into the
 * active configuration, notifies the application, reloads the configuration cache, records an
 * event and marks the workflow Done. PostProcess then checks the time zone for whatever site is
 * stored.
 */
using Evvinia.CEApp.Forms;
using Evvinia.CEApp.Menu;
using Evvinia.CEApp.ProcessControl;
using Evvinia.CEApp.ConcreteMenuItems;
using BraneRio;
using Evvinia.CEApp.Process;
using EntitySpaces.DynamicQuery;
using Evvinia.CEApp.AppWide;

namespace Evvinia.CEApp.Processes
{
    public class ChangeDepotProcess : StandardProcessControllerBaseX, IChangeOperatingSiteObserver
    {

        /// <summary>
        /// The query is dependent upon the value of the application setting 'OperatingSiteFormat'.
        /// </summary>
        public VSitesCollection GetOperatingSites()
        {
            VSitesCollection sites = new VSitesCollection();

            EntitySpaces.DynamicQuery.esQueryItem rowSelectExpression = null;
            EntitySpaces.DynamicQuery.esOrderByItem orderByExpression = null;

            // "1" and "3" sort by site name and "2" by site ID. Any other value, including null,
            // uses ChangeSiteFormat0 sorted by name.
            switch (Program.BaseConfig.ActiveSettings.OperatingSiteFormat)
            {
                case "1":
                    rowSelectExpression = sites.Query.ChangeSiteFormat1;
                    orderByExpression = sites.Query.OrderBySiteName;
                    break;
                case "2":
                    rowSelectExpression = sites.Query.ChangeSiteFormat2;
                    orderByExpression = sites.Query.OrderBySiteID;
                    break;
                case "3":
                    rowSelectExpression = sites.Query.ChangeSiteFormat3;
                    orderByExpression = sites.Query.OrderBySiteName;
                    break;
                default:
                    rowSelectExpression = sites.Query.ChangeSiteFormat0;
                    orderByExpression = sites.Query.OrderBySiteName;
                    break;
            }

            // Each row carries SiteID, then the format-specific column, then SiteName.
            sites.Query
                .Select(sites.Query.SiteID, rowSelectExpression, sites.Query.SiteName)
                .OrderBy(orderByExpression);

            sites.Query.Load();

            return sites;
        }

        public ChangeDepotProcess()
            : base()
        {
            this.flowControl = new Evvinia.CEApp.Process.WorkBranches {
                Evvinia.CEApp.Process.WorkBranch.Inst<ChangeOperatingSiteForm>()

            
            
            }; //end of flow control
        }

        /// <summary>
        /// Update Result... updates the OperatingSiteID and records the selection
        /// </summary>
        /// <param name="operatingSiteID">ID of the Operating Site</param>
        public void UpdateResult(string operatingSiteID)
        {
            // The setting is written and saved before OnOperatingSiteSelected and the cache reload
            // run.
            Program.BaseConfig.ActiveSettings.OperatingSite = operatingSiteID;
            Program.BaseConfig.SaveConfigChanges();

            Program.AppEntryPoint.OnOperatingSiteSelected();
            ConfigurationCache.ReInitialise();
            // The event carries the selected ID; its second field is empty.
            EventRecording.Instant(IM2.MAIN.Events.Instant.OperatingSiteSelected,
                                      new EventData(operatingSiteID, ""), Context.Inferred);
        }

        protected override void PostProcess()
        {
            base.PostProcess();
            // Runs after the base post-processing and reads the setting back. It uses the site
            // saved by UpdateResult, or the previous one if the form did not report Next.
            TimeZoneControl.CheckSiteTimeZone(Program.BaseConfig.ActiveSettings.OperatingSite);
        }
        /// <summary>
        /// The 'interface' implementation
        /// </summary>
        /// <param name="f"></param>

        public override void Update(IProcessControlUI f)
        {
            if (f is ChangeOperatingSiteForm)
            {
                ChangeOperatingSiteForm changeOperatingSiteForm = f as ChangeOperatingSiteForm;

                // Only Next saves the choice; any other result leaves the setting unchanged and
                // passes through as it is.
                if (f.WorkflowResult == ProcessResults.Next)
                {
                    UpdateResult(changeOperatingSiteForm.OperatingSiteID);

                    // Replacing Next with Done ends the process after its single form.
                    f.WorkflowResult = ProcessResults.Done;
                }

            }
        }

        public override void Loading(IProcessControlUI f)
        {
        }
        /// <summary>
        /// overrides the base method to enable a specialised menu item to be constructed, since
        /// the depot has specialised behaviour to track what's changed since it's last synchronised.
        /// </summary>
        /// <returns></returns>
        public override Menu.MenuItem PreferredMenuItem()
        {
            return new ConcreteMenuItems.ChangeDepotMenuItem();
        }
    }
}
