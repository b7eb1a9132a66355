/*
 * Password-protect process that shows a single PasswordProtect form and records that it completed.
 * Loading gives the form the expected password, produced by the system password algorithm that
 * PasswordScheme selects, so PasswordScheme must be set before the form loads. Update sets
 * PasswordOK when the form reports back, so a calling process can read the outcome afterwards.
 * PreferredMenuItem copies the icon, title and scheme from SelectedMenu and adds today's date,
 * formatted as day, full month name and year, as the subtitle.
 */
using System;

namespace Evvinia.CEApp.Processes
{
	using Evvinia.CEApp.ProcessControl;
	using Evvinia.CEApp.Process;
	using Evvinia.CEApp.Menu;
	using Evvinia.CEApp.Forms;

	internal class PasswordProtectProcess : StandardProcessControllerBaseX, IWorkFlow, IPasswordProcessObserver
	{
		private readonly Evvinia.CEApp.FormatProviders.DateFormatProv fmtProv = new Evvinia.CEApp.FormatProviders.DateFormatProv();

		public PasswordProtectProcess() : base()
		{
			flowControl = new WorkBranches
			{
				WorkBranch.Inst<Forms.PasswordProtect>()
			};
		}

        public System.IFormatProvider FormatProvider { get { return fmtProv; } }

		public override string Name
		{
			get { return "PasswordProtectProcess"; }
		}


		public override void Update(IProcessControlUI f)
		{
			// Any Update from the form counts as success; this class never sets the flag back to
			// false.
			if (f is PasswordProtect)
				this.PasswordOK = true;
		}

        public override void Loading(IProcessControlUI f)
		{
			if (f is PasswordProtect)
			{
				PasswordProtect passfrm = f as PasswordProtect;
                passfrm.TodaysPassword = Evvinia.CEApp.AppWide.SystemPassword.SelectPasswordAlgorithm(PasswordScheme);
			}
		}

        public MenuItemSelected SelectedMenu { get; set; }

        public override  MenuItem PreferredMenuItem()
        {
            PasswordMenuItem mi = new PasswordMenuItem();
            // SelectedMenu must be set before this is called, because its icon, title and scheme
            // are read straight onto the new item.
            mi.Icon = SelectedMenu.Icon;
            mi.Title = SelectedMenu.Title;
            mi.PasswordScheme = SelectedMenu.PasswordScheme;
            mi.SubTitle = TranslatorFactory.ForGlobal().Date(Clock.Now, "dd MMMM yyyy");
            return mi;
        }


        class PasswordMenuItem : MenuItem
        {
            public PasswordMenuItem()
                : base()
            {

            }
        }


        #region IPasswordProcessObserver Implementations

        #region password input

        public string PasswordScheme { get; set; }

        public bool PasswordOK { get; private set; }    //Required when contol is a Process containing a UI and is invoked by another process eg. via Branch

        #endregion
    
        #endregion

    }
		
}
