/*
 * Runs a single-screen process that shows SatNavForm and gives it the postcode set on the process
 * before the form loads.
 */
using Evvinia.CEApp.ConcreteMenuItems;
using Evvinia.CEApp.Menu;
using Evvinia.CEApp.Process;
using Evvinia.CEApp.Processes;
using Evvinia.CEApp.Forms;
using Evvinia.CEApp.ProcessControl;

namespace Evvinia.CEApp.Processes
{
	public class SatNavProcess : StandardProcessControllerBaseX, ISatNavProcessObserver
	{
        private string postCode;

        public string PostCode
        {
            get { return postCode; }
            set { postCode = value; }
        }

		public override void Update(IProcessControlUI f)
		{
		}

		/// <summary>
		/// Only a SatNavForm receives the postcode; other forms are ignored, and Update copies
		/// nothing back.
		/// </summary>
		public override void Loading(IProcessControlUI f)
		{
			SatNavForm satNavForm = f as SatNavForm;
			if (satNavForm != null)
			{
				satNavForm.PostCode = PostCode;
			}
		}

		public SatNavProcess()
        {
            flowControl = new WorkBranches
            (
                WorkBranch.Inst<SatNavForm>()
            );
        }

        public override MenuItem PreferredMenuItem()
        {
            return new SatNavMenuItem();
        }
    }
}
