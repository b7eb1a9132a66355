/*
 * Shows the day's jobs as a filterable, colour-coded list and hands control to other screens by
 * passing result codes to the base navigation. A memento records selection, scroll position, view
 * mode and filter before every Next or Back, and OnLoad restores them when the screen is shown
 * again. JobDataUpdate is the central refresh: it applies the named filter to the shared
 * JobStatusHelper.JobData, clamps the row indexes and scrolls the list. It runs on load and on
 * every StatusChanged event. Row colours come from each job's acceptance state and job state. An
 * optional EnforceJobOrder setting stops the user from moving past a job that has no captured
 * status.
 */
using EntitySpaces.Core;
using Evvinia.CEApp.AppWide;
using Evvinia.Controls;
using BraneRio;
using Evvinia.Utils;
using Evvinia.CEApp;
using Evvinia.CEApp.ProcessControl;
using static Evvinia.CEApp.ProcessControl.LayoutBase;
using static Evvinia.CEApp.Processes.RunActivity;
using Evvinia.CEApp.Processes.UserActivities;
using static Evvinia.CEApp.Processes.UserActivity;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Image = System.Drawing.Image;
using Renvaren.Controls.AdvancedList;
using Renvaren.Controls.OutlookControls;

namespace Evvinia.CEApp.Forms
{
    /// <summary>
    /// Job list screen. The three header filter buttons and their highlight labels are moved into
    /// the shared header panel in the constructor, and the list itself lives in
    /// pnlJobListContainer.
    /// </summary>
    public class JobList : EPODLayoutBaseForm
    {
        #region Memento

        /// <summary>
        /// Screen state kept between visits. SaveState fills it before each navigation,
        /// CreateMemento hands it out, and SetMemento gives it back before OnLoad runs.
        /// </summary>
        public class JobListMemento : IMemento
        {
            public string SelectedInternalJobID { get; set; }
            public int SelectedRow { get; set; }
            /// <summary>
            /// True only if the row was already completed when the state was saved. OnLoad compares
            /// this with the row's current state to spot a job that was finished while the user was
            /// away.
            /// </summary>
            public bool SelectedRowDone { get; set; }
            public int TopRow { get; set; }
            public bool Condensed { get; set; }
            public string SelectedFilter { get; set; }
            public string PreviousFilter { get; set; }
            public UJobData.JobState FilterType { get; set; }
        }

        #endregion

        /// <summary>
        /// Stays null until SaveState runs or SetMemento supplies a JobListMemento. A null memento
        /// makes OnLoad start from defaults.
        /// </summary>
        private JobListMemento memento;
        /// <summary>
        /// Untranslated name given to the catch-all filter. AvailableFilters is keyed by translated
        /// names, so a lookup with this string can miss, and JobDataUpdate then falls back to
        /// AllJobsFilter.
        /// </summary>
        private const string DefaultFilterName = "All Jobs";

        /// <summary>
        /// Set in OnLoad by casting the base process observer. While it is null, SelectCurrentJob
        /// and ReloadData do nothing.
        /// </summary>
        private IJobListProcessObserver jobListProcessObserver;
        private ConfigurationLoader config;
        /// <summary>
        /// Read once from the Jobs configuration group in OnLoad. It changes how Up/Down keys and
        /// row taps behave.
        /// </summary>
        private bool enforceJobOrder;

        /// <summary>
        /// Called before every Next/Back so the next OnLoad can put the user back on the same row
        /// and filter.
        /// </summary>
        private void SaveState()
        {
            memento = memento ?? new JobListMemento();

            memento.SelectedRow = evviniaJobList.ActiveRowIndex;
            // Each check guards the next one: no view, a row of -1, or a row past the end
            // (JobDataUpdate can set the row to Count) all give false without indexing View.
            memento.SelectedRowDone = (View != null) &&
                (evviniaJobList.ActiveRowIndex >= 0) &&
                (evviniaJobList.ActiveRowIndex <= (View.Count - 1)) &&
                (View[evviniaJobList.ActiveRowIndex] != null) &&
                (View[evviniaJobList.ActiveRowIndex].JobCompleted == "Y");
            memento.TopRow = evviniaJobList.TopRowIndex;
            memento.Condensed = Condensed;
            memento.SelectedFilter = SelectedFilterName;
            memento.PreviousFilter = PreviousFilterName;
            // The job ID is cleared on every save; restoring relies on row indexes, not on the ID.
            memento.SelectedInternalJobID = null;
        }

        /// <summary>
        /// May return null if the screen was never left through Next or Back.
        /// </summary>
        public override IMemento CreateMemento()
        {
            return memento;
        }

        public override void SetMemento(IMemento memento)
        {
            // The as cast turns any other memento type into null, which sends OnLoad down the
            // default-state path.
            this.memento = memento as JobListMemento;
        }

        /// <summary>
        /// Chooses the condensed or normal row templates in OnValidateData and is shown as the
        /// check state of the Condensed View menu item.
        /// </summary>
        public bool Condensed { get; private set; }

        /// <summary>
        /// Typed access to the list's data source. The setter is used by ApplyFilter, and each new
        /// view rebinds the list.
        /// </summary>
        private esEntityCollectionView<UJobData> View
        {
            get { return (esEntityCollectionView<UJobData>)evviniaJobList.DataSource; }
            set { evviniaJobList.DataSource = value; }
        }

        /// <summary>
        /// Resolves the active row to a fresh record. It reads InternalJobID from the displayed row
        /// and looks it up by primary key in JobStatusHelper.JobData, so the result reflects the
        /// shared collection, not the bound row object.
        /// </summary>
        public UJobData CurrentJobRecord
        {
            get
            {
                // ActiveRowIndex is -1 when nothing is selected, for example after JobDataUpdate
                // on an empty view.
                if (evviniaJobList.ActiveRowIndex >= 0)
                {
                    string InternalJobID = evviniaJobList.DataRows[evviniaJobList.ActiveRowIndex]["InternalJobID"].ToString();
                    return JobStatusHelper.JobData.FindByPrimaryKey(InternalJobID);
                }
                return null;
            }
        }

        #region Navigation

        protected override void Next()
        {
            SaveState();
            base.Next();
        }

        /// <summary>
        /// Every result-code navigation goes through here, so the state is saved whatever the
        /// target screen.
        /// </summary>
        protected override void Next(int resultCode)
        {
            SaveState();
            base.Next(resultCode);
        }

        protected override void Back()
        {
            SaveState();
            // Clears the job shared with the phone screen so it does not outlive this list.
            EPODGlobals.CurrentJobForPhoneScreen = null;
            base.Back();
        }

