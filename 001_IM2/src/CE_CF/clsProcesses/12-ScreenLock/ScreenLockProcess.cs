/*
 * Screen lock workflow that shows the lock dialog and routes its result to a user-activity check,
 * a reboot or an application stop. After a lock timeout, the user activities sentry runs. When
 * that sentry reports false, the flow moves to a logon sentry and then to a logon step. The logon
 * step opens the log on/off workflow only if the app-wide ShowLogonAfterLock flag is set. The
 * reboot step flags the application to stop for a scheduled reboot and aborts the task.
 */
using System.Windows.Forms;


namespace Evvinia.CEApp.Processes
{
    using Evvinia.CEApp.ProcessControl;
    using Evvinia.CEApp.Process;

    using Evvinia.CEApp.Menu;


    public class ScreenLockProcess : StandardProcessControllerBaseX
    {
        public override string Name
        {
            get { return "ScreenLockProcess"; }
        }

        public override void Update(IProcessControlUI f)
        {
        }

        public override void Loading(IProcessControlUI f)
        {
        }

        public override MenuItem PreferredMenuItem()
        {
            return null;
        }





        // Methods
        public ScreenLockProcess()
            : base()
        {
            // Each Inst entry is a step, and When(n).Go<T>() pairs the step's numeric result n
            // with the next step T; the lock results are cast from the ScreenLockResults enum so
            // they compare as those integers.
            flowControl = new WorkBranches
            {              
                WorkBranch.Inst<CallScreenLock>().When((int)MenuScreens.ScreenLock.ScreenLockResults.LockScreenTimeout).Go<UserActivitiesSentryCheck>().
                                              When((int)MenuScreens.ScreenLock.ScreenLockResults.ScreenLockReboot).Go<ScreenLockReboot>().
                                              When((int)MenuScreens.ScreenLock.ScreenLockResults.StopApplication).Go<AppStopping>(),

                WorkBranch.Inst<UserActivitiesSentryCheck>().When((int)ProcessResults.Done).Go<ShowLogonSentry>(),
                WorkBranch.Inst<ShowLogonSentry>().When((int)ProcessResults.Done).Go<ScreenLockLogOnProcess>(),
                WorkBranch.Inst<ScreenLockReboot>(),
                WorkBranch.Inst<AppStopping>(),
                WorkBranch.Inst<ScreenLockLogOnProcess>()                                
            };
        }
    }



    public class ShowLogonSentry : SentryLogic
    {
        public override void RunSentry()
        {
			// Wraps the ShowLogonAfterLock flag through the sentry result helper, alongside a Next
			// result.
			WorkflowResult = new WorkflowResults(ProcessResults.Next, MenuScreens.Sentries.SentryWF.SentryResult(Evvinia.CEApp.AppWide.AutoLockProcess.ShowLogonAfterLock));          
        }
    }


	public class CallScreenLock : SimpleProcessControlLogic
	{
		public override void Run()
		{
			// The provider is built from its type name by the factory, and both it and the dialog
			// are disposed when the block exits.
			using (Evvinia.CEApp.Processes.ScreenLock.ILockScreenInfoProvider provider = FactoryX.CreateFromName<Evvinia.CEApp.Processes.ScreenLock.ILockScreenInfoProvider>("Evvinia.CEApp.Processes.ScreenLock.LockScreenInfoProvider"))
            using (Evvinia.CEApp.Forms.ScreenLock.ScreenLock screenLock = new Evvinia.CEApp.Forms.ScreenLock.ScreenLock() { LockInfoProvider = provider })
			{

				screenLock.ShowDialog();
				// The result is copied while the dialog is still inside its using block; it is the
				// value the branch table routes on.
				WorkflowResult = screenLock.WorkflowResult;
			}
		}
	}


    public class UserActivitiesSentryCheck : SimpleProcessControlLogic
    {
        public override void Run()
        {
            // Defaults to Next. Only a false sentry result below changes it to Done, which is the
            // one result the table maps from this step to ShowLogonSentry.
            WorkflowResult = new WorkflowResults(ProcessResults.Next, 0);  

            //Initiate the user activity sentry process
            ISentryProcessController sentry = FactoryX.Create<ISentryProcessController>("UserActivitiesSentry");
            sentry.ProcessFlow();

            if (!sentry.SentryResult)
                WorkflowResult = new WorkflowResults(ProcessResults.Done, 0);
        }
    }

    public class ScreenLockLogOnProcess : SimpleProcessControlLogic
    {
        public override void Run()
        {
            // Logon is shown only when the app-wide flag is set; either way this step reports
            // Done.
            if (Evvinia.CEApp.AppWide.AutoLockProcess.ShowLogonAfterLock)
            {
                IWorkFlow wf = FactoryX.Create<IWorkFlow>("UserActivities.LogOnOffProcess");
                wf.ProcessFlow();
            }
            WorkflowResult = new WorkflowResults(ProcessResults.Done, 0);
        }
    }


    public class ScreenLockReboot : SimpleProcessControlLogic
    {
        public override void Run()
        {           
          // Flags the application to stop with a reboot tagged Scheduled; aborting the task then
          // ends this workflow.
          AppGlobals.SetStopApplication("Reboot", "Scheduled");
          //Reboot
          WorkflowResult = ProcessResults.AbortTask;
        }
    }
}
