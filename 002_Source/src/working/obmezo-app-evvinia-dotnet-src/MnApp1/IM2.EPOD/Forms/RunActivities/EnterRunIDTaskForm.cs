/*
 * Collects a run ID, a run date or both, as JobSetSelectionStrategy requires, and exposes them
 * through RunID and RunDate. SetDefaults shows or hides each input and resets both values. Load
 * then attaches the scanner and focuses the first required input. A scan, the Enter key, an
 * entered date or the Next soft key all lead through validation to LocalNext. LocalNext refuses to
 * advance while an existing job set must first be cleared or its journey ended; otherwise it
 * updates the process observer and moves on.
 */
using System;
using System.Collections.Generic;
using Evvinia.CEApp.ProcessControl;
using Evvinia.Controls;
using Evvinia.CEApp.Processes.RunActivities;
using static Evvinia.CEApp.Processes.RunActivity;
using static Evvinia.CEApp.ProcessControl.LayoutBase;

namespace Evvinia.CEApp.Forms.RunActivities
{
	public partial class EnterRunIDTaskForm : TaskProcessForm, IIdentifierForm, IRunIDSource
	{
		/// <summary>
		/// These messages are translated once here and reused by validation and by the job set
		/// checks in LocalNext.
		/// </summary>
		readonly string MustCompleteEndOfJourney;
		readonly string MustClearJobData;
		readonly string InvalidRunID;
		
		public string RunID { get; private set; }
		public DateTime? RunDate { get; private set; }

		public EnterRunIDTaskForm()
		{
			InitializeComponent();
			MustCompleteEndOfJourney = Translator.Translate("MustCompleteEndOfJourney", "A Run ID has already been entered.  You must complete the End of Journey process before the Run ID can be changed");
			MustClearJobData = Translator.Translate("MustClearJobData", "A Run ID has already been entered.  You must clear the existing Job Data before a new Run ID can be entered.");
			InvalidRunID = Translator.Translate("InvalidRunID", "Invalid Run ID");

            BackKey += new EventHandler(menuBack_Click);
		}

        public override System.Windows.Forms.Control InitialContent
        {
            get { return panelLayout; }
        }

        public override bool UsesInfoBar
        {
            get { return true; }
        }

        public override LayoutBaseForm.SoftKey LeftSoftKeyAction
        {
            get
            {
                return new LayoutBaseForm.SoftKey("Menu", LeftSoftKeyMenu, true);
            }
        }

        public IEnumerable<LayoutBaseForm.SoftKey> LeftSoftKeyMenu
        {
            get 
            {
                yield return new LayoutBaseForm.SoftKey("Back", menuBack_Click, true);
            }
        }

        public override LayoutBaseForm.SoftKey RightSoftKeyAction
        {
            get
            {
				return new LayoutBaseForm.SoftKey("Next", menuNext_Click, true);
            }
        }

        public IEnumerable<IIdentifierControl> GetIdentifierControls()
        {
            yield return txtRunID;
        }

        private void EnterRunIDTaskForm_Load(object sender, EventArgs e)
        {
            LayoutManager.GetScreenHeader(this).Text = Translator.Translate("screenHeader", "RUN ACTIVITIES");
			ProcessObserver.Loading(this);

            // Configure the code scanner
            Evvinia.Controls.IdentifierGlue.Glue(IdentifiersSource.Instance, this);
			
			if (JobSetSelectionStrategy.RequiresEnteredRunID)
				txtRunID.Focus();
			else if (JobSetSelectionStrategy.RequiresEnteredRunDate)
				lstRunDates.Focus();

            IScreenFooter footer = LayoutManager.GetScreenFooter(this);
            footer.HelpText = "/bENT/b continue";
            footer.UpdateFooterBarcode(txtRunID.BarcodeEnabled);
        }

		public void SetDefaults()
		{
			if (JobSetSelectionStrategy.RequiresEnteredRunID)
			{
				lblEnterNewRunID.Visible = txtRunID.Visible = txtRunID.Enabled = true;
				// The chained assignment clears both the text box and RunID, so an earlier entry
				// does not carry over.
				RunID = txtRunID.Text = "";
			}
			else
			{
				lblEnterNewRunID.Visible = txtRunID.Visible = txtRunID.Enabled = false;
				RunID = "";
			}
			
			if (JobSetSelectionStrategy.RequiresEnteredRunDate)
			{
				lblSelectRunDate.Visible = lstRunDates.Visible = lstRunDates.Enabled = true;
				DateItemBoundList dates = JobSetSelectionStrategy.GetRunDates(Translator);
				lstRunDates.DataSource = dates;
				// The list starts on the strategy's initial date, and RunDate takes that date's
				// value, so RunDate is set even if the user never touches the list.
				lstRunDates.SelectedIndex = dates.IndexOf(dates.InitialSelection);
				RunDate = dates.InitialSelection.Value;
			}
			else
			{
				lblSelectRunDate.Visible = lstRunDates.Visible = lstRunDates.Enabled = false;
				RunDate = null;
			}
		}