        /// <summary>
        /// Opens messaging (result code 11) only when at least one message exists for the current
        /// user, job set and operating site; otherwise it shows the translated NoMessages text.
        /// </summary>
        private void OnMessaging(object sender, EventArgs e)
        {
            var cu = UserAPI.PrimaryUser;
            // Each key part falls back to an empty string, so a missing user, job set or site
            // still builds a query instead of passing null.
            var operatorcode = cu == null ? "" : cu.UserID;
            var jobref = JobSetStrategy.CurrentInternalJobSetID ?? "";
            var site = Program.BaseConfig.ActiveSettings.OperatingSite ?? "";

            var totalMessageCount = 0;
            var localmessages = new LMessagesCollection(site, jobref, operatorcode);
            // Only the count is needed. The collection is disposed in finally even if reading
            // TotalMessages throws.
            try
            {
                totalMessageCount = localmessages.TotalMessages;
            }
            finally
            {
                if (localmessages != null)
                {
                    ((IDisposable)localmessages).Dispose();
                }
            }

            if (totalMessageCount > 0)
            {
                Next(11);
                // Lets queued window messages run so the navigation is processed before the
                // handler returns.
                Application.DoEvents();
            }
            else
            {
                var nomessages = base.Translator.Text("NoMessages");
                MessagePanel.ShowOK(nomessages);
            }
        }

        private void OnSearch(object sender, EventArgs e)
        {
            // Result code 12 is the one passed for search.
            Next(12);
            Application.DoEvents();
        }

        private void OnJobFunctions(object sender, EventArgs e)
        {
            // Result code 13 is the one passed for the Move Job menu entry.
            Next(13);
            Application.DoEvents();
        }

        #endregion

        #region Initialisation

        /// <summary>
        /// Filters must exist before anything calls JobDataUpdate or builds the Filter menu, so
        /// InitialiseFilters runs right after the designer code.
        /// </summary>
        public JobList()
        {
            InitializeComponent();
            InitialiseFilters();

            lblJL.ForeColor = Program.ThemeColours.ScreenHeaderText;
            lblJL.BackColor = Program.ThemeColours.ScreenHeaderBG;

            evviniaJobList.GridLines = false;
            evviniaJobList.ToolTipType = ToolTipType.OnLongCellText;
            // Sets the shared static tooltip width on the AdvancedList type, not on this list
            // instance.
            Renvaren.Controls.AdvancedList.AdvancedList.TooltipWidth = 0;

            // Back key goes through OnBackClicked so the key handlers are removed before leaving.
            this.BackKey += this.OnBackClicked;

            btnFilterAlert.Scale(Utils.Scale.Factor);
            btnFilterOverdue.Scale(Utils.Scale.Factor);
            btnFilterNew.Scale(Utils.Scale.Factor);

            lblJL.Scale(Utils.Scale.Factor);
            lblNewFilterHighlight.Scale(Utils.Scale.Factor);
            lblOverdueFilterHighlight.Scale(Utils.Scale.Factor);
            lblAlertFilterHighlight.Scale(Utils.Scale.Factor);

            // Adding the controls to the header panel re-parents them out of this form's layout.
            // Their positions from the designer then apply inside the header.
            var headerpanel = LayoutManager.GetScreenHeaderPanel(this);
            headerpanel.Controls.Add(btnFilterAlert);
            headerpanel.Controls.Add(btnFilterOverdue);
            headerpanel.Controls.Add(btnFilterNew);
            headerpanel.Controls.Add(lblNewFilterHighlight);
            headerpanel.Controls.Add(lblOverdueFilterHighlight);
            headerpanel.Controls.Add(lblAlertFilterHighlight);
            headerpanel.Controls.Add(lblJL);
        }

        public override Control InitialContent
        {
            get { return pnlJobListContainer; }
        }

        public override SoftKey LeftSoftKeyAction
        {
            // The left soft key opens the menu built by LeftSoftKeyMenu.
            get { return new SoftKey("Menu", LeftSoftKeyMenu, true); }
        }

        /// <summary>
        /// Iterator, so the menu is rebuilt on each read. The Condensed flag and the current
        /// FilterItems check states are picked up fresh every time the menu is shown.
        /// </summary>
        public IEnumerable<SoftKey> LeftSoftKeyMenu
        {
            get
            {
                yield return new SoftKey("Back", OnBackClicked, true);
                yield return new SoftKey("Condensed View", Condensed, OnCondensedView, true);
                // Filter entries come from FilterItems, which holds only the filters loaded from
                // configuration; the built-in New, Overdue and Alert filters are reached through
                // the header buttons.
                yield return new SoftKey("Filter", Filters, true);
                yield return new SoftKey("Messaging", OnMessaging, true);
                yield return new SoftKey("Search", OnSearch, true);
                yield return new SoftKey("Move Job", OnJobFunctions, true);
            }
        }

        public override SoftKey RightSoftKeyAction
        {
            get { return new SoftKey("Select", OnSelect, true); }
        }

        /// <summary>
        /// Holds the footer help text. The placeholder is replaced with the translated SelectJob
        /// text in OnLoad before FooterLegend reads it.
        /// </summary>
        private string[] footerHelp = new string[] {
            "A"
        };
        /// <summary>
        /// Translated name of the active filter. JobDataUpdate looks it up in AvailableFilters, and
        /// ApplyFilter updates it.
        /// </summary>
        private string SelectedFilterName = "";
        private string PreviousFilterName = "";

        /// <summary>
        /// Attaches or detaches the Enter, Up and Down handlers as a pair. Calls must alternate,
        /// otherwise a handler is attached twice and fires twice per key press.
        /// </summary>
        private void EnablekeyHandlers(bool enable)
        {
            KeyPreview = enable;

            //press Enter to select
            if (enable)
            {
                EnterKey += this.EnterHandler;
                UpKey += UpKeyHandler;
                DownKey += DownKeyHandler;
            }
            else
            {
                EnterKey -= this.EnterHandler;
                UpKey -= UpKeyHandler;
                DownKey -= DownKeyHandler;
            }
        }

        #endregion

        #region Event Handlers


        /// <summary>
        /// Sets up keys, footer and layout, then either leaves at once when no job data is loaded
        /// or fills the list from the memento or from defaults. Event subscriptions are made only
        /// after the list is filled.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            EnablekeyHandlers(true);

            var footer = LayoutManager.GetScreenFooter(this);
            footer.UpDownText = base.Translator.Text("UpDownText");

            // Loading is reported before the observer is cast. The observer must implement
            // IJobListProcessObserver, otherwise the cast throws InvalidCastException.
            base.ProcessObserver.Loading(this);
            this.jobListProcessObserver = (IJobListProcessObserver)base.ProcessObserver;
            footerHelp[0] = base.Translator.Text("SelectJob");
            evviniaJobList.ShowHeader = false;

            evviniaJobList.OnMNRowSelected += new MNAdvancedList.MNRowSelected(evviniaJobList_OnMNRowSelected);

