/*
 * Runs a one-screen messaging workflow. Loading fills the form's DataCollection from local
 * messages filtered by operating site, job set and user, using empty strings when these are
 * missing. A null read flag becomes unread, a null date becomes now, and ReceiptRequired is true
 * only for "Y". Update turns a cancel result into an abort.
 */
using System.Collections.Generic;
using Evvinia.CEApp.Forms;
using Evvinia.CEApp.Menu;
using Evvinia.CEApp.Process;
using Evvinia.CEApp.ProcessControl;
using Evvinia.CEApp.ProcessControl.ProcessControllerBases;
using BraneRio;
using Evvinia.CEApp.Processes.UserActivities;

namespace Evvinia.CEApp.Processes
{
	public class MessagingProcess : StandardProcessControllerBaseX
	{
		public override void Update(IProcessControlUI f)
		{
			if (f is MessagingForm)
			{
				var fup = f as MessagingForm;
				
				// Only a cancel is changed; every other result the form sets is passed through as
				// it is.
				if (fup.WorkflowResult == ProcessResults.EvCancel)
					fup.WorkflowResult = ProcessResults.EvAbort;
			}
		}
		
		public override void Loading(IProcessControlUI f)
		{
			if (f is MessagingForm)
			{
				var fmsg = f as MessagingForm;
				var user = UserActivity.UserAPI.PrimaryUser;
				var userId = user == null ? "" : user.UserID;
				var internalJobSetId = RunActivity.JobSetStrategy.CurrentInternalJobSetID ?? "";
				var operatingSite = Program.BaseConfig.ActiveSettings.OperatingSite ?? "";
				
				fmsg.DataCollection = new List<Evvinia.CEApp.Forms.MessagingForm.Message>();
				
				using (var data = new LMessagesCollection(operatingSite, internalJobSetId, userId))
				{
					data.LoadAll();
					
					foreach (var msg in data)
					{
						fmsg.DataCollection.Add
							(
								new Evvinia.CEApp.Forms.MessagingForm.Message()
								{
									MessageID = msg.MessageID,
									MessageRead = msg.MessageRead ?? false,
									From = msg.Sender,
									MessageText = msg.MessageText,
									ReceiptRequired = StringToBool(msg.ReceiptRequired),
									ReceivedAt = msg.MessageDate ?? Clock.UtcNow,
									Title = msg.MessageTitle,
									UserID = userId
								}
							);
					}
				}
			}
		}
		
		public override Menu.MenuItem PreferredMenuItem()
		{
			return null;
		}
		
		private bool StringToBool(string s)
		{
			// Only an exact "Y" gives true; null, "y" or "N" all give false.
			if (s != null && s == "Y")
				return true;
			
			return false;
		}
		
		public MessagingProcess()
		{
			// The table has a single branch with no outcomes, so the workflow is just the
			// messaging form.
			flowControl = new WorkBranches
			{
				WorkBranch.Inst<MessagingForm>()
			};
		}
	}
}