        /// <summary>
        /// Both inputs are disabled before going back, so no scan or key entry reaches them while
        /// the screen leaves.
        /// </summary>
        private void menuBack_Click(object sender, EventArgs e)
        {
            txtRunID.Enabled = false;
            lstRunDates.Enabled = false;
            Back();
        }

        private void menuNext_Click(object sender, EventArgs e)
        {
			Confirm();
        }
		
		private void txtRunID_OnScanEvent(object source, MNTextBoxEvent e)
		{
			SetRunId(e);
		}
		
		private void txtRunID_OnBadScanEvent(object source, MNTextBoxEvent e)
        {
            // A rejected scan shows the invalid message and empties the box for another try.
            MessagePanel.ShowOK(InvalidRunID);
			txtRunID.Text = "";
		}
			
		private void txtRunID_EnterEvent(object source, MNTextBoxEvent e)
		{
			SetRunId(e);
		}
		
		private void lstRunDates_ItemEntered(object sender, Renvaren.Controls.AdvancedComboBox.ItemEnteredEventArgs e)
		{
			SetRunDate();
			Confirm();
		}

		private void lstRunDates_SelectedValueChanged(object sender, EventArgs e)
		{
			SetRunDate();
		}

		private void EnterRunIDTaskForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Stop the date list capturing key events
			lstRunDates.Focus();
			// With the data source null, SetRunDate ignores any later selection change, because it
			// checks for that.
			lstRunDates.DataSource = null;
		}

		#region Private methods
		
		private void SetRunId(MNTextBoxEvent e)
		{
			// When the validator captured a RunID group, that part is used instead of the whole
			// entry, and the box is rewritten with it only if it passed. Otherwise the raw entered
			// text is checked as it is.
			if (e.Validated.Captures.ContainsKey("RunID"))
			{
				if (RunIDEntered(e.Validated.Captures["RunID"])) 
					txtRunID.Text = RunID;
			}
			else
				RunIDEntered(e.EnteredText);
		}
			
		private void SetRunDate()
		{
			if (lstRunDates.DataSource != null)
				RunDate = ((IDateItem)lstRunDates.SelectedItem).Value;
		}

		private bool RunIDEntered(string runID)
		{
			// Perform validation
			if (!ValidateRunId(runID))
				return false;
			
			// Success
			RunID = runID;
			// If a date is still needed, focus moves to the list, and Confirm runs later when an
			// item is entered there. Otherwise the screen advances at once.
			if (JobSetSelectionStrategy.RequiresEnteredRunDate)
				lstRunDates.Focus();
			else
				LocalNext();
			return true;
		}
		
		private bool ValidateRunId(string runId)
		{
			if (String.IsNullOrEmpty(runId))
			{
				MessagePanel.ShowOK(InvalidRunID);
				txtRunID.Focus();
				return false;
			}
			
			return true;
		}
		
		private void Confirm()
		{
			// When no run ID is required, the text box is not validated, and its current text is
			// still copied into RunID. When one is required, an empty box shows the invalid
			// message and the screen stays.
			if (!JobSetSelectionStrategy.RequiresEnteredRunID || ValidateRunId(txtRunID.Text))
			{
				RunID = txtRunID.Text;
				LocalNext();
			}
		}
		
		private void LocalNext()
		{
			// With clear-job-data enforcement on and a current job set present, the screen never
			// advances. The end-of-journey message is shown only when that enforcement is also on
			// and the job set is on a journey; otherwise the clear-data message is shown.
			if (Evvinia.CEApp.Processes.RunActivity.JobSetEnforcementStrategy.EnforceClearJobData &&
			    !String.IsNullOrEmpty(JobSetStrategy.CurrentInternalJobSetID))
			{
				if (Evvinia.CEApp.Processes.RunActivity.JobSetEnforcementStrategy.EnforceEndOfJourney &&
				    JobSetStrategy.OnJourney)
					MessagePanel.ShowOK(MustCompleteEndOfJourney);
				else
					MessagePanel.ShowOK(MustClearJobData);				
				return;
			}
			
			// The observer receives this form with RunID and RunDate already set, before moving to
			// the next step.
			ProcessObserver.Update(this);
			Next();
		}
		
		#endregion
	}
}
