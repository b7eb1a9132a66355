/*
 * Runs the status-code selection screens so the user can give a reason for a transfer request. On
 * Ok, it builds an XML attribute block from the chosen reason, the comment, and the controller's
 * request type and time, merges it into the captured job data, saves the job and records a
 * JobTransferRequest event. Back or Abort returns Back. Any other result shows an error and
 * returns TransferReasonRequired, so the flow shows the category screen again.
 */
using System;
using Evvinia.CEApp.Processes;
using Evvinia.CEApp.ProcessControl;
using Evvinia.CEApp.ProcessControl.ProcessControllerBases;
using Evvinia.Controls;
using Evvinia.EPOD;
using Evvinia.Utils;
using BraneRio;
using System.Xml;

namespace Evvinia.CEApp.Processes
{
	class CategorySelectionProcess : SimpleProcessControlLogic
	{
		public override void Run()
		{
			DisplayCategorySelectionScreens();
		}

		private void DisplayCategorySelectionScreens()
		{
			StatusCodeSelectionProcess statusCodeSelectionProcess = new StatusCodeSelectionProcess();
			// Back is the result if the selection block below does not run.
			WorkResult wr = WorkResult.Back;

			IStatusSelectionProcessObserver statusCodeSearchDataSource = statusCodeSelectionProcess;
			// The controller must be a JobProcessControllerBase, because its JobInfo, RequestType
			// and JobAPI are used without a null check.
			JobProcessControllerBase controller = this.Observer as JobProcessControllerBase;

			if (statusCodeSearchDataSource != null)
			{
				// The titles and filters have to be set before ProcessFlow, because the selection
				// screens use them while running, and the outcome is read afterwards.
				statusCodeSearchDataSource.ScreenTitle = Translator.Translate("SelectionTitle", "Transfer Request");
				statusCodeSearchDataSource.CategoryTitle = Translator.Translate("CategoryTitle", "Select Status Category");
				statusCodeSearchDataSource.StatusTitle = Translator.Translate("StatusTitle", "Select Status");
				statusCodeSearchDataSource.ApplicableStatusFunction = ApplicableFunctions.XferStatus;
				statusCodeSearchDataSource.ApplicableJobType = controller.JobInfo.JobType;

				statusCodeSelectionProcess.ProcessFlow();
				ProcessResults pr = statusCodeSelectionProcess.WorkFlowResult;
				if (pr == ProcessResults.Ok)
				{
					string statusCodeID = statusCodeSearchDataSource.SelectedStatus.StatusCode.StatusCodeID;
					// A missing comment becomes an empty string, so the comment element is still
					// written, only with empty text.
					string statusComment = (statusCodeSearchDataSource.SelectedStatus.StatusComment == null) ? "" : statusCodeSearchDataSource.SelectedStatus.StatusComment.Text;
					string attributesString = AddTransferRequestData(statusCodeID, statusComment, controller.RequestType, controller.RequestDateTime);
					controller.JobAPI.UpdateCapturedJobData(attributesString);
					// The captured data is updated and then saved before the event is recorded, so
					// the event is raised only after the change is stored.
					controller.JobAPI.SaveJob();
					// Record the transfer request event.
					EventRecording.Instant(Evvinia.EPOD.Events.Instant.JobTransferRequest, EventData.Empty, controller.JobAPI.GetContext());
					wr = WorkResult.TaskCompleted;
				}
				else if (pr == ProcessResults.Back || pr == ProcessResults.Abort)
				{
					wr = WorkResult.Back;
				}
				else
				{
					string errorMessage = Translator.Translate("NoReason", "You must provide a reason for this transfer request");
					MessagePanel.ShowOK(errorMessage);
					// Loop back into the category screen.
					wr = WorkResult.TransferReasonRequired;
				}
			}

			WorkflowResult = new WorkflowResults(ProcessResults.Ok, wr);
		}

		/// <summary>
		/// Builds one AttributeData root with five child elements in a fixed order: time made,
		/// request type, requested time, reason code and comment. Each child holds a single text
		/// node, and the method returns the whole document as a string through OuterXml.
		/// </summary>
		private static string AddTransferRequestData(string requestReason, string requestComment, string requestType, DateTime requestDateTime)
		{
			XmlDocument xmlDoc = new XmlDocument();
			XmlElement attrDataElem = xmlDoc.CreateElement("AttributeData");
			xmlDoc.AppendChild(attrDataElem);
			XmlElement transferRequestTimeMade = xmlDoc.CreateElement("TransferRequestTimeMade");
			XmlElement transferRequestType = xmlDoc.CreateElement("TransferRequestType");
			XmlElement transferRequestDateTime = xmlDoc.CreateElement("TransferRequestDateTime");
			XmlElement reason = xmlDoc.CreateElement("TransferRequestReasonCode");
			XmlElement comment = xmlDoc.CreateElement("TransferRequestComment");
			attrDataElem.AppendChild(transferRequestTimeMade);
			attrDataElem.AppendChild(transferRequestType);
			attrDataElem.AppendChild(transferRequestDateTime);
			attrDataElem.AppendChild(reason);
			attrDataElem.AppendChild(comment);
			// TransferRequestTimeMade is the moment this XML is built, taken from Clock.UtcNow. It
			// is separate from the requested time passed in. Both use the round-trip "o" format.
			XmlText f1 = xmlDoc.CreateTextNode(Clock.UtcNow.ToString("o"));
			XmlText f2 = xmlDoc.CreateTextNode(requestType);
			XmlText f3 = xmlDoc.CreateTextNode(requestDateTime.ToString("o"));
			XmlText f4 = xmlDoc.CreateTextNode(requestReason);
			XmlText f5 = xmlDoc.CreateTextNode(requestComment);
			transferRequestTimeMade.AppendChild(f1);
			transferRequestType.AppendChild(f2);
			transferRequestDateTime.AppendChild(f3);
			reason.AppendChild(f4);
			comment.AppendChild(f5);

			return xmlDoc.OuterXml;
		}
	}
}
