/*
 * Screen that lists a job's additional information lines and lets the user continue, exit or go
 * back. The base constructor hooks its own Load handler before this constructor's
 * InitializeComponent hooks AdditionalJobInfoLoad, so the header is set before the list is filled.
 * On load the list is bound to the observer's lines, Enter ends the process with Exit and Back
 * cancels. The first time the form is activated, an alert sound plays if the observer reports an
 * alert.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Evvinia.CEApp;
using Evvinia.CEApp.ProcessControl;

namespace Evvinia.CEApp.Forms
{
    using System;
    using System.Drawing;
    using Evvinia.Controls;
    using Evvinia.NativeMethods;
    using Renvaren.Controls.AdvancedList;

    public class AdditionalInformationForm : AdditionalInformationFormBase
    {
        private bool emittedWarningSound = false;
        private IContainer components;
        private AdvancedList lstAdditionalJobItems;

        public AdditionalInformationForm()
        {
            InitializeComponent();
            components = new Container();
        }

        /// <summary>
        /// Load the additional Job info screen with initial values
        /// </summary>
        private void AdditionalJobInfoLoad(object sender, EventArgs e)
        {
            // Skips all runtime setup in the designer, so design-time rendering does not reach the
            // observer or the layout manager.
            if (!Evvinia.NativeMethods.Environment.DesignTime)
            {
                Cursor.Current = Cursors.WaitCursor;
               LayoutManager.GetScreenFooter(this).HelpText = Translator.Text("HelpText");

                // The observer is told the form is loading before the list is bound.
                ProcessObserver.Loading(this);

 

                // Binding thistime the Data.
                lstAdditionalJobItems.GradientBackColor = Program.ThemeColours.JSScreensBGGradient;  
                lstAdditionalJobItems.DataSource = FormatAdditionalInformation();

                EnterKey += EnterHandler;
  
                // Back then ends the process with Cancel, which sets it apart from Enter (Exit)
                // and Continue (Success).
                RegisterSimpleBack();
                Cursor.Current = Cursors.Default;

            }
        }


        /// <summary>
        /// Adds the default mneans to end this process
        /// </summary>
        public void AddDefaultRhsMenu()
        {
            string rightMenuText = TranslatorFactory.ForName("JobSummary").Text("menuContinue");

            AddRhsMenu(new MenuItemDefinition(rightMenuText, true, Continue));
        }

        private void Continue(object sender, EventArgs e)
        {
            Next(new WorkflowResults(ProcessResults.Success));
        }

        /// <summary>
        /// Handles the Enter key event on the main(and only) list of this screen
        /// </summary>
        /// <param name="sender">sender of enter key event</param>
        /// <param name="e">empty</param>
        private void EnterHandler(object sender, EventArgs e)
        {
            Next(ProcessResults.Exit);
        }

        #region Load Records from Instruction Details
        private void OnValidateData(object sender, ValidateDataArgs e)
        {

            SummaryElement thisItem = (e.DataRow as BoundRow).Data as SummaryElement;
            // Sets both the active and the normal template index of each row from its
            // SummaryElement, so every row is drawn with the template MNAdvancedListEx picks for
            // it.
            e.DataRow.ActiveTemplateIndex = e.DataRow.TemplateIndex = MNAdvancedListEx.GetTemplateIndex(lstAdditionalJobItems, thisItem, null);
        }
        #endregion

        private void AdditionalJobInfo_Activated(object sender, EventArgs e)
        {
            // The flag limits the sound to one play per form instance, although Activated fires
            // each time the form is activated again.
            if (!emittedWarningSound && AdditionalInformationProcessObserver.Alert)
            {
                AppSounds.AdditionalInformation.Emit();
                emittedWarningSound = true;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            // Clearing the DataSource removes the list's reference to the bound SummaryBindingList
            // and its elements when the form is disposed.
            if (disposing && lstAdditionalJobItems != null && lstAdditionalJobItems.DataSource != null)
            {
                // found to get exceptions in long running app
                // makes sure there is no holding the SummaryBindingList and all its SummaryElements in memory
                lstAdditionalJobItems.DataSource = null;
            }

            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lstAdditionalJobItems = new Renvaren.Controls.AdvancedList.AdvancedList();
            this.SuspendLayout();
            // 
            // lstAdditionalJobItems
            // 
            this.lstAdditionalJobItems.DataRows.Clear();
            this.lstAdditionalJobItems.FocusOnClick = true;
            this.lstAdditionalJobItems.GradientBackColor = new Renvaren.Controls.AdvancedList.GradientColor(System.Drawing.Color.White, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.SystemColors.Highlight, Renvaren.Controls.AdvancedList.FillDirection.TopToBottom);
            this.lstAdditionalJobItems.GridColor = System.Drawing.Color.Transparent;
            this.lstAdditionalJobItems.GridLines = false;
            this.lstAdditionalJobItems.KeyNavigation = true;
            this.lstAdditionalJobItems.Location = new System.Drawing.Point(2, 29);
            this.lstAdditionalJobItems.Name = "lstAdditionalJobItems";
            this.lstAdditionalJobItems.ShowScrollbar = false;
            this.lstAdditionalJobItems.Size = new System.Drawing.Size(236, 218);
            this.lstAdditionalJobItems.TabIndex = 1;
            this.lstAdditionalJobItems.TouchScrolling = true;
            this.lstAdditionalJobItems.ValidateData += new Renvaren.Controls.AdvancedList.ValidateDataEventHandler(this.OnValidateData);
            // 
            // AdditionalInformationForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.lstAdditionalJobItems);
            this.Name = "AdditionalInformationForm";
            this.Text = "";
            this.Load += new System.EventHandler(this.AdditionalJobInfoLoad);
            this.Activated += new System.EventHandler(this.AdditionalJobInfo_Activated);
            this.Controls.SetChildIndex(this.lstAdditionalJobItems, 0);
            this.ResumeLayout(false);

        }
        #endregion
    }



}
