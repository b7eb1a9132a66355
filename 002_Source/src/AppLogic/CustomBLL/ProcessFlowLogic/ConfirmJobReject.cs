/*
 * Asks the user to confirm a job rejection in a message panel built from the ConfirmJobReject
 * settings, then turns the answer into a workflow result: 10 to reject, 11 to do nothing.
 */
using System.Windows.Forms;

using Evvinia.Controls;
using Evvinia.CEApp.ProcessControl;
using Evvinia.CEApp.Language;

using IM2.EPOD.Resources;

namespace Evvinia.CEApp.Processes
{
	internal class ConfirmJobReject : SimpleProcessControlLogic
	{
		public override void Run()
		{
			int result;

			UserErrorMessage.SimpleConfirmFormSettings confirmSettings = UserErrorMessage.GetSimpleConfirmFormSettings(UserErrorMessages.ConfirmJobReject);

			DialogResult dialogResult = MessagePanel.Show(confirmSettings.ConfirmUIType, confirmSettings.ConfirmText, confirmSettings.DefaultResult, confirmSettings.MenuItems);

			// Only DialogResult.Yes counts as confirmation, so any other value the panel returns
			// takes the 11 branch.
			if (dialogResult == DialogResult.Yes)
			{ 
				// Yes - reject job
				result = 10;
			}
			else
			{
				// No - do nothing
				result = 11;
			}

			this.WorkflowResult = new WorkflowResults(ProcessResults.Active, result);
		}
	}
}
