/*
 * Opens the phone dialler as a modal dialog and fills it with numbers. It takes them from the job
 * last set as CurrentJobForPhoneScreen, followed by every number stored in the phone numbers
 * table. ShowPhoneDialler drops the calling form's top-most flag, shows the plain or emergency
 * dialler owned by the backing form and tracked on the active-form stack. Afterwards it clears
 * queued input and restores the calling form's top-most flag.
 */
using System;
using System.Windows.Forms;
using Evvinia.CEApp.Forms;
using static Evvinia.CEApp.Processes.RunActivity;
using Evvinia.EPOD.Forms.PhoneDialler;
using Evvinia.NativeMethods;
using System.Data.SqlServerCe;
using BraneRio;

namespace Evvinia.CEApp
{
    static class EPODGlobals
    {
        static IJobInfo _currentJobForPhoneScreen = null;
        /// <summary>
        /// Read when the dialler opens; null means only stored numbers are offered.
        /// </summary>
        public static IJobInfo CurrentJobForPhoneScreen { get { return _currentJobForPhoneScreen; } set { _currentJobForPhoneScreen = value; } }

        /// <summary>
        /// The emergency flag only selects the form type; both forms receive the same numbers and
        /// current job set ID.
        /// </summary>
        public static void ShowPhoneDialler(Form currentForm, bool emergencyButtonPressed)
        {
            currentForm.TopMost = false; // Z-order does not work correctly until we do this.
            try
            {
                // The dialog is disposed once ShowDialog returns.
                using (PhoneDiallerForm dialler = emergencyButtonPressed? new EmergencyPhoneDiallerForm() : new PhoneDiallerForm())
                {
                    dialler.DataCollection = GetPhoneNumbers();
                    dialler.JobSetID = JobSetStrategy.CurrentInternalJobSetID;
                    dialler.Owner = Program.BackingForm;
                    dialler.TopMost = true; // Z-order does not work correctly until we do this
                    // Pushed before ShowDialog blocks and popped after it returns, so the stack
                    // names the dialler while it is open.
                    AppGlobals.PushActiveForm(dialler);
                    dialler.ShowDialog();
                    AppGlobals.PopActiveForm();
                }
            }
            finally
            {
                // Runs even if the dialog throws; discards queued input before the calling form
                // becomes top-most again.
                Input.ClearInputQueue();
                currentForm.TopMost = true;
            }
        }


        /// <summary>
        /// Job numbers come first, PhoneNumber1 then PhoneNumber2, each skipped when empty, and
        /// both carry the job's contact name and the Job type.
        /// </summary>
        private static PhoneNumberBoundList GetPhoneNumbers()
        {
            PhoneNumberBoundList phoneNumbers = new PhoneNumberBoundList();
            if (CurrentJobForPhoneScreen != null)
            {
                if (!String.IsNullOrEmpty(CurrentJobForPhoneScreen.PhoneNumber1))
                    phoneNumbers.Add(new PhoneNumber()
                    {
                        ContactName = CurrentJobForPhoneScreen.ContactName,
                        Number = CurrentJobForPhoneScreen.PhoneNumber1,
                        NumberType = PhoneNumber.PhoneNumberType.Job
                    }
                    );
                if (!String.IsNullOrEmpty(CurrentJobForPhoneScreen.PhoneNumber2))
                    phoneNumbers.Add(new PhoneNumber()
                    {
                        ContactName = CurrentJobForPhoneScreen.ContactName,
                        Number = CurrentJobForPhoneScreen.PhoneNumber2,
                        NumberType = PhoneNumber.PhoneNumberType.Job
                    }
                    );
            }
            try
            {
                using (MPhoneNumbersCollection col = new MPhoneNumbersCollection())
                {
                    col.LoadAll();
                    foreach (MPhoneNumbers dataPhoneOption in col)
                    {
                        PhoneNumber pn = new PhoneNumber()
                                                    {
                                                        Number = dataPhoneOption.PhoneNumber,
                                                        ContactName = dataPhoneOption.Description,
                                                        NumberType =
                                                            dataPhoneOption.ManDown ? PhoneNumber.PhoneNumberType.ManDown :
                                                            (dataPhoneOption.EmergencyNumber == true ? PhoneNumber.PhoneNumberType.Emergency : PhoneNumber.PhoneNumberType.Site)
                                                    };
                        phoneNumbers.Add(pn);
                    }
                }
            }
            catch (SqlCeException)
            {
            }
            return phoneNumbers;
        }
    }
}
