/*
 * Turns each UserErrorMessages value into the settings for a simple confirm dialog: the message
 * text, icon, buttons and default result. GetSimpleConfirmFormSettings begins every call from a
 * warning with a single OK button. Its switch then sets the text and, for questions, replaces the
 * icon, buttons and default. Finally it passes the English text through the "UserErrorMessages"
 * translator, keyed by the enum member's name. GetPrerequisiteSettings returns short translated
 * phrases, from a separate "UserErrorMessagesPrereq" translator, that name a missing prerequisite.
 * The button arrays are built once, when the type is initialised, and every settings object that
 * uses them gets the same instances.
 */
using System.Windows.Forms;
using Evvinia.Controls;
using Evvinia.CEApp.Menu;
using Base = Evvinia.CEApp.Language.UserErrorMessages;
using Impl = Evvinia.CEApp.Language.UserErrorMessage.SimpleConfirmFormSettings;
using MenuImpl = Evvinia.Controls.MessagePanelMenuItem;

namespace Evvinia.CEApp.Language
{
    public class UserErrorMessage
    {
        /// <summary>
        /// Resource set name for the main translator. The keys inside it are the enum member names,
        /// which GetSimpleConfirmFormSettings takes with ToString.
        /// </summary>
        private const string ClassName = "UserErrorMessages";
        /// <summary>
        /// A separate resource set lets prerequisite phrases and full messages use the same enum
        /// name as a key without clashing. NoVehicleSet, for example, has an entry in each.
        /// </summary>
        private const string PrereqClassName = "UserErrorMessagesPrereq";

        /// <summary>
        /// Static initialisers run in textual order, so Translator is assigned before Ok and YesNo
        /// call the button factories that use it. If these fields moved below Ok, those calls would
        /// hit a null translator during type initialisation.
        /// </summary>
        private static readonly ITranslator Translator = TranslatorFactory.ForName(ClassName);
        private static readonly ITranslator PrereqTranslator = TranslatorFactory.ForName(PrereqClassName);

        /// <summary>
        /// Built once, so these button labels are translated only when the type is first
        /// initialised. Every settings object that uses the OK-only or Yes/No buttons gets these
        /// same array instances, so changing an element changes it for all later dialogs.
        /// </summary>
        private static readonly MenuImpl[] Ok = new[] {Impl.OKButton()};
        /// <summary>
        /// Yes comes first and No second; this is the order in which the items are handed to the
        /// message panel.
        /// </summary>
        private static readonly MenuImpl[] YesNo = new[] {Impl.YesButton(), Impl.NoButton()};

        /// <summary>
        /// Plain bag of dialog settings that GetSimpleConfirmFormSettings fills and callers read.
        /// Each static factory builds a new menu item on every call, pairing a translated label
        /// with the DialogResult that pressing it gives.
        /// </summary>
        public class SimpleConfirmFormSettings
        {
            public string Caption { get; set; }
            public string ConfirmText { get; set; }
            /// <summary>
            /// Icon for the dialog: Warning for plain errors, Question for the Yes/No
            /// confirmations.
            /// </summary>
            public MessageBoxIcon ConfirmUIType { get; set; }
            /// <summary>
            /// The choice treated as the default: Yes or No, set per message, for the question
            /// cases, and OK otherwise.
            /// </summary>
            public DialogResult DefaultResult { get; set; }
            public MessagePanelMenuItem[] MenuItems { get; set; }

            public static MessagePanelMenuItem OKButton()
            {
                // The key and the fallback text are the same English word, so a missing
                // translation still shows "OK".
                return new MessagePanelMenuItem(Translator.Translate("OK", "OK"), DialogResult.OK);
            }

            public static MessagePanelMenuItem CancelButton()
            {
                return new MessagePanelMenuItem(Translator.Translate("Cancel", "Cancel"), DialogResult.Cancel);
            }

            public static MessagePanelMenuItem NoButton()
            {
                return new MessagePanelMenuItem(Translator.Translate("No", "No"), DialogResult.No);
            }