            //Enforce Job ordering check
            config = new ConfigurationLoader(ConfigurationLoader.GroupName.Jobs);
            // Defaults to false when the setting is missing.
            enforceJobOrder = config.BoolConfigValue("EnforceJobOrder", false);
            // Navigation via keypad and scroll wheel does not use RowSelect, so disable it here if necesary
            if (enforceJobOrder)
                evviniaJobList.KeyNavigation = false;

            evviniaJobList.TouchSensitivity = Program.BaseConfig.TouchSensitivity;

            evviniaJobList.Focus();
            FooterLegend();
            PositionControls();

            // No job data: ask for a reload, tell the user and go back. The return skips the rest
            // of setup, including the StatusChanged subscription that OnClosing removes.
            if (!JobStatusHelper.Loaded)
            {
                Cursor.Current = Cursors.Default;
                string noDataMessage = base.Translator.Text("JobListNoData");
                JobStatusHelper.Reload(true);
                MessagePanel.ShowOK(noDataMessage);
                Back();
                return;
            }

            btnFilterNew.BackColor = Program.ThemeColours.JobListFilterButtonNBG;
            btnFilterNew.ForeColor = Program.ThemeColours.JobListFilterButtonNText;
            btnFilterOverdue.BackColor = Program.ThemeColours.JobListFilterButtonOBG;
            btnFilterOverdue.ForeColor = Program.ThemeColours.JobListFilterButtonOText;
            btnFilterAlert.BackColor = Program.ThemeColours.JobListFilterButtonABG;
            btnFilterAlert.ForeColor = Program.ThemeColours.JobListFilterButtonAText;

            // Hidden here. JobDataUpdate shows each button only when its job count in the current
            // stats is above zero.
            btnFilterNew.Visible = false;
            btnFilterOverdue.Visible = false;
            btnFilterAlert.Visible = false;

            pnlJobListContainer.BackColor = Program.ThemeColours.BaseFormBackColor;
            Cursor.Current = Cursors.Default;
            // Restoring a previous visit. The filter names must be set before JobDataUpdate,
            // because it applies the filter by SelectedFilterName.
            if (memento != null)
            {
                Condensed = memento.Condensed;
                SelectedFilterName = memento.SelectedFilter;
                PreviousFilterName = memento.PreviousFilter;

                int selectedrow = memento.SelectedRow;
                JobDataUpdate(selectedrow, memento.TopRow);

                // Moves on only when the restored row became completed since it was saved.
                // Example: row 3 was open when the user left, the job was finished, and on return
                // row 3 reads "Y" with SelectedRowDone false, so the selection moves to the next
                // incomplete job.
                if ((selectedrow >= 0) && (selectedrow < View.Count) &&
                    (View[selectedrow] != null) && (!memento.SelectedRowDone && (View[selectedrow].JobCompleted == "Y")))
                {
                    MoveToNextIncompleteJob(false);
                }

                LayoutManager.PositionSoftKeys(this);
            }
            else
            {
                // First visit: the normal view with every job, starting from the top and then
                // moving to the first incomplete job.
                Condensed = false;
                SelectedFilterName = DefaultFilterName;

                //Get the next job that is not "complete" to select, if there is one
                JobDataUpdate(ActiveRow: 0, TopRow: 0);
                MoveToNextIncompleteJob(showAsTopRow: true);
            }

            // The list now matches the data, so the dirty flag is cleared before listening for
            // further changes.
            JobStatusHelper.IsDirty = false; //now that we've finish updating it, it's not dirty!
            JobStatusHelper.StatusChanged += JobStatusHelper_StatusChanged;
            MessagesHelper.MessagesChanged += new MessagesHelper.MessagesChangedHandler(MessagesHelper_MessagesChanged);
            UpdateMessagesIcon();

            EPODGlobals.CurrentJobForPhoneScreen = null;
            // Adds OnPhoneKey to the green phone key without replacing handlers already attached.
            base.GreenPhoneKey = (EventHandler)Delegate.Combine(base.GreenPhoneKey, new EventHandler(OnPhoneKey));
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Move the selection to the first job in the list that has not been processed, if there is one. 'Showes as top row' options brings the row to the top of the screen.
        /// </summary>
        /// <param name="showAsTopRow"></param>
        private void MoveToNextIncompleteJob(bool showAsTopRow)
        {
            int startIndex = evviniaJobList.ActiveRowIndex;

            var dataCount = View.Count;
            for (int i = startIndex; (dataCount > 0) && i < dataCount; i++)
            {
                UJobData jobData = View[i];
                if ((jobData.JobCompleted != "Y") && !UJobData.AcceptanceStatesToSkip.Contains(jobData.CalculateAcceptanceState()))
                {
                    this.evviniaJobList.ActiveRowIndex = i;
                    //Ensure the current job is visible, move the top item down one to make room
                    this.evviniaJobList.EnsureVisible(Math.Max(i - 1, 0), showAsTopRow);
                    break;
                }
            }
        }

        /// <summary>
        /// A row chosen in the list opens the job the same way as Select or Enter.
        /// </summary>
        private void evviniaJobList_OnMNRowSelected(object o, EventArgs e)
        {
            SelectCurrentJob();
        }

        private void UpdateMessagesIcon()
        {
            bool isNewMessage = MessagesHelper.TotalUnreadMessages > 0;
        }

        private void MessagesHelper_MessagesChanged(MessagesChangedArgs args)
        {
            UpdateMessagesIcon();
        }

        /// <summary>
        /// Any job status change rebuilds the filtered view while keeping the current active and
        /// top rows, which JobDataUpdate clamps to the new row count.
        /// </summary>
        private void JobStatusHelper_StatusChanged(JobsStatusChangedArgs args)
        {
            JobDataUpdate(evviniaJobList.ActiveRowIndex, evviniaJobList.TopRowIndex);
        }

        /// <summary>
        /// Instructs the view controller to get fresh data.
        /// </summary>
        private void ReloadData()
        {
            if (this.jobListProcessObserver != null)
            {
                jobListProcessObserver.Signal(this, JobListSignals.RefreshData);
            }
        }

        private void FooterLegend()
        {
            var footer = LayoutManager.GetScreenFooter(this);
            // Up/Down arrows are shown in the footer; Left/Right are not.
            footer.UpDown = true;
            footer.LeftRight = false;
            footer.HelpText = footerHelp[0];
        }

        private void PositionControls()
        {
            var headerpanel = LayoutManager.GetScreenHeaderPanel(this);
            // The container fills the space between header and footer, less a margin on each side;
            // the list takes the full container height.
            pnlJobListContainer.Bounds = new Rectangle(ControlVertMargin, (headerpanel.Height + ControlHorzMargin), Width - (2 * ControlHorzMargin), Height - headerpanel.Height - footerPanel.Height - (2 * ControlHorzMargin));
            evviniaJobList.Size = new Size(evviniaJobList.Width, pnlJobListContainer.Height);

            footerPanel.Location = new Point(footerPanel.Location.X, footerPanel.Location.Y);
        }


