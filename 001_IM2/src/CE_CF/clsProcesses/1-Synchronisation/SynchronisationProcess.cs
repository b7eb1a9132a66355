/*
 * Synchronisation processes that show a comms status form and then the synchronisation form, and
 * give that form a sync control picked by a type string. Loading asks SynchronisationControl to
 * select the control for the type. It then passes the current control to the loaded form, but only
 * if the form implements ISynchronisationUI. Each subclass changes only the type string, so all of
 * them run the same two-form flow with a different kind of sync.
 */
namespace Evvinia.CEApp.Processes
{
	using System.Windows.Forms;


	using Evvinia.CEApp.Forms;
	using Evvinia.CEApp.Process;
	using Evvinia.CEApp.ProcessControl;

	public class SynchronisationProcess : StandardProcessControllerBaseX
	{
		public SynchronisationProcess()
			: base()
		{
			flowControl = new WorkBranches 
			{			
				WorkBranch.Inst<CommsStatusForm>().Next<Forms.Sync.SynchronisationForm>(),
				WorkBranch.Inst<Forms.Sync.SynchronisationForm>()
			}; 
		}

        /// <summary>
        /// Key passed to SynchronisationControl in Loading; the subclasses below override it with
        /// "Users", "Full" or "JobSet".
        /// </summary>
        protected virtual string SynchType { get { return "Main"; } }

		public override void Update(IProcessControlUI f)
		{
		}


		public override void Loading(IProcessControlUI f)
		{
			ISynchronisationUI ui = f as ISynchronisationUI;
			if (ui != null)
			{
				// Selection must happen first, because CurrentSyncControl is read on the next
				// line; swapping the calls would read it before this process's type is applied.
				SynchronisationControl.SetSynchronisationControl(SynchType); 
				ui.SetControl(SynchronisationControl.CurrentSyncControl);
			}
		}

        public override Evvinia.CEApp.Menu.MenuItem PreferredMenuItem()
        {
            return new Evvinia.CEApp.ConcreteMenuItems.SynchronisationMenuItem();
        }
    }


	// ------------------------------ user synchronisation ------------------------------
	public class UserSynchronisationProcess : SynchronisationProcess
    {
		public override string Name
		{
			get{ return "UserSynchronization";}
		}

        protected override string SynchType { get { return "Users"; } }
    }

	// ------------------------------ full synchronisation ------------------------------
    public class FullSynchronisationProcess : SynchronisationProcess
    {
        protected override string SynchType { get { return "Full"; } }
    }

    // -------------------------- job set synchronisation ------------------------------
    public class JobSetSynchronisationProcess : SynchronisationProcess
    {
        protected override string SynchType { get { return "JobSet"; } }
    }



}
