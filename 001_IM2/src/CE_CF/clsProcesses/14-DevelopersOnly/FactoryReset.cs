/*
 * Factory reset process that shows one task confirmation form with a translated warning. When the
 * user confirms, it stops synchronisation, flags the application for a reboot and moves the form
 * to Done.
 */
namespace Evvinia.CEApp.Processes
{
	using Evvinia.CEApp.ProcessControl;
	using Evvinia.CEApp.Process;


	public class FactoryResetProcess : StandardProcessControllerBaseX
	{
		public override void Update(IProcessControlUI f)
		{
			Forms.TaskConfirmForm cfrm = f as Forms.TaskConfirmForm;
			// Acts only on a confirmed form whose result is Next; any other result is left
			// unchanged.
			if (cfrm != null  &&  cfrm.WorkflowResult == ProcessResults.Next)
			{
				// otherwise you cannot rewrite the database
				Evvinia.Synchronization.Client.IM2SyncManager.AbortSynchronisation();
                
                // Flags the application to stop for a reboot tagged FactoryReset.
                AppGlobals.SetStopApplication("Reboot", "FactoryReset");
                cfrm.WorkflowResult = ProcessResults.Done;      //allows form to close (animated)
			}
		}

		public override void Loading(IProcessControlUI f)
		{
			if (f is Forms.TaskConfirmForm)
			{
				Forms.TaskConfirmForm cfrm = f as Forms.TaskConfirmForm;
				ITranslator tr = TranslatorFactory.ForName(this.Name);
				// English default text passed to the translator under the key ConfirmText.
				string captext = "This will reset the device back to its original configuration. All data and modified settings will be lost.\n\n\nPlease confirm the request.";
				cfrm.ConfirmText = tr.Translate("ConfirmText", captext);
			}
		}

		public override Evvinia.CEApp.Menu.MenuItem PreferredMenuItem()
		{
            return new Evvinia.CEApp.ConcreteMenuItems.FactoryResetMenuItem();
		}

		#region Constructor and Destructor

		public FactoryResetProcess()
			: base()
		{
            flowControl = new WorkBranches 
			{			
				WorkBranch.Inst<Forms.TaskConfirmForm>()
			};			
		}
		#endregion
	}
}