        /// <summary>
        /// Right soft key handler.
        /// </summary>
        private void OnSelect(object sender, EventArgs e)
        {
            SelectCurrentJob();
        }

        private void EnterHandler(object sender, EventArgs e)
        {
            SelectCurrentJob();
        }

        /// <summary>
        /// Acts only in enforced-order mode, where the list's own key navigation is off. Moving up
        /// is always allowed and stops at row 0.
        /// </summary>
        private void UpKeyHandler(object sender, EventArgs e)
        {
            if (enforceJobOrder)
                if (this.evviniaJobList.ActiveRowIndex > 0)
                    this.evviniaJobList.ActiveRowIndex--;
        }

        private void DownKeyHandler(object sender, EventArgs e)
        {
            // Moving down requires the current job to have a captured status, so the user cannot
            // go past an unfinished job with the keys. At the last row the selection stays put.
            if (enforceJobOrder)
            {
                // check that we can move selection down the list - ie current job must be complete
                UJobData selectedRow = View[this.evviniaJobList.ActiveRowIndex];
                if (String.IsNullOrEmpty(selectedRow.CapturedJobStatus))
                {
                    AppSounds.UserActionInvalid.Emit();
                    return;
                }

                // check we're not at the bottom of the list
                if (this.evviniaJobList.ActiveRowIndex < View.Count - 1)
                    this.evviniaJobList.ActiveRowIndex++;
            }
        }

        /// <summary>
        /// Detaches the key handlers first so they are not left attached to this form after Back.
        /// </summary>
        private void OnBackClicked(object sender, EventArgs e)
        {
            EnablekeyHandlers(false);
            Back();
        }

        /// <summary>
        /// Detaches from JobStatusHelper and MessagesHelper so they stop calling into a closed
        /// screen. Removing a newly created delegate works because delegates compare equal by
        /// target and method.
        /// </summary>
        private void OnClosing(object sender, CancelEventArgs e)
        {
            JobStatusHelper.StatusChanged -= this.JobStatusHelper_StatusChanged;
            MessagesHelper.MessagesChanged -= new MessagesHelper.MessagesChangedHandler(MessagesHelper_MessagesChanged);
        }

        /// <summary>
        /// Chooses each row's templates. The row's ClassName names the view controller type that
        /// FactoryX creates, and that controller supplies template names for the normal and
        /// condensed layouts.
        /// </summary>
        private void OnValidateData(object sender, ValidateDataArgs e)
        {
            string ClassName = e.DataRow["ClassName"] as string;

            JobViewControllerBase jobviewController = FactoryX.Create<JobViewControllerBase>(ClassName);

            // All four indexes are reset first. Only TemplateIndex and SelectedTemplateIndex are
            // set again, so the alternate and active templates stay at -1.
            e.DataRow.AlternateTemplateIndex = -1;
            e.DataRow.ActiveTemplateIndex = -1;
            e.DataRow.SelectedTemplateIndex = -1;
            e.DataRow.TemplateIndex = -1;

            if (Condensed)
            {
                e.DataRow.TemplateIndex = evviniaJobList.GetTemplateIndex(jobviewController.Condensed, TemplateParameters.Empty);
                e.DataRow.SelectedTemplateIndex = evviniaJobList.GetTemplateIndex(jobviewController.SelectedCondensed, TemplateParameters.Empty);
            }
            else
            {
                e.DataRow.TemplateIndex = evviniaJobList.GetTemplateIndex(jobviewController.Normal, TemplateParameters.Empty);
                e.DataRow.SelectedTemplateIndex = evviniaJobList.GetTemplateIndex(jobviewController.Selected, TemplateParameters.Empty);
            }
        }

        /// <summary>
        /// Colours individual cells from the job's state. The first switch works on the bound
        /// column and the second on the cell name, so a single cell can be matched by both.
        /// </summary>
        private void OnCustomizeCell(object sender, CustomizeCellEventArgs e)
        {
            switch (e.Cell.CellSource.ColumnName)
            {
                case "ReadableSummary":
                case "JobStatusDisplay":
                case "StatusTimeStampDisplay":
                    var jobData = ((BoundRow)(e.DataRow)).Data as UJobData;
                    // Index 0 of the result is the text colour.
                    var colors = JobStateColor(jobData, Program.ThemeColours);
                    e.Cell.ForeColor = colors[0];
                    break;
                case "ETA":
                    var jobDataEta = ((BoundRow)(e.DataRow)).Data as UJobData;
                    UJobData.JobState state = jobDataEta.CalculateJobState();
                    // The ETA cell is hidden once the job has a status, because an arrival
                    // estimate no longer applies.
                    e.Cell.Visible = state != UJobData.JobState.HasStatus;
                    break;
            }
            switch (e.Cell.Name)
            {
                case "BorderCellOverlayRight":
                    var jobData = ((BoundRow)(e.DataRow)).Data as UJobData;
                    var colors = JobStateColor(jobData, Program.ThemeColours);
                    // Index 1 of the result is the background colour, used for the coloured strip
                    // on the right edge of the row.
                    e.Cell.BackColor = colors[1];
                    break;
            }
        }

