/*
 * Process step that asks for a password before a menu item runs. The result is Next(0) unless the
 * selected item's password scheme is "System" and the password process reports failure. In that
 * case the result is Next(1).
 */
using System;
using Evvinia.CEApp.MenuScreens;
using Evvinia.CEApp.ProcessControl;

namespace Evvinia.CEApp.Processes
{
    public class SecurityCheck : SimpleProcessControlLogic
    {
        public const int Authorised = 0;
        public const int Denied = 1;

        public override void Run()
        {
            //set default
            this.WorkflowResult = new WorkflowResults(ProcessResults.Next, 0);

            IMenuController menuObserver = this.Observer as IMenuController;
            if (menuObserver != null)
            {
                string passwordScheme = menuObserver.SelectedMenuItem.PasswordScheme;
                // Only the exact scheme "System" triggers a prompt; any other value passes without
                // a check.
                if (!String.IsNullOrEmpty(passwordScheme) &&
                    passwordScheme == "System")
                {
                    //fire up process
                    using (var process = new PasswordProtectProcess
                                            {
                                                PasswordScheme = passwordScheme,
                                                SelectedMenu = menuObserver.SelectedMenuItem
                                            })
                    {
                        process.ProcessFlow();

                        // The process has finished its flow by this point, and it is disposed when
                        // the using block ends.
                        if (!process.PasswordOK)
                        {
                            this.WorkflowResult = new WorkflowResults(ProcessResults.Next, 1);
                        }
                    }
                }
            }
        }
    }
}
