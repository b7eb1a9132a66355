/*
 * Runs a one-form workflow in which the driver confirms a job's location on the ValidateLocation
 * form. Loading fills that form from the current job's site name, postcode, comma-split address
 * and location identifier. Once the workflow completes, PostProcess writes a result summary, end
 * time and end GPS position to the captured task record. It then sets the done status and runs the
 * base post-processing inside one transaction.
 */
using System;
using Evvinia.CEApp.Process;
using Evvinia.CEApp.ProcessControl;
using Evvinia.CEApp.Menu;
using Evvinia.CEApp.Forms;
using EntitySpaces.Interfaces;
using Evvinia.CEApp;
using Evvinia.CEApp.ConcreteMenuItems;

namespace Evvinia.CEApp.Processes
{
    class ValidateLocationProcess : TaskProcessControllerBase
    {
        #region constructor
        public ValidateLocationProcess()
        {
            flowControl = new WorkBranches
            {
                WorkBranch.Inst<ValidateLocation>()
            };
        }

 
        #endregion
        protected override void PostProcess()
        {
            // Any result other than Complete skips everything below, including base.PostProcess,
            // so the task record is left untouched.
            if (WorkFlowResult == ProcessResults.Complete)
            {
                // With no location identifier the summary is the captured address; otherwise it
                // names the identifier, so "L12" gives "Location: L12".
                if (string.IsNullOrEmpty(JobController.JobInfo.LocationIdentifier))
                {
                    CapturedTaskRecord.SetSimpleResultSummary(JobController.JobInfo.CapturedAddress);
                }
                else
                {
                    CapturedTaskRecord.SetSimpleResultSummary(string.Format("Location: {0}", JobController.JobInfo.LocationIdentifier));
                }
                CapturedTaskRecord.TaskActualEnd = Clock.UtcNow; 
                CapturedTaskRecord.TaskActualEndGPS = AppGlobals.RecordLatestGPS();


                // Complete is called only if SetDefaultDoneStatus and base.PostProcess both return
                // without throwing, so the status change and the base work commit together.
                using (esTransactionScope transScope = new esTransactionScope())
                {                
                    SetDefaultDoneStatus();           
                    base.PostProcess();
                    transScope.Complete();
                }
            }
        }

        public override string Name
        {
            get { return "ValidateLocationProcess"; }
        }

        public override void Update(IProcessControlUI f)
        {
        }

        public override void Loading(IProcessControlUI f)
        {
            // Loading acts only on a ValidateLocation form and ignores any other form.
            if (f is ValidateLocation)
            {
                ValidateLocation validationForm = f as ValidateLocation;
                
                string companyName = JobController.JobInfo.SiteName;
                // There is no trimming, so "1 High St, Town" gives "1 High St" and " Town", with
                // the leading space kept.
                string[] addressLines = JobController.JobInfo.FullAddress.Split(',');
                validationForm.SetLocationAddress(companyName, JobController.JobInfo.Postcode, addressLines);
                validationForm.LocationIDMandatory = JobController.JobInfo.LocationIdentifierMandatory;
                validationForm.LocationID = JobController.JobInfo.LocationIdentifier;
            }
        }

        /// <summary>
        /// The menu entry shows the job's addressee as its subtitle.
        /// </summary>
        public override MenuItem PreferredMenuItem()
        {
            return new ValidateLocationMenuItem 
            {
                SubTitle = JobController.JobInfo.Addressee 
            };
        }
    }
}