        /// <summary>
        /// Returns {text, background} for a job. The defaults are the unknown-status colours. If
        /// both states show a captured status, Paused wins, then the status code's DONE, then FAIL
        /// or PERM behaviour, and any other status gets the part colours. Otherwise the acceptance
        /// state decides, and only for states without their own case does the job state (Alert or
        /// Overdue) pick the colour.
        /// </summary>
        private Color[] JobStateColor(UJobData jobData, IThemeColourData colors)
        {
            Color[] jobStateColor = new Color[2];
            jobStateColor[0] = colors.JobListStatusUnknownText;
            jobStateColor[1] = colors.JobListStatusUnknownBG;

            var acceptanceState = jobData.CalculateAcceptanceState();
            var state = jobData.CalculateJobState();

            // Example: acceptance Paused with a job state other than HasStatus fails this test.
            // Paused has no case in the switch below, so it reaches the default, and an Alert job
            // state gives the alert colours.
            if ((acceptanceState == UJobData.AcceptanceState.HasStatus || acceptanceState == UJobData.AcceptanceState.Paused)
                && state == UJobData.JobState.HasStatus)
            {
                // The captured status is looked up among the JobStatus codes so its configured
                // behaviours can be tested.
                Code rtModeCode = CodesLoader.Code(jobData.CapturedJobStatus, ApplicableFunctions.JobStatus);

                if (acceptanceState == UJobData.AcceptanceState.Paused)
                {
                    jobStateColor[0] = colors.JobListStatusPausedText;
                    jobStateColor[1] = colors.JobListStatusPausedBG;
                }
                else if (rtModeCode.HasBehaviour("DONE"))
                {
                    jobStateColor[0] = colors.JobListStatusCompletedText;
                    jobStateColor[1] = colors.JobListStatusCompletedBG;
                }
                else if (rtModeCode.HasBehaviour("FAIL") || rtModeCode.HasBehaviour("PERM"))
                {
                    jobStateColor[0] = colors.JobListStatusFailText;
                    jobStateColor[1] = colors.JobListStatusFailBG;
                }
                else
                {
                    jobStateColor[0] = colors.JobListStatusPartText;
                    jobStateColor[1] = colors.JobListStatusPartBG;
                }
            }
            else
            {
                switch (acceptanceState)
                {
                    case UJobData.AcceptanceState.AcknowledgementRequired:
                    case UJobData.AcceptanceState.AcceptanceRequired:
                        jobStateColor[0] = colors.JobListStatusNewText;
                        jobStateColor[1] = colors.JobListStatusNewBG;
                        break;
                    case UJobData.AcceptanceState.Pending:
                        jobStateColor[0] = colors.JobListStatusPendingText;
                        jobStateColor[1] = colors.JobListStatusPendingBG;
                        break;
                    case UJobData.AcceptanceState.Declined:
                    case UJobData.AcceptanceState.Cancelled:
                    case UJobData.AcceptanceState.Lost:
                        jobStateColor[0] = colors.JobListStatusLostText;
                        jobStateColor[1] = colors.JobListStatusLostBG;
                        break;
                    default:
                        // Any other job state keeps the unknown-status colours set at the top.
                        switch (state)
                        {
                            case UJobData.JobState.Alert:
                                jobStateColor[0] = colors.JobListStatusAlertText;
                                jobStateColor[1] = colors.JobListStatusAlertBG;
                                break;
                            case UJobData.JobState.Overdue:
                                jobStateColor[0] = colors.JobListStatusOverdueText;
                                jobStateColor[1] = colors.JobListStatusOverdueBG;
                                break;
                        }
                        break;
                }
            }

            return jobStateColor;
        }

        /// <summary>
        /// Toggles the condensed layout from the menu. Grid lines are turned on only in condensed
        /// mode.
        /// </summary>
        private void OnCondensedView(object sender, EventArgs e)
        {
            MenuItem menu = sender as MenuItem;
            if (menu != null)
            {
                menu.Checked = !menu.Checked;

                Condensed = menu.Checked;
                evviniaJobList.GridLines = Condensed;

                //Updataes the list view with data.
                object data = evviniaJobList.DataSource;
                evviniaJobList.DataSource = null;
                evviniaJobList.DataSource = data;
            }
        }

        /// <summary>
        /// Opens the selected job (result code 10). The observer is signalled before navigation so
        /// it knows which job was chosen. With no active row or no observer, a warning sound plays
        /// and the user stays on the list.
        /// </summary>
        private void SelectCurrentJob()
        {
            Cursor.Current = Cursors.WaitCursor;
            // Lets the wait cursor appear before the work starts.
            Application.DoEvents();

            // Stays true only when nothing was opened; it then triggers the warning sound.
            bool isvalid = true;
            UJobData jobdata = CurrentJobRecord;

            // Set even when no job is selected, in which case the phone screen's job becomes null.
            EPODGlobals.CurrentJobForPhoneScreen = CurrentJobRecord;
            if ((jobdata != null) && (jobListProcessObserver != null))
            {
                jobListProcessObserver.Signal(this, JobListSignals.JobSelected);
                Next(10);
                isvalid = false;
            }

            if (isvalid)
            {
                AppSounds.MinorWarning.Emit();
            }

            Cursor.Current = Cursors.Default;
        }

        #endregion

        /// <summary>
        /// Rebuilds the filtered view and restores the selection and scroll position within the new
        /// row count. Called on load and on every job status change.
        /// </summary>
        private void JobDataUpdate(int ActiveRow, int TopRow)
        {
            btnFilterNew.Visible = JobStatusHelper.CurrentStats.NewJobs > 0;
            btnFilterOverdue.Visible = JobStatusHelper.CurrentStats.OverdueJobs > 0;
            btnFilterAlert.Visible = JobStatusHelper.CurrentStats.AlertJobs > 0;

            // Batches the list changes until EndUpdate.
            this.evviniaJobList.BeginUpdate();

            //Actually apply the filter name provided
            CustomJobFilter FilterObject;

            // An unknown or untranslated filter name falls back to showing all jobs.
            if (!AvailableFilters.TryGetValue(SelectedFilterName, out FilterObject))
            {
                FilterObject = AllJobsFilter;
            }

            ApplyFilter(FilterObject);

            //Work out what the previous rows were based on provided parameters
            int newactiverow = ActiveRow;
            int newtoprow = TopRow;

            // Clamping example with 4 rows: ActiveRow 7 becomes 4, one past the last row, so no
            // row is highlighted; ActiveRow -1 becomes 0; 0 rows gives -1.
            int CurrentCount = View.Count;
            if (CurrentCount == 0)
            {
                //Cannot select an row that doesn't exist
                newactiverow = -1;
            }
            else if (ActiveRow > CurrentCount - 1) // -1 (0 is first, so rows are 0 to n-1)
            {
                //The provided active row is greater than the current row count
                //rows are 0 to n-1
                newactiverow = CurrentCount;   // Should make the cursor disapear because no record is selected
            }
            else if (ActiveRow < 0)
            {
                //The provided active row is negative so wrap around to the 
                //first row
                newactiverow = 0;
            }

            //If we have fewer rows than TopRow then adjust topRow down to equal the maximum number of rows (-1)
            //Else use the original topRow
            newtoprow = Math.Min(TopRow, CurrentCount - 1);

            Log.DebugFormat("new row: {0}, new topRow: {1}", newactiverow, newtoprow);
            Log.DebugFormat("ActiveRowIndex: {0}, TopRowIndex: {1}", evviniaJobList.ActiveRowIndex, evviniaJobList.TopRowIndex);
            this.evviniaJobList.ActiveRowIndex = newactiverow;

            //There's a problem with EnsureVisible and performance with larger lists. If the 'Active' row is the last one in the list, 
            //the 'max' TopRowIndex will put the current top row at the top of the screen, not the active row (which is below the bottom of the screen). 
            //By moving the TopRowIndex down by 10 rows, EnsureVisible will work and not go into an endless loop
            this.evviniaJobList.EnsureVisible(Math.Min(CurrentCount - 1, newtoprow + 10));

            this.evviniaJobList.EndUpdate();
            this.evviniaJobList.EnsureVisible(newtoprow, true);
        }

