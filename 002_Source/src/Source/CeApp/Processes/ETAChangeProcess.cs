/*
 * Applies the driver's new ETA, held on the controller, to the job. If the "ETA" configuration
 * flag ChangeReasonCodeRequired is set, the user first picks a reason through the status selection
 * screens, and the ETA is stored together with that reason code. If the flag is not set, the ETA
 * is stored directly. Each path that stores an ETA saves the job, records a JobETARequest event
 * and returns Back, which goes to the job summary.
 */
using System;
using Evvinia.CEApp.ProcessControl;
using Evvinia.CEApp.ProcessControl.ProcessControllerBases;
using Evvinia.Controls;
using Evvinia.EPOD;

namespace Evvinia.CEApp.Processes
{
	class ETAChangeProcess : SimpleProcessControlLogic
	{
		ConfigurationLoader configurationLoader;

		public override void Run()
		{
			configurationLoader = new ConfigurationLoader("ETA");
			if (configurationLoader.BoolConfigValue("ChangeReasonCodeRequired"))
			{
				DisplayCategorySelectionScreens();
			}
			else
			{
				JobProcessControllerBase controller = this.Observer as JobProcessControllerBase;
				// The controller's ETA is converted to UTC before it is stored. The reason path
				// does the same.
				DateTime dateTime = controller.ETAChangeDateTime.ToUniversalTime();
				controller.JobAPI.UpdateJobDriverETA(dateTime);
				controller.JobAPI.SaveJob();
				// Record the Job ETA Change event.
				EventRecording.Instant(Evvinia.EPOD.Events.Instant.JobETARequest, EventData.Empty, controller.JobAPI.GetContext());
				WorkResult wr = WorkResult.Back; // Go back to the job summary screen.
				WorkflowResult = new WorkflowResults(ProcessResults.Ok, wr);
			}
		}

		private void DisplayCategorySelectionScreens()
		{
			StatusCodeSelectionProcess statusCodeSelectionProcess = new StatusCodeSelectionProcess();
			WorkResult wr;


			IStatusSelectionProcessObserver statusCodeSearchDataSource = statusCodeSelectionProcess;
			JobProcessControllerBase controller = this.Observer as JobProcessControllerBase;
			// This local translator, built for the name "ETAChange", hides any inherited
			// Translator inside this method.
			ITranslator Translator = TranslatorFactory.ForName("ETAChange");

			statusCodeSearchDataSource.ScreenTitle = Translator.Translate("SelectionTitle", "CHANGE E.T.A.");
			statusCodeSearchDataSource.CategoryTitle = Translator.Translate("CategoryTitle", "Select Reason Type");
			statusCodeSearchDataSource.StatusTitle = Translator.Translate("StatusTitle", "Select Reason");
			statusCodeSearchDataSource.ApplicableStatusFunction = ApplicableFunctions.ETAChange;
			statusCodeSearchDataSource.ApplicableJobType = controller.JobInfo.JobType;

			statusCodeSelectionProcess.ProcessFlow();
			ProcessResults pr = statusCodeSelectionProcess.WorkFlowResult;
			if (pr == ProcessResults.Ok)
			{
				string statusCodeID = statusCodeSearchDataSource.SelectedStatus.StatusCode.StatusCodeID;
				DateTime dateTime = controller.ETAChangeDateTime.ToUniversalTime();
				controller.JobAPI.UpdateJobDriverETA(dateTime, statusCodeID);
				controller.JobAPI.SaveJob();
				// Record the Job ETA Change event.
				EventRecording.Instant(Evvinia.EPOD.Events.Instant.JobETARequest, EventData.Empty, Context.Inferred);
				wr = WorkResult.Back; // Go back to the job summary screen.
			}
			else if (pr == ProcessResults.Abort)
			{
				wr = WorkResult.Back;
			}
			else
			{
				string errorMessage = Translator.Translate("NoReason", "You must provide a reason for the ETA Change");
				MessagePanel.ShowOK(errorMessage);
				// Loop back into the category screen.
				wr = WorkResult.ETAChangeReasonRequired;
			}
			WorkflowResult = new WorkflowResults(ProcessResults.Ok, wr);
		}
	}
}