            public static MessagePanelMenuItem YesButton()
            {
                return new MessagePanelMenuItem(Translator.Translate("Yes", "Yes"), DialogResult.Yes);
            }

        }

        /// <summary>
        /// Throws ArgumentException for any enum value that has no case, so every new
        /// UserErrorMessages member needs a case here. Example: ConfirmStartingEarlierJobs gives a
        /// Question icon, Yes/No buttons and a default of No, with its text translated under the
        /// key "ConfirmStartingEarlierJobs".
        /// </summary>
        public static SimpleConfirmFormSettings GetSimpleConfirmFormSettings(Base message)
        {

            // Defaults for a plain error: warning icon, one OK button, OK as the default. Cases
            // that set only ConfirmText keep all three.
            var s = new SimpleConfirmFormSettings
                       {
                           ConfirmUIType = MessageBoxIcon.Warning,
                           MenuItems = Ok,
                           DefaultResult = DialogResult.OK
                       };


            // The enum name is the translation key used after the switch; it is read here and the
            // switch does not change it.
            string name = message.ToString();
            switch (message)
            {
                case Base.TemporaryDatabaseError:
                    s.ConfirmText =
                        "A temporary error occurred while accessing the local database, please try again in a minute.";
                    break;

                case Base.UnknownError:
                    s.ConfirmText = "An error has occurred.";
                    break;

                case Base.MustSelectArrivedFirst:
                    s.ConfirmText = "You must select Arrived before starting any tasks.";
                    break;

                // Question cases replace all three defaults. Here No is the default, so starting a
                // job out of order needs an explicit Yes.
                case Base.ConfirmStartingEarlierJobs:
                    s.ConfirmText =
                        "There are earlier jobs scheduled prior to this job. Please confirm that you wish to start this job now";
                    s.ConfirmUIType = MessageBoxIcon.Question;
                    s.MenuItems = YesNo;
                    s.DefaultResult = DialogResult.No;
                    break;

                case Base.ConfirmStartingJobEarly:
                    // Not formatted here; {0:g} needs the caller to supply the time. For a
                    // DateTime, the g format gives the short date followed by the short time.
                    s.ConfirmText =
                        "This task is not due to start until {0:g}. Please confirm you wish to start this job now.";
                    s.ConfirmUIType = MessageBoxIcon.Question;
                    s.MenuItems = YesNo;
                    s.DefaultResult = DialogResult.No;
                    break;

                // Yes is the default here, unlike the out-of-order start confirmations above,
                // which default to No.
                case Base.IsThisJobComplete:
                    s.ConfirmText = "Is this job complete";
                    s.ConfirmUIType = MessageBoxIcon.Question;
                    s.MenuItems = YesNo;
                    s.DefaultResult = DialogResult.Yes;
                    break;
                // Same English text as ConfirmJobReject further down, but translated under a
                // different key, so the two translations can differ.
                case Base.RejectJob:
                    s.ConfirmText = "Please confirm that you wish to reject this job";
                    s.ConfirmUIType = MessageBoxIcon.Question;
                    s.MenuItems = YesNo;
                    s.DefaultResult = DialogResult.Yes;
                    break;
                // The {0} slot takes the name of a prerequisite. With "Vehicle Selection" from
                // GetPrerequisiteSettings in the slot, it reads "Cannot start this task because
                // Vehicle Selection has not been completed".
                case Base.TaskStartPrerequisitesNotMet:
                    // Value will be set later
                    s.ConfirmText = "Cannot start this task because {0} has not been completed";
                    break;
                case Base.JobArrivedPrerequisitesNotMet:
                    // Value will be set later
                    s.ConfirmText = "Cannot arrive at this job because {0} has not been completed";
                    break;
                case Base.JobStartedPrerequisitesNotMet:
                    // Value will be set later
                    s.ConfirmText = "Cannot start this job because {0} has not been completed";
                    break;

                case Base.RebootRequired:
                    s.ConfirmText = "Device must reboot to apply changes.";
                    break;

                case Base.CannotChangeOperatingSite:
                    s.ConfirmText = "Cannot change depot because a run for the current depot is already on the device";
                    break;
                case Base.NoOperatingSiteSelected:
                    // Several texts embed "\n\n\n" so that blank lines separate the problem from
                    // the instruction in the dialog body.
                    s.ConfirmText =
                        "There is no depot selected.\n\n\nPlease select a depot before proceeding.";
                    break;

                case Base.InvalidOperatingSiteSelected:
                    s.ConfirmText =
                        "Invalid depot in use.\nSelect Full Synchronisation or Change Depot from the Settings menu.";
                    break;

                case Base.InitialSynchronisationRequired:
                    s.ConfirmText =
                        "The system requires initial synchronisation.\n\n\nPlease wait or select Full Synchronisation from the Settings menu.";
                    break;
                case Base.SynchronisationRequired:
                    s.ConfirmText =
                        "The system requires synchronisation.\n\n\nPlease select Synchronisation from the menu.";
                    break;
                case Base.NoUsersExist:
                    s.ConfirmText =
                        "No users could be found.\n\nCheck users are created on the web portal and then select Synchronisation from the menu.";
                    break;
                // The logon checks share one sentence pattern, but each is a separate member with
                // its own translation key.
                case Base.NoUserLoggedOn:
                    s.ConfirmText = "This operation requires that a user is logged on";
                    break;
                case Base.UsersLoggedOn:
                    s.ConfirmText = "This operation requires that all user(s) are logged off";
                    break;
                case Base.NoPrimaryUserLoggedOn:
                    s.ConfirmText = "This operation requires that a primary user is logged on";
                    break;
                case Base.NoScheduledUserLoggedOn:
                    s.ConfirmText = "This operation requires that a scheduled user is logged on";
                    break;
                case Base.EndDayFirst:
                    s.ConfirmText = "End day before logging off";
                    break;
                case Base.EndBreakFirst:
                    s.ConfirmText = "End break before logging off";
                    break;
                case Base.NoJobSetIDSelected:
                    s.ConfirmText =
                        "There is no Run ID selected.\n\n\nPlease enter a Run ID before proceeding.";
                    break;

                // NoMessages and NOMESSAGES further down are separate enum members with different
                // wording and separate translation keys.
                case Base.NoMessages:
                    s.ConfirmText = "There are no messages to view";
                    break;
                case Base.NoJobListData:
                    s.ConfirmText =
                        "There are no Jobs.\nPlease wait or select synchronisation from the menu.";
                    break;
                case Base.SatNavNotInstalled:
                    s.ConfirmText = "Satellite Navigation is not available ";
                    break;
                case Base.NoVehicleSet:
                    s.ConfirmText = "No Vehicle has been set";
                    break;
                case Base.NoTrailerSet:
                    s.ConfirmText = "No Trailer has been set";
                    break;
                case Base.NoVehicleCheckRequired:
                    s.ConfirmText = "This Vehicle does not require checks";
                    break;
                case Base.VehicleChecksAlreadyDone:
                    s.ConfirmText = "Vehicle already checked";
                    break;
                case Base.NoTrailerCheckRequired:
                    s.ConfirmText = "This Trailer does not require checks";
                    break;
                case Base.TrailerChecksAlreadyDone:
                    s.ConfirmText = "Trailer already checked";
                    break;

                // Defaults to No, so accepting the default treats the unexpected answer as not
                // confirmed.
                case Base.QuestionnaireConfirmation:
                    s.ConfirmText = "The information you have entered is unexpected.\nPlease confirm that is correct.";
                    s.ConfirmUIType = MessageBoxIcon.Question;
                    s.MenuItems = YesNo;
                    s.DefaultResult = DialogResult.No;
                    break;
                case Base.ChangingJobSetPleaseWait:
                    s.ConfirmText = "Changing Jobs/Run ID, please wait or select synchronisation from the menu";
                    break;

                case Base.NoJobSetNotesAvailable:
                    s.ConfirmText = "This run has no notes to display";
                    break;
                case Base.DayNotStarted:
                    s.ConfirmText = "You must start your day first";
                    break;
                case Base.VehicleChecksRequired:
                    s.ConfirmText = "You must complete vehicle checks first";
                    break;
                case Base.QuestionnaireResultsNotAvailable:
                    s.ConfirmText = "The latest data is not available on this device.";
                    break;
                case Base.EndJourneyFirst:
                    s.ConfirmText = "You must end the journey before ending the day";
                    break;
                case Base.StartJourneyFirst:
                    s.ConfirmText = "You must start the journey first";
                    break;
                case Base.SignatureAlreadyCaptured:
                    s.ConfirmText = "A signature has already been captured";
                    break;
                case Base.LocationAlreadyConfirmed:
                    s.ConfirmText = "The location is already confirmed";
                    break;
                case Base.CantReviewTask:
                    s.ConfirmText = "Cannot review this task";
                    break;
                case Base.CantPreviewTask:
                    s.ConfirmText = "Cannot preview this task";
                    break;
                case Base.JobSetIDUnavailable:
                    s.ConfirmText =
                        "The specified Run ID is not available.\nPlease check that the Run ID you have entered is correct.\nIf the problem persists, please contact your supervisor.";
                    break;
                case Base.JobSetIDNotSelectable:
                    s.ConfirmText = "Run ID is not selectable.\nPerform Synchronization to get the latest Run.";
                    break;
                case Base.JobSetCannotBeFound:
                    s.ConfirmText = "The Run cannot be found.\nPlease check that the Run ID you have entered is correct.";
                    break;
                case Base.JobSetValueInvalid:
                    s.ConfirmText = "The Run ID entered is not valid.";
                    break;
                case Base.JobSetIDAlreadyExists:
                    s.ConfirmText = "This Run is already selected.";
                    break;
                case Base.JobSetCachedButNoAvailable:
                    s.ConfirmText = "No Run is available for you.\nPerform Synchronization to get the latest Run.";
                    break;
                // The upper-case members from here on are also looked up by their exact names, so
                // a key such as "ENTERJOBSETID" must match the translation data letter for letter.
                case Base.ENTERJOBSETID:
                    s.ConfirmText = "Please enter a Run ID first.";
                    break;
                case Base.RUNNOTES_REQUIRED:
                    s.ConfirmText = "There are no notes for this Run.";
                    break;
                case Base.SCAN_VEHICLE:
                    s.ConfirmText = "Please select your vehicle first.";
                    break;
                case Base.VEHICLE_CHECKS_NO:
                    s.ConfirmText = "Vehicle checks are not required for this vehicle.";
                    break;
                case Base.VEHICLE_ALREADY_CHECKED:
                    s.ConfirmText = "This vehicle has already been checked.";
                    break;
                case Base.CONFIRM_OUTSTANDING_VEHICLE_CHECKS:
                    s.ConfirmText = "The vehicle checks are outstanding. Please complete them first.";
                    break;
                case Base.SCAN_TRAILER:
                    s.ConfirmText = "Please hook up your trailer first.";
                    break;
                case Base.TRAILER_CHECKS_NO:
                    s.ConfirmText = "Trailer checks are not required for this trailer.";
                    break;
                case Base.TRAILER_ALREADY_CHECKED:
                    s.ConfirmText = "This trailer has already been checked.";
                    break;
                case Base.STARTOFDAY_REQUIRED:
                    s.ConfirmText = "Please start your day first.";
                    break;
                case Base.STRATEGY:
                    s.ConfirmText = "Vehicles are not used on this device.";
                    break;
                case Base.NOMESSAGES:
                    s.ConfirmText = "There are no messages.";
                    break;
                case Base.SATNAV:
                    s.ConfirmText = "Satellite navigation is not installed on this device.";
                    break;
                // Retry prompts default to Yes, so accepting the default means trying again.
                case Base.JobSetIdRequestFailed:
                    s.ConfirmText = "Failed to request new Run ID\nTry again?";
                    s.ConfirmUIType = MessageBoxIcon.Question;
                    s.MenuItems = YesNo;
                    s.DefaultResult = DialogResult.Yes;
                    break;

                case Base.SameJobSet:
                    s.ConfirmText = "This is your current Run.";
                    break;

                case Base.JobNotUpToDate:
                    s.ConfirmText = "This job has been updated on the server and needs synchronising.";
                    break;
                case Base.JobMarkInProgressFailed:
                    s.ConfirmText = "Failed to check whether this job is up to date.\nTry again?";
                    s.ConfirmUIType = MessageBoxIcon.Question;
                    s.MenuItems = YesNo;
                    s.DefaultResult = DialogResult.Yes;
                    break;
                case Base.FunctionNotAvailable:
                    s.ConfirmText = "Function not available";
                    break;
                case Base.StockDataNotAvailable:
                    s.ConfirmText =
                        "The system does not have store stock data available, so this function cannot be used.";
                    break;
                case Base.BrandContextNotSet:
                    s.ConfirmText =
                        "There is no brand context currently selected.  This function requires a brand context to be selected.";
                    break;
                case Base.ClockNotSet:
                    s.ConfirmText =
                        "The date and time on the HHT is wrong.  Place the device into a cradle or return to RF coverage to allow it to set its clock.";
                    break;
                case Base.FileDownloadRequired:
                    s.ConfirmText =
                        "The data files for this site are not available.\n\n\nPlease select Data File Download from the Other Functions menu.";
                    break;
                case Base.CannotUseThisList:
                    s.ConfirmText = "This list was created with an older version of the software and cannot be used here.";
                    break;
                case Base.JobAlreadyInprogressOnOtherDevice:
                    s.ConfirmText = "This job has already been started on an other device.";
                    break;
                case Base.SchemaAbsent:
                    s.ConfirmText = "The data for this function has not been synchronised yet.\n\n\nPlease wait or select Full Synchronisation from the Settings menu.";
                    break;
                case Base.NoData:
                    s.ConfirmText = "There is no data available for this function.";
                    break;
                case Base.OutOfSequence:
                    s.ConfirmText = "This function cannot be used while the run is being changed.";
                    break;
                case Base.VehicleCheckNoResults:
                    s.ConfirmText = "There are no vehicle check results for this vehicle.";
                    break;
                case Base.WarnRepeatingDelivery:
                    s.ConfirmText = "This delivery has already been completed.";
                    break;
                case Base.WarnRepeatingCollection:
                    s.ConfirmText = "This collection has already been completed.";
                    break;
                case Base.UseSchedule:
                    s.ConfirmText = "You must log on before using the run schedule.";
                    break;
                case Base.UnableToValidateJob:
                    s.ConfirmText = "Unable to check this job with the server.\nTry again?";
                    s.ConfirmUIType = MessageBoxIcon.Question;
                    s.MenuItems = YesNo;
                    s.DefaultResult = DialogResult.Yes;
                    break;
                // Same pattern as ConfirmStartingJobEarly but with "job" instead of "task", under
                // its own translation key.
                case Base.TaskStartsEarly:
                    s.ConfirmText =
                        "This job is not due to start until {0:g}. Please confirm you wish to start this job now.";
                    s.ConfirmUIType = MessageBoxIcon.Question;
                    s.MenuItems = YesNo;
                    s.DefaultResult = DialogResult.No;
                    break;
                case Base.TaskNotAllowedWhenNotArrived:
                    s.ConfirmText = "This task cannot be performed until you have arrived at the job.";
                    break;
                case Base.TaskFailPrerequisites:
                    // Value will be set later
                    s.ConfirmText = "Cannot fail this task because {0} has not been completed";
                    break;
                case Base.SynchroniseRequiredNotification:
                    s.ConfirmText = "This job has been changed on the server.\nThe device will now synchronise.";
                    break;
                case Base.PerformingTaskPrerequisitesNotMet:
                    // Value will be set later
                    s.ConfirmText = "Cannot start this task because {0} has not been completed";
                    break;
                case Base.NoStartOrEndJourney:
                    s.ConfirmText = "The journey has not been started.\nPlease start the journey first.";
                    break;
                case Base.NoAmendableTaskOnceJobComplete:
                    s.ConfirmText = "This task cannot be changed once the job is complete.";
                    break;
                case Base.JobsAreListedBeforeThisJob:
                    s.ConfirmText =
                        "There are jobs listed before this job that are not complete. Please confirm that you wish to start this job now";
                    s.ConfirmUIType = MessageBoxIcon.Question;
                    s.MenuItems = YesNo;
                    s.DefaultResult = DialogResult.No;
                    break;
                case Base.JobStartPrerequisites:
                    // Value will be set later
                    s.ConfirmText = "Cannot start this job because {0} has not been completed";
                    break;
                case Base.JobInProgressOnOtherDevice:
                    s.ConfirmText = "This job is in progress on another device.";
                    break;
                case Base.JobArrivedPrerequisites:
                    // Value will be set later
                    s.ConfirmText = "Cannot arrive at this job because {0} has not been completed";
                    break;
                // The long member name is still used verbatim as the translation key.
                case Base.EvviNia_IM_EPOD_IM2EPODScreens_MenuScreens_HasExistingJobSetForOperatingSite:
                    s.ConfirmText =
                        "A run for the current depot is on the device.\nClear the job data before changing depot.";
                    break;
                case Base.EvtJmDependencyNotMet:
                    s.ConfirmText =
                        "The item statuses for this task are not set up, so it cannot be started.\nPlease contact your supervisor.";
                    break;
                case Base.ErrorRecordingChanges:
                    s.ConfirmText = "An error occurred while recording the changes to this job.";
                    break;
                case Base.EndTheJourneyFirst:
                    s.ConfirmText = "You must end the journey first";
                    break;
                case Base.ConfirmJobReject:
                    s.ConfirmText = "Please confirm that you wish to reject this job";
                    s.ConfirmUIType = MessageBoxIcon.Question;
                    s.MenuItems = YesNo;
                    s.DefaultResult = DialogResult.Yes;
                    break;
                // Same text and buttons as IsThisJobComplete, but under its own key.
                case Base.ConfirmJobComplete:
                    s.ConfirmText = "Is this job complete";
                    s.ConfirmUIType = MessageBoxIcon.Question;
                    s.MenuItems = YesNo;
                    s.DefaultResult = DialogResult.Yes;
                    break;
                case Base.ArrivedAtJob:
                    s.ConfirmText = "You have not yet arrived at this job.";
                    break;
                // ArgumentException(message, paramName) puts the enum name into ParamName, so the
                // exception shows which value lacks a case.
                default:
                    throw new System.ArgumentException("This value needs adding to GetSimpleConfirmFormSettings", message.ToString());
            }

            // Translate takes the key and uses the English text as fallback; the string it returns
            // replaces the English one. Placeholders such as {0} are still unfilled at this point.
            s.ConfirmText = Translator.Translate(name, s.ConfirmText);

            return s;
        }



        /// <summary>
        /// Maps NoVehicleSet and VehicleChecksRequired to phrases and throws ArgumentException for
        /// every other value. Put into "Cannot start this job because {0} has not been completed",
        /// VehicleChecksRequired gives "because the Vehicle Check has not been completed".
        /// </summary>
        public static string GetPrerequisiteSettings(Base message)
        {
            string resource;

            switch (message)
            {
                case Base.NoVehicleSet:
                    resource = "Vehicle Selection";
                    break;
                case Base.VehicleChecksRequired:
                    resource = "the Vehicle Check";
                    break;
                default:
                    throw new System.ArgumentException("This value needs adding to GetPrerequisiteSettings", message.ToString());
            }

            // The same key the main translator would use, looked up in the prereq resource set, so
            // the phrase and the full message are translated independently.
            var key = message.ToString();
            return PrereqTranslator.Translate(key, resource);
        }
    }


}