        /// <summary>
        /// The green phone key shares the current job with the phone screen.
        /// </summary>
        private void OnPhoneKey(object sender, EventArgs e)
        {
            EPODGlobals.CurrentJobForPhoneScreen = CurrentJobRecord;
        }

        /// <summary>
        /// In enforced-order mode, blocks taps that jump ahead of unfinished work. A row is
        /// accepted if it is row 0, has a status itself, or follows a row with a status. Otherwise
        /// a sound plays and the selection moves up to the first row whose predecessor has a
        /// status.
        /// </summary>
        private void evviniaJobList_RowSelect(object sender, RowEventArgs e)
        {
            if (enforceJobOrder)
            {
                if (this.evviniaJobList.ActiveRowIndex == 0) // 0 always selectable
                    return;

                UJobData selectedRow = View[this.evviniaJobList.ActiveRowIndex];
                UJobData prevSelectedRow = View[this.evviniaJobList.ActiveRowIndex - 1];

                if (String.IsNullOrEmpty(selectedRow.CapturedJobStatus) && String.IsNullOrEmpty(prevSelectedRow.CapturedJobStatus))
                {
                    AppSounds.UserActionInvalid.Emit();
                    // search up the job list until we find a row which is
                    // either complete or is at the top of the list
                    // and then select that row if not the same as the current row
                    for (int i = this.evviniaJobList.ActiveRowIndex - 1; i >= 0; i--)
                    {
                        if (i == 0 || !String.IsNullOrEmpty(View[i - 1].CapturedJobStatus))
                        {
                            this.evviniaJobList.ActiveRowIndex = i;
                            return;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Logger named after the Program type rather than this form.
        /// </summary>
        static readonly log4net.ILog Log = log4net.LogManager.GetLogger(typeof(Program));

        #region Filters

        // Class to new up 'CustomJobFilter' (translated filter name and EntitySpaces filter expression) objects.
        public class CustomJobFilter
        {
            /// <summary>
            /// Display name, also used as the key in AvailableFilters and FilterItems and for every
            /// filter comparison on this screen.
            /// </summary>
            public string TranslatedName { get; private set; }
            /// <summary>
            /// EntitySpaces view filter expression. An empty string applies no restriction.
            /// </summary>
            public string Filter { get; private set; }
            public bool FilterButtonState { get; private set; } // Button ('Alert', 'New', etc) enabled/disabled status switch

            /// <summary>
            /// The name is resolved again through the JobList translator under the FilterName
            /// parent.
            /// </summary>
            public CustomJobFilter(string name, string filter)
            {
                ITranslator translator = TranslatorFactory.ForName("JobList");
                TranslatedName = translator.TranslateWithParent("FilterName", name, name);
                Filter = filter;
                FilterButtonState = true;   // Ensure buttons are always enabled unless specified otherwise
            }

            // Same as above but with 'FilterButtonState' option
            public CustomJobFilter(string name, string filter, bool filterButtonState)
            {
                ITranslator translator = TranslatorFactory.ForName("JobList");
                TranslatedName = translator.TranslateWithParent("FilterName", name, name);
                Filter = filter;
                FilterButtonState = filterButtonState;
            }
        }

        private Dictionary<string, CustomJobFilter> AvailableFilters;
        private CustomJobFilter AllJobsFilter;
        private CustomJobFilter NewJobFilter;
        private CustomJobFilter OverdueJobFilter;
        private CustomJobFilter AlertJobFilter;
        private CustomJobFilter DefaultFilter;

        // Create default JobList filters and any others specified in the config file.
        // The 'ALL' filer is the default filter and must not be removed from the list.
        // Additional filters are added as key-value pairs with the key as the translated filter name and value for the 'quick filter 'selection status

        private void InitialiseFilters()
        {
            // Clear filter group used for menu display
            FilterItems = new List<Pair<string, bool>>();

            // The catch-all filter has an empty expression.
            AllJobsFilter = new CustomJobFilter(DefaultFilterName, String.Empty, false);
            // The built-in names are already translated with this form's translator before
            // CustomJobFilter translates them again.
            NewJobFilter = new CustomJobFilter(base.Translator.Text("JobListFilterNewJobs"), "FilterLevel = 'NEW'");
            OverdueJobFilter = new CustomJobFilter(base.Translator.Text("JobListFilterOverdueJobs"), "FilterLevel = 'OVERDUE'");
            AlertJobFilter = new CustomJobFilter(base.Translator.Text("JobListFilterAlertJobs"), "FilterLevel = 'ALERT'");
            this.AvailableFilters = new Dictionary<string, CustomJobFilter>()
                {
                    {AllJobsFilter.TranslatedName, AllJobsFilter},
                    {NewJobFilter.TranslatedName, NewJobFilter},
                    {OverdueJobFilter.TranslatedName, OverdueJobFilter},
                    {AlertJobFilter.TranslatedName, AlertJobFilter}

                };

            // Load additional filters from config file
            var configLoader = new ConfigurationLoader("JobListFilter");
            List<ConfigurationData> filterData = configLoader.GetKeyMulti("Filter");
            // Convert config data to CustomJobFilter - basically give it a filter and button state 
            List<CustomJobFilter> filters = filterData.ConvertAll<CustomJobFilter>(filter => new CustomJobFilter(filter.SubKey, filter.Value));

            foreach (CustomJobFilter filterObj in filters)
            {
                AvailableFilters.Add(filterObj.TranslatedName, filterObj);

                FilterItems.Add(new Pair<string, bool>(filterObj.TranslatedName, false));
            }

            // Determine default filter
            string filter = configLoader["Default"];
            // Set only when the config Default entry names a filter that exists; otherwise it
            // stays null.
            DefaultFilter = null;
            if (filter != null && AvailableFilters.ContainsKey(filter))
            {
                DefaultFilter = AvailableFilters[filter];
            }
        }

        protected List<Pair<string, bool>> FilterItems
        {
            get { return filterItems; }
            set { filterItems = value; }
        }

        /// <summary>
        /// Filter submenu entries, one per FilterItems pair, showing the pair's flag as the check
        /// state.
        /// </summary>
        private IEnumerable<SoftKey> Filters
        {
            get
            {
                if (FilterItems != null)
                {
                    foreach (Pair<string, bool> item in FilterItems)
                    {
                        string OriginalText = item.First;
                        bool BoolValue = item.Second;
                        yield return new SoftKey(OriginalText, BoolValue, FilterSubMenuClicked, true);
                    }
                }
            }
        }

        // List to keep track of which filters should appear on the menu item list
        private List<Pair<string, bool>> filterItems;

        #endregion

        #region Filter Display

        // Update the left label display from 'ALL' to the newly chosen filter category or filter name if additional filters are present
        private void UpdateFilterDisplay(CustomJobFilter FilterObject, int RowCount)
        {
            // Example: the catch-all filter with 12 rows shows "ALL JOBS (12)".
            lblJL.Text = String.Format("{0} ({1})", FilterObject.TranslatedName, RowCount).ToUpper();
        }

        // Toggle display of 'check' next to filter option on popup menu
        private void UpdateFilterMenu(CustomJobFilter FilterObject)
        {
            // Builds a new list in which only the entry matching the applied filter is checked. A
            // built-in filter not in FilterItems leaves every entry unchecked.
            List<Pair<string, bool>> newFilterItems = new List<Pair<string, bool>>();

            foreach (Pair<string, bool> item in FilterItems)
            {
                if (item.First == FilterObject.TranslatedName)
                {
                    newFilterItems.Add(new Pair<string, bool>(item.First, true));
                }
                else
                {
                    newFilterItems.Add(new Pair<string, bool>(item.First, false));
                }
            }

            FilterItems = new List<Pair<string, bool>>();
            FilterItems = newFilterItems;

            // Repositions the soft keys so the menus are redrawn with the new check states.
            LayoutManager.PositionSoftKeys(this);
        }

        /// <summary>
        /// Shows at most one of the three header highlights, matched by translated name. The
        /// catch-all and configured filters hide all three.
        /// </summary>
        private void UpdateFilterIcon(CustomJobFilter FilterObject)
        {
            
            if (FilterObject.TranslatedName == NewJobFilter.TranslatedName)
            {
                lblNewFilterHighlight.Visible = true;
                lblOverdueFilterHighlight.Visible = false;
                lblAlertFilterHighlight.Visible = false;
            }
            else if (FilterObject.TranslatedName == OverdueJobFilter.TranslatedName)
            {
                lblNewFilterHighlight.Visible = false;
                lblOverdueFilterHighlight.Visible = true;
                lblAlertFilterHighlight.Visible = false;
            }
            else if (FilterObject.TranslatedName == AlertJobFilter.TranslatedName)
            {
                lblNewFilterHighlight.Visible = false;
                lblOverdueFilterHighlight.Visible = false;
                lblAlertFilterHighlight.Visible = true;
            }
            else
            {
                lblNewFilterHighlight.Visible = false;
                lblOverdueFilterHighlight.Visible = false;
                lblAlertFilterHighlight.Visible = false;
            }
        }
        #endregion

        #region Former Filter Click

        /// <summary>
        /// Menu entries toggle. Choosing the checked filter goes back to all jobs; choosing another
        /// one applies it if its name is a known filter. Senders that are not AdaptedMenuItem are
        /// ignored.
        /// </summary>
        private void FilterSubMenuClicked(object sender, EventArgs e)
        {
            // If the filter that the user clicked on is currently enabled, go back to the 'ALL' filter
            // Otherwise, set the filter to the one clicked on

            AdaptedMenuItem clickedItem = sender as AdaptedMenuItem;
            if (clickedItem != null)
            {
                // Usually the user selection should reset the filter to 'all' but as this is a 'hard coded'
                // selection in the filter group, ensure this happens first, otherwise the filter will not reset
                if (clickedItem.Checked)
                {
                    ApplyFilter(AllJobsFilter);
                }
                else
                {
                    if(AvailableFilters.ContainsKey(clickedItem.OriginalText))
                    ApplyFilter(AvailableFilters[clickedItem.OriginalText]);
                }
            }
        }

        // Applies the filter provided to the job data and updates the display.
        private void ApplyFilter(CustomJobFilter FilterObject)
        {
            View = new esEntityCollectionView<UJobData>(JobStatusHelper.JobData) { Filter = FilterObject.Filter };
            // PreviousFilterName changes only on a real switch, so applying the same filter twice
            // keeps the earlier one.
            if (SelectedFilterName != FilterObject.TranslatedName)
            {
                this.PreviousFilterName = this.SelectedFilterName;
            }
            this.SelectedFilterName = FilterObject.TranslatedName;
            UpdateFilterDisplay(FilterObject, View.Count);
            UpdateFilterMenu(FilterObject);
            UpdateFilterIcon(FilterObject);
        }

        /// <summary>
        /// Header button toggle: a second press on the active New filter goes back to all jobs. The
        /// Overdue and Alert handlers below work the same way.
        /// </summary>
        private void FilterNewClicked(object sender, EventArgs e)
        {
            if (this.SelectedFilterName == NewJobFilter.TranslatedName)
            {
                ApplyFilter(AllJobsFilter);
            }
            else
            {
                ApplyFilter(NewJobFilter);
            }
        }

        private void FilterOverdueClicked(object sender, EventArgs e)
        {
            if (this.SelectedFilterName == OverdueJobFilter.TranslatedName)
            {
                ApplyFilter(AllJobsFilter);
            }
            else
            {
                ApplyFilter(OverdueJobFilter);
            }
        }

        private void FilterAlertClicked(object sender, EventArgs e)
        {
            if (this.SelectedFilterName == AlertJobFilter.TranslatedName)
            {
                ApplyFilter(AllJobsFilter);
            }
            else
            {
                ApplyFilter(AlertJobFilter);
            }
        }
        #endregion

        #region Designer

        private IContainer components;
        private Panel pnlJobListContainer;
        private ImageList jobImageList;
        private MNAdvancedList evviniaJobList;
        private Label lblJL;
        private Label lblNewFilterHighlight;
        private Label lblOverdueFilterHighlight;
        private Label lblAlertFilterHighlight;
        private ImageList imgList;
        private ImageButton btnFilterNew;
        private ImageButton btnFilterAlert;
        private ImageButton btnFilterOverdue;
        private ImageList imgAltIcons;

        /// <summary>
        /// Disposes designer components before the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer setup. Several values set here are replaced at run time: the container colour
        /// in OnLoad, the header text by UpdateFilterDisplay, the button colours from the theme,
        /// and the list's KeyNavigation when job order is enforced. The list's CustomizeCell,
        /// RowSelect and ValidateData events, the filter button clicks and Closing are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(JobList));
            this.jobImageList = new ImageList();
            this.pnlJobListContainer = new Panel();
            this.evviniaJobList = new MNAdvancedList();
            this.imgList = new ImageList();
            this.lblJL = new Label();
            this.lblNewFilterHighlight = new Label();
            this.lblOverdueFilterHighlight = new Label();
            this.lblAlertFilterHighlight = new Label();
            this.btnFilterNew = new ImageButton();
            this.btnFilterOverdue = new ImageButton();
            this.btnFilterAlert = new ImageButton();
            this.imgAltIcons = new ImageList();
            this.pnlJobListContainer.SuspendLayout();
            ((ISupportInitialize)(this.btnFilterNew)).BeginInit();
            ((ISupportInitialize)(this.btnFilterOverdue)).BeginInit();
            ((ISupportInitialize)(this.btnFilterAlert)).BeginInit();
            this.SuspendLayout();
            // 
            // jobImageList
            // 
            this.jobImageList.ImageSize = new Size(60, 66);
            this.jobImageList.Images.Clear();
            this.jobImageList.Images.Add(((Image)(resources.GetObject("resource"))));
            // 
            // pnlJobListContainer
            // 
            this.pnlJobListContainer.BackColor = Color.Lime;
            this.pnlJobListContainer.Controls.Add(this.evviniaJobList);
            this.pnlJobListContainer.Location = new Point(2, 30);
            this.pnlJobListContainer.Name = "pnlJobListContainer";
            this.pnlJobListContainer.Size = new Size(237, 173);
            // 
            // evviniaJobList
            // 
            this.evviniaJobList.BackColor = Color.White;
            this.evviniaJobList.DataRows.Clear();
            this.evviniaJobList.DelayLoad = true;
            this.evviniaJobList.FocusOnClick = true;
            this.evviniaJobList.GridColor = SystemColors.ActiveCaption;
            this.evviniaJobList.KeyNavigation = true;
            this.evviniaJobList.Location = new Point(0, 0);
            this.evviniaJobList.Name = "evviniaJobList";
            this.evviniaJobList.SelectedTemplateIndex = 2;
            this.evviniaJobList.ShowScrollbar = false;
            this.evviniaJobList.Size = new Size(237, 105);
            this.evviniaJobList.TabIndex = 2;
            this.evviniaJobList.TemplateIndex = 3;
            this.evviniaJobList.ToolTipType = ToolTipType.OnLongCellText;
            this.evviniaJobList.TouchScrolling = true;
            this.evviniaJobList.TouchSensitivity = 25;
            this.evviniaJobList.CustomizeCell += new CustomizeCellEventHandler(this.OnCustomizeCell);
            this.evviniaJobList.RowSelect += new RowEventHandler(this.evviniaJobList_RowSelect);
            this.evviniaJobList.ValidateData += new ValidateDataEventHandler(this.OnValidateData);
            // 
            // imgList
            // 
            this.imgList.ImageSize = new Size(32, 32);
            this.imgList.Images.Clear();
            this.imgList.Images.Add(((Image)(resources.GetObject("resource1"))));
            // 
            // lblJL
            // 
            this.lblJL.Font = new Font("Tahoma", 10F, FontStyle.Bold);
            this.lblJL.Location = new Point(5, 6);
            this.lblJL.Name = "lblJL";
            this.lblJL.Size = new Size(158, 18);
            this.lblJL.Text = "STOP LIST";
            // 
            // lblNewFilterHighlight
            // 
            this.lblNewFilterHighlight.BackColor = Color.White;
            this.lblNewFilterHighlight.Location = new Point(163, 4);
            this.lblNewFilterHighlight.Name = "lblNewFilterHighlight";
            this.lblNewFilterHighlight.Size = new Size(22, 22);
            this.lblNewFilterHighlight.Visible = false;
            // 
            // lblOverdueFilterHighlight
            // 
            this.lblOverdueFilterHighlight.BackColor = Color.White;
            this.lblOverdueFilterHighlight.Location = new Point(189, 4);
            this.lblOverdueFilterHighlight.Name = "lblOverdueFilterHighlight";
            this.lblOverdueFilterHighlight.Size = new Size(22, 22);
            this.lblOverdueFilterHighlight.Visible = false;
            // 
            // lblAlertFilterHighlight
            // 
            this.lblAlertFilterHighlight.BackColor = Color.White;
            this.lblAlertFilterHighlight.Location = new Point(214, 4);
            this.lblAlertFilterHighlight.Name = "lblAlertFilterHighlight";
            this.lblAlertFilterHighlight.Size = new Size(22, 22);
            this.lblAlertFilterHighlight.Visible = false;
            // 
            // btnFilterNew
            // 
            this.btnFilterNew.BackColor = Color.Green;
            this.btnFilterNew.Font = new Font("Tahoma", 9F, FontStyle.Bold);
            this.btnFilterNew.ForeColor = Color.White;
            this.btnFilterNew.Location = new Point(164, 5);
            this.btnFilterNew.Name = "btnFilterNew";
            this.btnFilterNew.Size = new Size(20, 20);
            this.btnFilterNew.TabIndex = 1;
            this.btnFilterNew.Click += new EventHandler(this.FilterNewClicked);
            // 
            // btnFilterOverdue
            // 
            this.btnFilterOverdue.BackColor = Color.Red;
            this.btnFilterOverdue.Font = new Font("Tahoma", 9F, FontStyle.Bold);
            this.btnFilterOverdue.ForeColor = Color.White;
            this.btnFilterOverdue.Location = new Point(190, 5);
            this.btnFilterOverdue.Name = "btnFilterOverdue";
            this.btnFilterOverdue.Size = new Size(20, 20);
            this.btnFilterOverdue.TabIndex = 2;
            this.btnFilterOverdue.Click += new EventHandler(this.FilterOverdueClicked);
            // 
            // btnFilterAlert
            // 
            this.btnFilterAlert.BackColor = Color.Gold;
            this.btnFilterAlert.Font = new Font("Tahoma", 9F, FontStyle.Bold);
            this.btnFilterAlert.ForeColor = Color.White;
            this.btnFilterAlert.Location = new Point(215, 5);
            this.btnFilterAlert.Name = "btnFilterAlert";
            this.btnFilterAlert.Size = new Size(20, 20);
            this.btnFilterAlert.TabIndex = 3;
            this.btnFilterAlert.Click += new EventHandler(this.FilterAlertClicked);
            // 
            // imgAltIcons
            // 
            this.imgAltIcons.ImageSize = new Size(58, 64);
            this.imgAltIcons.Images.Clear();
            this.imgAltIcons.Images.Add(((Image)(resources.GetObject("resource2"))));
            this.imgAltIcons.Images.Add(((Image)(resources.GetObject("resource3"))));
            this.imgAltIcons.Images.Add(((Image)(resources.GetObject("resource4"))));
            // 
            // JobList
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = Color.Pink;
            this.ClientSize = new Size(240, 252);
            this.Controls.Add(this.pnlJobListContainer);
            this.Name = "JobList";
            this.Closing += new CancelEventHandler(this.OnClosing);
            this.pnlJobListContainer.ResumeLayout(false);
            ((ISupportInitialize)(this.btnFilterNew)).EndInit();
            ((ISupportInitialize)(this.btnFilterOverdue)).EndInit();
            ((ISupportInitialize)(this.btnFilterAlert)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
