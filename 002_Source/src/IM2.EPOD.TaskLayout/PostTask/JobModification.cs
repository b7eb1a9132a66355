/*
 * Lets the user reorder the current jobs by picking a movable job and stepping it past its
 * neighbours, then stores the new order as job sequence numbers. The constructor wraps each job
 * from JobStatusHelper.JobData in a JobEntry, binds these entries to the list, applies a row
 * layout chosen by configuration and gives fixed jobs their own template. Keys and soft keys are
 * forwarded to the current IJobModification, a MoveJobModification, which switches between
 * selecting and moving and redraws the footer and soft keys on each switch. On commit the moved
 * entry's ActualJobSequence is derived from its neighbours and passed on to the job.
 */
#region

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Evvinia.CEApp.AppWide;
using Evvinia.CEApp.ProcessControl;
using static Evvinia.CEApp.ProcessControl.LayoutBase;
using Evvinia.Controls;
using static Evvinia.Utils.Scale;
using Renvaren.Controls.AdvancedList;
using System.Collections.Generic;

#endregion

namespace Evvinia.CEApp.Forms
{
    #region

    #endregion

    #region Forms

    /// <summary>
    ///   Form for reordering the job list
    /// </summary>
    public partial class JobModification : TaskProcessForm
    {
        #region Variables

        /// <summary>
        /// List control shown on the form. Its DataRows hold one row per JobEntry, and while a job
        /// is being moved those rows are removed and reinserted directly rather than through the
        /// bound list.
        /// </summary>
        private MNAdvancedList jobModifyList;

        /// <summary>
        /// Data source for jobModifyList, built once in the constructor. The handlers look up a
        /// row's Fixed flag by indexing this list with row positions taken from the control.
        /// </summary>
        private JobModificationList JobList;

        /// <summary>
        /// Receives every Enter, arrow and soft-key event from the form. The constructor always
        /// sets it to a MoveJobModification, so it is not null once the form has been built.
        /// </summary>
        private IJobModification CurrentModification;

        /// <summary>
        /// Configuration section named JobModification; SelectTemplate reads its Template value to
        /// pick the row layout.
        /// </summary>
        private ConfigurationLoader JobModificationConfig;

        /// <summary>
        /// Decides how LeftSoftKeyAction builds the left soft key: Menu attaches LeftSoftKeyMenu,
        /// Key gives a plain key that calls menuLeft_Click.
        /// </summary>
        private enum LeftMenu
        {
            Menu,
            Key
        }

        /// <summary>
        /// Soft-key state written by SetRHS, SetLHS and SetLHSToMenu and read back whenever the
        /// soft-key properties are queried. The text fields stay null until UpdateUI first runs
        /// from the Load handler.
        /// </summary>
        private string menuRightText;
        private bool menuRightEnabled;
        private string menuLeftText;
        private LeftMenu leftSoftKeyType = LeftMenu.Menu;

        #endregion

        #region Properties

        /// <summary>
        /// Builds a new left soft key from the stored text and type on every read, so a change made
        /// through SetLHS or SetLHSToMenu appears once the layout reads this property again.
        /// </summary>
        public override LayoutBaseForm.SoftKey LeftSoftKeyAction
        {
            get
            {
                LayoutBaseForm.SoftKey key = null;

                switch (this.leftSoftKeyType)
                {
                    case LeftMenu.Key:
                        key = new LayoutBaseForm.SoftKey(this.menuLeftText,
                                                         this.menuLeft_Click, true);
                        break;
                    // The Menu form also passes LeftSoftKeyMenu, whose single item is Back.
                    case LeftMenu.Menu:
                        key = new LayoutBaseForm.SoftKey(this.menuLeftText,
                                                         this.LeftSoftKeyMenu, this.menuLeft_Click, true);
                        break;
                }
                return key;
            }
        }

        /// <summary>
        /// Iterator yielding the one item of the left menu: a Back entry wired to menuBack_Click,
        /// the same handler the constructor attaches to BackKey.
        /// </summary>
        public System.Collections.Generic.IEnumerable<LayoutBaseForm.SoftKey> LeftSoftKeyMenu
        {
            get
            {
                yield return new SoftKey("Back", this.menuBack_Click, true);
            }
        }

        /// <summary>
        /// Rebuilt on each read from menuRightText and menuRightEnabled. UpdateUI shows it disabled
        /// in SelectingJob state and enabled in MovingJob, so Confirm is only usable while a job is
        /// being moved.
        /// </summary>
        public override LayoutBaseForm.SoftKey RightSoftKeyAction
        {
            get
            {
                return new LayoutBaseForm.SoftKey(this.menuRightText, false, this.menuRightEnabled,
                                                  this.menuRight_Click, true);
            }
        }

        #endregion

        public JobModification()
        {
            InitializeComponent();

            // Hardware back and the Back menu item share one handler, so both pass the same
            // AllowBack check and reload.
            BackKey += this.menuBack_Click;

            this.JobModificationConfig =
                new ConfigurationLoader("JobModification");

            // The template set is fixed for the life of the form; changing the Template setting
            // takes effect only when a new form is built.
            IJobModificationTemplate templates = this.SelectTemplate(this.JobModificationConfig);

            // Templates are added in a fixed order so their positions match the indices used
            // elsewhere: 0 header, 1 default (the designer's TemplateIndex), 2 highlighted (the
            // designer's ActiveTemplateIndex, also restored after a move or cancel), 3 selected
            // (SelectedTemplateIndex, and the row being moved), 4 fixed. Adding them in another
            // order changes which look each index gives.
            this.jobModifyList.Templates.Add(templates.Header);
            this.jobModifyList.Templates.Add(templates.Default);
            this.jobModifyList.Templates.Add(templates.Highlighted);
            this.jobModifyList.Templates.Add(templates.Selected);
            this.jobModifyList.Templates.Add(templates.Fixed);

            // Move mode is the only modification created here; it starts in SelectingJob.
            this.CurrentModification = new MoveJobModification();

            // Each entry is a snapshot of one job. Assigning the list as DataSource gives one
            // bound row per entry in the same order, which the loop below relies on when it
            // indexes DataRows with the JobList index i.
            this.JobList = new JobModificationList(JobStatusHelper.JobData);
            this.jobModifyList.DataSource = this.JobList;

            // Fixed rows get template 4 for default, active and selected states alike, so they
            // never look highlighted or picked. The first non-fixed row becomes the active row; if
            // every job is fixed, or there are none, ActiveRowIndex is left unchanged.
            bool foundHighlighted = false;
            for (int i = 0; i < this.JobList.Count; i++)
            {
                if (this.JobList[i].Fixed)
                {
                    this.jobModifyList.DataRows[i].ActiveTemplateIndex = 4;
                    this.jobModifyList.DataRows[i].TemplateIndex = 4;
                    this.jobModifyList.DataRows[i].SelectedTemplateIndex = 4;
                }
                else if (!foundHighlighted)
                {
                    this.jobModifyList.ActiveRowIndex = i;
                    foundHighlighted = true;
                }
            }

            // Gives the list keyboard focus so that key releases reach jobModifyList_KeyUp.
            this.jobModifyList.Focus();
        }

        /// <summary>
        /// Load handler wired by the designer. The UpdateUI call here sets the first footer and
        /// soft-key text; before it runs the soft-key text fields are still null.
        /// </summary>
        public void JobModification_Load(object sender, System.EventArgs e)
        {
            this.SetScreenHeader();
            this.CurrentModification.UpdateUI(this);
        }

        /// <summary>
        /// Sets the LHS soft key to the menu
        /// </summary>
        public void SetLHSToMenu()
        {
            this.menuLeftText = "Menu";
            this.leftSoftKeyType = LeftMenu.Menu;
        }

        /// <summary>
        /// Sets the LHS soft key to the provided text
        /// </summary>
        /// <param name="Text"> NEW value for LHS page menu</param>
        public void SetLHS(string Text)
        {
            // In Key mode a press calls menuLeft_Click directly, which MoveJobModification treats
            // as Cancel while a job is being moved.
            this.menuLeftText = Text;
            this.leftSoftKeyType = LeftMenu.Key;
        }

        /// <summary>
        /// Sets the RHS softkey
        /// </summary>
        /// <param name="Text"> NEW value for RHS page menu</param>
        public void SetRHS(string Text, bool Enabled)
        {
            // Only stores the values; the displayed key changes when the layout next reads
            // RightSoftKeyAction, which UpdateUI prompts with LayoutManager.PositionSoftKeys.
            this.menuRightText = Text;
            this.menuRightEnabled = Enabled;
        }

        /// <summary>
        ///   Set the screen header
        /// </summary>
        private void SetScreenHeader()
        {
            // The header text is looked up under the translator key ScreenHeader.
            var header = LayoutManager.GetScreenHeader(this);
            header.Text = this.Translator.Text("ScreenHeader");
        }

        /// <summary>
        /// Forwards key releases to the current modification. Enter, Up and Down are acted on; Left
        /// and Right are named but do nothing, the same as any key not listed.
        /// </summary>
        private void jobModifyList_KeyUp(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Enter:
                    this.CurrentModification.EnterPressed(this);
                    break;
                case Keys.Up:
                    this.CurrentModification.MoveUp(this);
                    break;
                case Keys.Down:
                    this.CurrentModification.MoveDown(this);
                    break;
                case Keys.Left:
                case Keys.Right:
                    break;
            }
        }

        /// <summary>
        /// Left soft key in Key mode. MoveJobModification only acts on it in MovingJob state, where
        /// it cancels the move.
        /// </summary>
        private void menuLeft_Click(object sender, System.EventArgs e)
        {
            this.CurrentModification.LeftSoftKeyPressed(this);
        }

        /// <summary>
        /// Right soft key. MoveJobModification commits only in MovingJob state and ignores it while
        /// selecting, where the key is also shown disabled.
        /// </summary>
        private void menuRight_Click(object sender, System.EventArgs e)
        {
            this.CurrentModification.RightSoftKeyPressed(this);
        }

        /// <summary>
        /// When the modification allows it, JobStatusHelper.Reload(true) runs and then the form
        /// steps back. MoveJobModification always allows it, even mid-move; since sequences are
        /// only written in CommitMove, a move still in progress is dropped without its sequence
        /// being changed.
        /// </summary>
        private void menuBack_Click(object sender, System.EventArgs e)
        {
            if (this.CurrentModification.AllowBack)
            {
                JobStatusHelper.Reload(true);
                Back();
            }
        }

        private void jobModifyList_ActiveRowChanged(object sender, System.EventArgs e)
        {
        }

        #region

        /// <summary>
        /// Binding list that snapshots the jobs into JobEntry objects, one per job in enumeration
        /// order. The entries are read from JobStatusHelper.JobData.
        /// </summary>
        public class JobModificationList : BindingList<JobEntry>
        {
            public JobModificationList(BraneRio.UJobDataCollection source)
            {
                foreach (BraneRio.UJobData job in JobStatusHelper.JobData)
                {
                    base.Add(new JobEntry(job));
                }
            }
        }

        /// <summary>
        /// Row data for one job. Display strings are copied from the job once, at construction;
        /// their setters only change the local field. ActualJobSequence is the one property whose
        /// setter writes back to the job.
        /// </summary>
        public class JobEntry
        {
            /// <summary>
            /// The same job object held through two interfaces: one read for the display values,
            /// the other used to push a new final sequence.
            /// </summary>
            private IJobInfo linkedJobInfo;
            private IJobAPI linkedJobAPI;

            private bool fixedValue;
            /// <summary>
            /// Decimal so that CommitMove can place a job between two neighbours by taking their
            /// midpoint, for example 2 and 3 giving 2.5, and split that gap again on a later move.
            /// </summary>
            private decimal actualJobSequence;

            private string jobTypeShort;
            private string jobType;
            private string jobReference;
            private string stop;
            private string status;
            private string postcode;
            private string address;
            private string displayedJobSequence;

            public JobEntry(BraneRio.UJobData job)
            {
                this.linkedJobInfo = job;
                this.linkedJobAPI = job;

                this.JobTypeShort = this.linkedJobInfo.JobTypeCondensed;
                this.JobType = this.linkedJobInfo.JobType;
                this.JobReference = this.linkedJobInfo.DisplayedJobID;
                // Stop shows LegNumber when it is not null and otherwise falls back to
                // DisplayedJobSequence.
                this.Stop = this.linkedJobInfo.LegNumber ?? this.linkedJobInfo.DisplayedJobSequence;
                this.Status = this.linkedJobInfo.JobStatusDisplay;
                this.Postcode = this.linkedJobInfo.Postcode;
                this.Address = this.linkedJobInfo.FullAddress;

                this.DisplayedJobSequence = this.linkedJobInfo.DisplayedJobSequence;
                this.actualJobSequence = this.linkedJobInfo.ActualJobSequence;

                // Read from the job; fixed entries cannot be picked, and a moving row cannot pass
                // them.
                this.Fixed = job.Fixed;
            }

            public bool Fixed
            {
                get { return this.fixedValue; }
                set { this.fixedValue = value; }
            }

            public string JobTypeShort
            {
                get { return this.jobTypeShort; }
                set { this.jobTypeShort = value; }
            }

            public string JobType
            {
                get { return this.jobType; }
                set { this.jobType = value; }
            }

            public string JobReference
            {
                get { return this.jobReference; }
                set { this.jobReference = value; }
            }

            public string Stop
            {
                get { return this.stop; }
                set { this.stop = value; }
            }

            public string Status
            {
                get { return this.status; }
                set { this.status = value; }
            }

            public string Postcode
            {
                get { return this.postcode; }
                set { this.postcode = value; }
            }

            public string Address
            {
                get { return this.address; }
                set { this.address = value; }
            }

            public string DisplayedJobSequence
            {
                get { return this.displayedJobSequence; }
                set { this.displayedJobSequence = value; }
            }

            /// <summary>
            /// Setting this is the only way this code changes the job: every assignment calls
            /// SetFinalJobSequence at once. A commit therefore writes one job, or two when
            /// neighbours swap values.
            /// </summary>
            public decimal ActualJobSequence
            {
                get { return this.actualJobSequence; }
                set
                {
                    this.actualJobSequence = value;
                    this.linkedJobAPI.SetFinalJobSequence(value);
                }
            }
        }

        #endregion

        #region Functions


        /// <summary>
        /// Editing behaviour for the form. The form forwards every key and soft-key event and
        /// passes itself in, so an implementation works on the form's list, footer and soft keys
        /// directly.
        /// </summary>
        public interface IJobModification
        {
            void UpdateUI(JobModification form);
            void EnterPressed(JobModification form);

            void LeftSoftKeyPressed(JobModification form);

            void RightSoftKeyPressed(JobModification form);

            void MoveUp(JobModification form);

            void MoveDown(JobModification form);

            /// <summary>
            /// Reports whether this modification may be replaced by another; MoveJobModification
            /// answers true only in SelectingJob state.
            /// </summary>
            bool AllowModificationSwitch
            {
                get;
            }

            /// <summary>
            /// Checked by menuBack_Click before the jobs are reloaded and the form steps back.
            /// </summary>
            bool AllowBack
            {
                get;
            }
        }

        /// <summary>
        /// The five row templates a layout must supply. The constructor adds them to the list in
        /// the order declared here, which fixes their indices 0 to 4.
        /// </summary>
        public interface IJobModificationTemplate
        {
            RowTemplate Header
            {
                get;
            }
            RowTemplate Default
            {
                get;
            }
            RowTemplate Highlighted
            {
                get;
            }
            RowTemplate Selected
            {
                get;
            }
            RowTemplate Fixed
            {
                get;
            }
        }

        /// <summary>
        /// Two-state move editor. In SelectingJob the arrows adjust the highlight to skip fixed
        /// rows and Enter picks a job; in MovingJob the arrows move that row one place at a time,
        /// Enter or the right soft key commits and the left soft key cancels. State, the picked row
        /// and its start index are kept between calls, so Enter must pick a row before the moving,
        /// commit or cancel paths use SelectedRow.
        /// </summary>
        public class MoveJobModification : IJobModification
        {
            private enum MoveJobState
            {
                SelectingJob,
                MovingJob
            }

            private MoveJobState State;

            /// <summary>
            /// Row picked by Enter; set only in EnterPressed and used by MoveUp, MoveDown,
            /// CommitMove and CancelMove.
            /// </summary>
            private Row SelectedRow;

            /// <summary>
            /// DataRows index of SelectedRow when it was picked. CancelMove puts the row back here
            /// and CommitMove compares it with the final index to see how far the row went.
            /// </summary>
            private int OriginalPosition;

            public MoveJobModification()
            {
                this.State = MoveJobState.SelectingJob;
            }

            public bool AllowModificationSwitch
            {
                get
                {
                    switch (this.State)
                    {
                        case MoveJobState.SelectingJob:
                            return true;
                        case MoveJobState.MovingJob:
                        default:
                            return false;
                    }
                }
            }

            /// <summary>
            /// Always true, so back is allowed even while a job is being moved.
            /// </summary>
            public bool AllowBack
            {
                get
                {
                    return true;
                }
            }

            /// <summary>
            /// Sets list behaviour, footer and soft keys to match State. Every state change in this
            /// class ends with a call here, which keeps the screen in step with the state.
            /// </summary>
            public void UpdateUI(JobModification form)
            {
                var footer = LayoutManager.GetScreenFooter(form);

                switch (this.State)
                {
                    case MoveJobState.MovingJob:
                        // Turning key navigation off means Up and Down no longer move the
                        // highlight themselves; MoveUp and MoveDown move the picked row instead.
                        form.jobModifyList.KeyNavigation = false;
                        form.jobModifyList.SelectionMode = Renvaren.Controls.AdvancedList.SelectionMode.CellSelect;

                        footer.LeftRight = false;
                        footer.UpDown = true;
                        footer.UpDownText = form.Translator.Text("UpDownText");
                        footer.HelpText = form.Translator.TranslateWithParent("footerHelp", "ConfirmJob", "/bENT/b confirm");

                        // Left becomes a plain Cancel key and Confirm is enabled. These two texts
                        // are passed as literals, while the SelectingJob branch translates
                        // Confirm.
                        form.SetLHS("Cancel");
                        form.SetRHS("Confirm", true);

                        // Called after the Set methods, which only store text and flags on the
                        // form.
                        LayoutManager.PositionSoftKeys(form);
                        break;
                    case MoveJobState.SelectingJob:
                        // Key navigation back on so the arrows move the highlight again, with no
                        // cell selection.
                        form.jobModifyList.KeyNavigation = true;
                        form.jobModifyList.SelectionMode = Renvaren.Controls.AdvancedList.SelectionMode.None;

                        footer.LeftRight = false;
                        footer.UpDown = true;
                        footer.UpDownText = form.Translator.Text("UpDownText");
                        footer.HelpText = form.Translator.TranslateWithParent("footerHelp", "SelectJob", "/bENT/b select job");

                        // Left key goes back to its menu holding Back; Confirm is shown but
                        // disabled because no job is picked.
                        form.SetLHSToMenu();
                        form.SetRHS(form.Translator.Text("Confirm"), false);
                        LayoutManager.PositionSoftKeys(form);
                        break;
                }
            }

            /// <summary>
            /// Undoes the visual move: the row goes back to its start index, is scrolled into view
            /// and gets the highlighted template 2. No sequence is written, because sequences
            /// change only in CommitMove.
            /// </summary>
            private void CancelMove(JobModification form)
            {
                // Removing first lets Insert use OriginalPosition as taken, e.g. a row picked at 3
                // and moved to 1 is removed and then inserted at 3 again.
                form.jobModifyList.DataRows.Remove(this.SelectedRow);
                form.jobModifyList.DataRows.Insert(this.OriginalPosition, this.SelectedRow);
                form.jobModifyList.EnsureVisible(this.SelectedRow);
                this.SelectedRow.ActiveTemplateIndex = 2;
                this.State = MoveJobState.SelectingJob;

                this.UpdateUI(form);
            }

            /// <summary>
            /// Gives the moved entry a new ActualJobSequence that sorts between its new neighbours,
            /// then returns to SelectingJob. If the row ends where it started nothing is written.
            /// The one-step test comes first, so a single step to the top or bottom swaps values
            /// rather than using the end rules.
            /// </summary>
            private void CommitMove(JobModification form)
            {
                // Back to the highlighted template now that the row is no longer being moved.
                this.SelectedRow.ActiveTemplateIndex = 2;
                int finishedPosition = form.jobModifyList.DataRows.IndexOf(this.SelectedRow);
                if (finishedPosition != OriginalPosition)
                {
                    if (Math.Abs(OriginalPosition - finishedPosition) == 1)
                    {
                        // After a one-step move the neighbour it passed sits at OriginalPosition.
                        // Example: a row at 3 with sequence 4 moves to 2; the row now at 3 came
                        // from 2 with sequence 3, so after the swap the moved row has 3 and the
                        // neighbour 4.
                        var entryTwo = form.jobModifyList.DataRows[OriginalPosition];

                        var oneData = (this.SelectedRow as BoundRow).Data as JobEntry;
                        decimal temp = oneData.ActualJobSequence;

                        var twoData = (entryTwo as BoundRow).Data as JobEntry;
                        decimal newValue = twoData.ActualJobSequence;

                        oneData.ActualJobSequence = newValue;
                        twoData.ActualJobSequence = temp;
                    }
                    else if (finishedPosition == 0)
                    {
                        // move the selected row to the top
                        var twoRow = form.jobModifyList.DataRows[(finishedPosition + 1)];
                        var twoData = (twoRow as BoundRow).Data as JobEntry;

                        var oneData = (this.SelectedRow as BoundRow).Data as JobEntry;
                        // At the top the moved job takes one less than the row now below it, e.g.
                        // a neighbour with 1 gives 0.
                        oneData.ActualJobSequence = (twoData.ActualJobSequence - 1);
                    }
                    else if (finishedPosition == form.jobModifyList.DataRows.Count - 1)
                    {
                        // move to end of the list
                        var threeRow = form.jobModifyList.DataRows[finishedPosition - 1];
                        var threeData = (threeRow as BoundRow).Data as JobEntry;

                        var oneData = (this.SelectedRow as BoundRow).Data as JobEntry;
                        // At the bottom the moved job takes one more than the row now above it,
                        // e.g. 7 gives 8.
                        oneData.ActualJobSequence = (threeData.ActualJobSequence + 1);
                    }
                    else
                    {
                        // insert between two existing rows
                        var twoRow = form.jobModifyList.DataRows[(finishedPosition + 1)];
                        var twoData = (twoRow as BoundRow).Data as JobEntry;

                        var fourRow = form.jobModifyList.DataRows[(finishedPosition - 1)];
                        var fourData = (fourRow as BoundRow).Data as JobEntry;

                        var oneData = (this.SelectedRow as BoundRow).Data as JobEntry;
                        // In the middle the moved job takes the mean of the rows below and above,
                        // e.g. 2 and 3 give 2.5; a later move into the gap between 2 and 2.5 gives
                        // 2.25.
                        oneData.ActualJobSequence = (twoData.ActualJobSequence + fourData.ActualJobSequence) / 2;
                    }
                }

                // Only the moved entry, or the swapped pair, changed; other entries keep their
                // sequences.
                this.State = MoveJobState.SelectingJob;

                this.UpdateUI(form);
            }

            /// <summary>
            /// Does nothing on an empty list. In SelectingJob it picks the active row unless it is
            /// fixed, gives it the selected template 3 and enters MovingJob; in MovingJob it
            /// commits, as the right soft key does.
            /// </summary>
            public void EnterPressed(JobModification form)
            {
                if (form.JobList.Count > 0)
                {
                    switch (this.State)
                    {
                        case MoveJobState.SelectingJob:
                            // Enter on a fixed row is ignored and the state stays SelectingJob.
                            if (!form.JobList[form.jobModifyList.ActiveRowIndex].Fixed)
                            {
                                // The start index is recorded before anything moves, for use by
                                // CancelMove and CommitMove.
                                this.OriginalPosition = form.jobModifyList.ActiveRowIndex;
                                this.SelectedRow = form.jobModifyList.DataRows[this.OriginalPosition];
                                this.SelectedRow.Selected = true;
                                this.SelectedRow.ActiveTemplateIndex = 3;

                                this.State = MoveJobState.MovingJob;

                                this.UpdateUI(form);
                            }
                            break;
                        case MoveJobState.MovingJob:
                            this.CommitMove(form);
                            break;
                    }
                }
            }

            /// <summary>
            /// Does nothing outside MovingJob.
            /// </summary>
            public void LeftSoftKeyPressed(JobModification form)
            {
                if (this.State == MoveJobState.MovingJob)
                {
                    this.CancelMove(form);
                }
            }

            /// <summary>
            /// Does nothing outside MovingJob, matching the disabled Confirm key shown then.
            /// </summary>
            public void RightSoftKeyPressed(JobModification form)
            {
                if (this.State == MoveJobState.MovingJob)
                {
                    this.CommitMove(form);
                }
            }

            /// <summary>
            /// In SelectingJob this only steps in when the highlight rests on a fixed row that is
            /// not the first: it jumps to the nearest non-fixed row above or, if none, the nearest
            /// below. In MovingJob it moves the picked row up one place unless it is first or the
            /// row above is fixed.
            /// </summary>
            public void MoveUp(JobModification form)
            {
                if (form.JobList.Count > 0)
                {
                    switch (this.State)
                    {
                        case MoveJobState.SelectingJob:
                            if (form.JobList[form.jobModifyList.ActiveRowIndex].Fixed && form.jobModifyList.ActiveRowIndex > 0)
                            {
                                // PreviousNonFixedJob returns a distance, not an index, with 0
                                // meaning none, so it is subtracted. Example: active 4, rows 3 and
                                // 2 fixed, row 1 free gives 3, so the new index is 1.
                                int nextEntry = PreviousNonFixedJob(form);
                                if (nextEntry > 0)
                                {
                                    form.jobModifyList.ActiveRowIndex -= nextEntry;
                                }
                                else
                                {
                                    // No free row above, so the highlight goes down to the nearest
                                    // free row; if there is none either, it stays put.
                                    int previousEntry = NextNonFixedJob(form);
                                    if (previousEntry > 0)
                                    {
                                        form.jobModifyList.ActiveRowIndex += previousEntry;
                                    }
                                }
                            }
                            break;
                        case MoveJobState.MovingJob:
                            // The picked row's position is looked up each time because earlier
                            // presses may have moved it.
                            int belowIndex = form.jobModifyList.DataRows.IndexOf(this.SelectedRow);

                            // A fixed row above acts as a wall: the picked row cannot pass it, so
                            // fixed jobs keep their place in the order.
                            if ((belowIndex > 0) && !form.JobList[belowIndex - 1].Fixed)
                            {
                                form.jobModifyList.DataRows.Remove(this.SelectedRow);
                                form.jobModifyList.DataRows.Insert((belowIndex - 1), this.SelectedRow);
                            }

                            // Scrolls even when no move happened, keeping the picked row in view.
                            form.jobModifyList.EnsureVisible(this.SelectedRow);
                            break;
                    }
                }
            }

            /// <summary>
            /// Mirror of MoveUp: in SelectingJob it moves the highlight off a fixed row that is not
            /// the last, preferring the nearest free row below and otherwise the nearest above; in
            /// MovingJob it moves the picked row down one place unless it is last or the row below
            /// is fixed.
            /// </summary>
            public void MoveDown(JobModification form)
            {
                if (form.JobList.Count > 0)
                {
                    switch (this.State)
                    {
                        case MoveJobState.SelectingJob:
                            if (form.JobList[form.jobModifyList.ActiveRowIndex].Fixed && form.jobModifyList.ActiveRowIndex < form.jobModifyList.DataRows.Count - 1)
                            {
                                // Distance to the next free row below, added to the index.
                                // Example: active 1, row 2 fixed, row 3 free gives 2, so the new
                                // index is 3.
                                int previousEntry = NextNonFixedJob(form);
                                if (previousEntry > 0)
                                {
                                    form.jobModifyList.ActiveRowIndex += previousEntry;
                                }
                                else
                                {
                                    int nextEntry = PreviousNonFixedJob(form);
                                    if (nextEntry > 0)
                                    {
                                        form.jobModifyList.ActiveRowIndex -= nextEntry;
                                    }
                                }
                            }
                            break;
                        case MoveJobState.MovingJob:
                            int aboveIndex = form.jobModifyList.DataRows.IndexOf(this.SelectedRow);

                            // The bound test keeps aboveIndex + 1 inside DataRows before JobList
                            // is read at that index.
                            if ((aboveIndex < form.jobModifyList.DataRows.Count - 1) && !form.JobList[aboveIndex + 1].Fixed)
                            {
                                form.jobModifyList.DataRows.Remove(this.SelectedRow);
                                form.jobModifyList.DataRows.Insert((aboveIndex + 1), this.SelectedRow);
                            }

                            // Scrolls even when the row could not move.
                            form.jobModifyList.EnsureVisible(this.SelectedRow);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Counts how many rows below the active row the next non-fixed row lies, scanning to the
        /// end. Returns 0 when the active row is last or every later row is fixed. Example: active
        /// 2, row 3 fixed, row 4 free gives 2.
        /// </summary>
        private static int NextNonFixedJob(JobModification form)
        {
            int nextEntry = 0;
            for (int position = form.jobModifyList.ActiveRowIndex + 1; position < form.jobModifyList.DataRows.Count; position++)
            {
                if (!form.JobList[position].Fixed)
                {
                    nextEntry = position - form.jobModifyList.ActiveRowIndex;
                    break;
                }
            }
            return nextEntry;
        }

        /// <summary>
        /// The same search upward, ending after row 0; returns the distance or 0. Example: active 5
        /// with row 4 free gives 1.
        /// </summary>
        private static int PreviousNonFixedJob(JobModification form)
        {
            int previousEntry = 0;
            for (int position = form.jobModifyList.ActiveRowIndex - 1; position > -1; position--)
            {
                if (!form.JobList[position].Fixed)
                {
                    previousEntry = form.jobModifyList.ActiveRowIndex - position;
                    break;
                }
            }
            return previousEntry;
        }

        /// <summary>
        /// Chooses the layout from the Template setting: Alternate gives AlternateTemplate, and
        /// Standard or any other value gives StandardTemplate.
        /// </summary>
        public IJobModificationTemplate SelectTemplate(ConfigurationLoader config)
        {
            string selection = config["Template"];

            switch (selection)
            {
                case "Standard":
                    return new StandardTemplate(this.Translator);
                case "Alternate":
                    return new AlternateTemplate(this.Translator);

                default:
                    return new StandardTemplate(this.Translator);
            }
        }

        /// <summary>
        /// Three-column layout showing displayed sequence, job type and address. It builds five row
        /// templates with the same cell positions and bindings that differ only in background
        /// gradient and text colours, with the fixed template using the Fixed theme colours.
        /// </summary>
        public class StandardTemplate : IJobModificationTemplate
        {
            private RowTemplate headerTemplate;
            private RowTemplate defaultJobTemplate;
            private RowTemplate highlightedJobTemplate;
            private RowTemplate selectedJobTemplate;
            private RowTemplate fixedJobTemplate;

            private TextCell headerDisplayedSequence;
            private TextCell headerJobType;
            private TextCell headerAddress;

            private TextCell defaultDisplayedSequence;
            private TextCell defaultJobType;
            private TextCell defaultAddress;

            private TextCell highlightedDisplayedSequence;
            private TextCell highlightedJobType;
            private TextCell highlightedAddress;

            private TextCell selectedDisplayedSequence;
            private TextCell selectedJobType;
            private TextCell selectedAddress;

            private TextCell fixedDisplayedSequence;
            private TextCell fixedJobType;
            private TextCell fixedAddress;

            public StandardTemplate(ITranslator translator)
            {
                //::sequence
                Point sequencePoint = new Point(0, 0);
                // Positions are in unscaled units and each column starts where the previous one
                // ends: sequence at 0 width 25, type at 25 width 55, address at 80.
                Size sequenceSize = new Size(25, 16);
                // Cell sources name JobEntry properties; the strings must match those property
                // names for the bound rows to show data.
                CellSource sequenceSource = new CellSource(CellSourceType.Cell, "DisplayedJobSequence");

                //::job type
                Point typePoint = new Point(sequencePoint.X + sequenceSize.Width, 0);
                Size typeSize = new Size(55, 16);
                CellSource typeSource = new CellSource(CellSourceType.Cell, "JobType");

                //stop
                Point stopPoint = new Point(typePoint.X + typeSize.Width, 0);
                // The last column is given width -1, the same value AlternateTemplate uses for its
                // last column.
                Size stopSize = new Size(-1, 16);
                // This column is bound to Address.
                CellSource stopSource = new CellSource(CellSourceType.Cell, "Address");

                //Header
                string[] headerText = translator.IndexedText("StandardTemplateListHeader", 3);
                // Header cells show translated text rather than bound data; IndexedText is asked
                // for three strings, used as indices 0 to 2.
                this.headerDisplayedSequence = new TextCell()
                {
                    Alignment = Alignment.Left,
                    Border = BorderType.BottomLine,
                    CellSource = new CellSource(CellSourceType.Text, headerText[0]),
                    ForeColor = Program.ThemeColours.StandardListHeaderText,
                    Location = sequencePoint,
                    Size = sequenceSize
                };

                this.headerJobType = new TextCell()
                {
                    Alignment = Alignment.Left,
                    Border = BorderType.BottomLine,
                    CellSource = new CellSource(CellSourceType.Text, headerText[1]),
                    ForeColor = Program.ThemeColours.StandardListHeaderText,
                    Location = typePoint,
                    Size = typeSize
                };

                this.headerAddress = new TextCell()
                {
                    Alignment = Alignment.Left,
                    Border = BorderType.BottomLine,
                    CellSource = new CellSource(CellSourceType.Text, headerText[2]),
                    ForeColor = Program.ThemeColours.StandardListHeaderText,
                    Location = stopPoint,
                    Size = stopSize
                };

                // Cells are added left to right, and only then is the template scaled by the
                // Factor values, so the scale covers every cell.
                this.headerTemplate = new RowTemplate()
                {
                    GradientBackColor = Program.ThemeColours.StandardListHeaderGradient,
                };
                this.headerTemplate.CellTemplates.Add(this.headerDisplayedSequence);
                this.headerTemplate.CellTemplates.Add(this.headerJobType);
                this.headerTemplate.CellTemplates.Add(this.headerAddress);
                this.headerTemplate.Scale(Factor.Width, Factor.Height);

                // The default, highlighted and selected templates share the three CellSource
                // objects and positions built above and use the same text colours; only their
                // gradient differs.
                this.defaultDisplayedSequence = new TextCell()
                {
                    Alignment = Alignment.Left,
                    CellSource = sequenceSource,
                    ForeColor = Program.ThemeColours.ListItemText,
                    Location = sequencePoint,
                    Size = sequenceSize,
                };

                this.defaultJobType = new TextCell()
                {
                    Alignment = Alignment.Left,
                    CellSource = typeSource,
                    ForeColor = Program.ThemeColours.JobListJobTypeText,
                    Location = typePoint,
                    Size = typeSize
                };

                this.defaultAddress = new TextCell()
                {
                    Alignment = Alignment.Left,
                    CellSource = stopSource,
                    ForeColor = Program.ThemeColours.JobListAddressText,
                    Location = stopPoint,
                    Size = stopSize
                };

                // Plain rows, index 1 in the list.
                this.defaultJobTemplate = new RowTemplate()
                {
                    GradientBackColor = Program.ThemeColours.JobListCondensedNormalGradient,
                };
                this.defaultJobTemplate.CellTemplates.Add(this.defaultDisplayedSequence);
                this.defaultJobTemplate.CellTemplates.Add(this.defaultJobType);
                this.defaultJobTemplate.CellTemplates.Add(this.defaultAddress);
                this.defaultJobTemplate.Scale(Factor.Width, Factor.Height);

                this.highlightedDisplayedSequence = new TextCell()
                {
                    Alignment = Alignment.Left,
                    CellSource = sequenceSource,
                    ForeColor = Program.ThemeColours.ListItemText,
                    Location = sequencePoint,
                    Size = sequenceSize,
                };

                this.highlightedJobType = new TextCell()
                {
                    Alignment = Alignment.Left,
                    CellSource = typeSource,
                    ForeColor = Program.ThemeColours.JobListJobTypeText,
                    Location = typePoint,
                    Size = typeSize
                };

                this.highlightedAddress = new TextCell()
                {
                    Alignment = Alignment.Left,
                    CellSource = stopSource,
                    ForeColor = Program.ThemeColours.JobListAddressText,
                    Location = stopPoint,
                    Size = stopSize
                };

                // Highlighted rows, index 2, the active-row template.
                this.highlightedJobTemplate = new RowTemplate()
                {
                    GradientBackColor = Program.ThemeColours.JobListCondensedHighlightGradient,
                };
                this.highlightedJobTemplate.CellTemplates.Add(this.highlightedDisplayedSequence);
                this.highlightedJobTemplate.CellTemplates.Add(this.highlightedJobType);
                this.highlightedJobTemplate.CellTemplates.Add(this.highlightedAddress);
                this.highlightedJobTemplate.Scale(Factor.Width, Factor.Height);

                this.selectedDisplayedSequence = new TextCell()
                {
                    Alignment = Alignment.Left,
                    CellSource = sequenceSource,
                    ForeColor = Program.ThemeColours.ListItemText,
                    Location = sequencePoint,
                    Size = sequenceSize,
                };

                this.selectedJobType = new TextCell()
                {
                    Alignment = Alignment.Left,
                    CellSource = typeSource,
                    ForeColor = Program.ThemeColours.JobListJobTypeText,
                    Location = typePoint,
                    Size = typeSize
                };

                this.selectedAddress = new TextCell()
                {
                    Alignment = Alignment.Left,
                    CellSource = stopSource,
                    ForeColor = Program.ThemeColours.JobListAddressText,
                    Location = stopPoint,
                    Size = stopSize
                };

                // Selected rows, index 3, also used for the row being moved.
                this.selectedJobTemplate = new RowTemplate()
                {
                    GradientBackColor = Program.ThemeColours.JobListCondensedSelectedGradient,
                };
                this.selectedJobTemplate.CellTemplates.Add(this.selectedDisplayedSequence);
                this.selectedJobTemplate.CellTemplates.Add(this.selectedJobType);
                this.selectedJobTemplate.CellTemplates.Add(this.selectedAddress);
                this.selectedJobTemplate.Scale(Factor.Width, Factor.Height);

                // Fixed cells use the Fixed theme colours; since fixed rows use template 4 for
                // every state, they keep this look whether or not they are active.
                this.fixedDisplayedSequence = new TextCell()
                {
                    Alignment = Alignment.Left,
                    CellSource = sequenceSource,
                    ForeColor = Program.ThemeColours.FixedJobSequence,
                    Location = sequencePoint,
                    Size = sequenceSize
                };

                this.fixedJobType = new TextCell()
                {
                    Alignment = Alignment.Left,
                    CellSource = typeSource,
                    ForeColor = Program.ThemeColours.FixedJobType,
                    Location = typePoint,
                    Size = typeSize
                };

                this.fixedAddress = new TextCell()
                {
                    Alignment = Alignment.Left,
                    CellSource = stopSource,
                    ForeColor = Program.ThemeColours.FixedJobAddressText,
                    Location = stopPoint,
                    Size = stopSize
                };

                // Fixed rows, index 4.
                this.fixedJobTemplate = new RowTemplate()
                {
                    GradientBackColor = Program.ThemeColours.FixedJobGradient,
                };
                this.fixedJobTemplate.CellTemplates.Add(this.fixedDisplayedSequence);
                this.fixedJobTemplate.CellTemplates.Add(this.fixedJobType);
                this.fixedJobTemplate.CellTemplates.Add(this.fixedAddress);
                fixedJobTemplate.Scale(Factor.Width, Factor.Height);
            }

            /// <summary>
            /// The template properties return the objects built in the constructor; each read
            /// returns the same instance.
            /// </summary>
            public RowTemplate Header
            {
                get
                {
                    return this.headerTemplate;
                }
            }

            public RowTemplate Default
            {
                get
                {
                    return this.defaultJobTemplate;
                }
            }

            public RowTemplate Highlighted
            {
                get
                {
                    return this.highlightedJobTemplate;
                }
            }

            public RowTemplate Selected
            {
                get
                {
                    return this.selectedJobTemplate;
                }
            }

            public RowTemplate Fixed
            {
                get
                {
                    return this.fixedJobTemplate;
                }
            }
        }

        /// <summary>
        /// Five-column layout showing short job type, job reference, stop, postcode and status,
        /// built like StandardTemplate as five templates that differ in gradient and text colours.
        /// </summary>
        public class AlternateTemplate : IJobModificationTemplate
        {
            private RowTemplate headerTemplate;
            private RowTemplate defaultJobTemplate;
            private RowTemplate highlightedJobTemplate;
            private RowTemplate selectedJobTemplate;
            private RowTemplate fixedJobTemplate;

            private TextCell headerJobType;
            private TextCell headerJobReference;
            private TextCell headerStop;
            private TextCell headerPostcode;
            private TextCell headerStatus;

            private TextCell defaultJobType;
            private TextCell defaultJobReference;
            private TextCell defaultStop;
            private TextCell defaultPostcode;
            private TextCell defaultStatus;

            private TextCell highlightedJobType;
            private TextCell highlightedJobReference;
            private TextCell highlightedStop;
            private TextCell highlightedPostcode;
            private TextCell highlightedStatus;

            private TextCell selectedJobType;
            private TextCell selectedJobReference;
            private TextCell selectedStop;
            private TextCell selectedPostcode;
            private TextCell selectedStatus;

            private TextCell fixedJobType;
            private TextCell fixedJobReference;
            private TextCell fixedStop;
            private TextCell fixedPostcode;
            private TextCell fixedStatus;

            public AlternateTemplate(ITranslator translator)
            {
                //::Job Type
                Point typePoint = new Point(0, 0);
                // Columns run on from each other: type at 0 width 10, reference at 10 width 75,
                // stop at 85 width 35, postcode at 120 width 60, status from 180 with width -1.
                Size typeSize = new Size(10, 16);
                // Bound to JobTypeShort, where StandardTemplate binds JobType.
                CellSource typeSource = new CellSource(CellSourceType.Cell, "JobTypeShort");

                //::Job Reference
                Point referencePoint = new Point(typePoint.X + typeSize.Width, 0);
                Size referenceSize = new Size(75, 16);
                CellSource referenceSource = new CellSource(CellSourceType.Cell, "JobReference");

                //::Stop
                Point stopPoint = new Point(referencePoint.X + referenceSize.Width, 0);
                Size stopSize = new Size(35, 16);
                // Bound to JobEntry.Stop, which holds LegNumber or, when that is null, the
                // displayed sequence.
                CellSource stopSource = new CellSource(CellSourceType.Cell, "Stop");

                //::Postcode
                Point postcodePoint = new Point(stopPoint.X + stopSize.Width, 0);
                Size postcodeSize = new Size(60, 16);
                CellSource postcodeSource = new CellSource(CellSourceType.Cell, "Postcode");

                //::Status
                Point statusPoint = new Point(postcodePoint.X + postcodeSize.Width, 0);
                Size statusSize = new Size(-1, 16);
                CellSource statusSource = new CellSource(CellSourceType.Cell, "Status");

                //Header
                string[] headerText = translator.IndexedText("AlternateTemplateListHeader", 5);
                // Five header strings are requested here, indices 0 to 4; the first header cell is
                // left aligned and the other four are centred.
                this.headerJobType = new TextCell()
                {
                    Alignment = Alignment.Left,
                    Border = BorderType.BottomLine,
                    CellSource = new CellSource(CellSourceType.Text, headerText[0]),
                    ForeColor = Program.ThemeColours.StandardListHeaderText,
                    Location = typePoint,
                    Size = typeSize
                };

                this.headerJobReference = new TextCell()
                {
                    Alignment = Alignment.Center,
                    Border = BorderType.BottomLine,
                    CellSource = new CellSource(CellSourceType.Text, headerText[1]),
                    ForeColor = Program.ThemeColours.StandardListHeaderText,
                    Location = referencePoint,
                    Size = referenceSize
                };

                this.headerStop = new TextCell()
                {
                    Alignment = Alignment.Center,
                    Border = BorderType.BottomLine,
                    CellSource = new CellSource(CellSourceType.Text, headerText[2]),
                    ForeColor = Program.ThemeColours.StandardListHeaderText,
                    Location = stopPoint,
                    Size = stopSize
                };

                this.headerPostcode = new TextCell()
                {
                    Alignment = Alignment.Center,
                    Border = BorderType.BottomLine,
                    CellSource = new CellSource(CellSourceType.Text, headerText[3]),
                    ForeColor = Program.ThemeColours.StandardListHeaderText,
                    Location = postcodePoint,
                    Size = postcodeSize
                };

                this.headerStatus = new TextCell()
                {
                    Alignment = Alignment.Center,
                    Border = BorderType.BottomLine,
                    CellSource = new CellSource(CellSourceType.Text, headerText[4]),
                    ForeColor = Program.ThemeColours.StandardListHeaderText,
                    Location = statusPoint,
                    Size = statusSize
                };

                this.headerTemplate = new RowTemplate()
                {
                    GradientBackColor = Program.ThemeColours.StandardListHeaderGradient,
                };
                this.headerTemplate.CellTemplates.Add(this.headerJobType);
                this.headerTemplate.CellTemplates.Add(this.headerJobReference);
                this.headerTemplate.CellTemplates.Add(this.headerStop);
                this.headerTemplate.CellTemplates.Add(this.headerPostcode);
                this.headerTemplate.CellTemplates.Add(this.headerStatus);
                // Scaled after all five cells are added, as in StandardTemplate.
                this.headerTemplate.Scale(Factor.Width, Factor.Height);

                //Default
                this.defaultJobType = new TextCell()
                {
                    Alignment = Alignment.Left,
                    CellSource = typeSource,
                    ForeColor = Program.ThemeColours.ListItemText,
                    Location = typePoint,
                    Size = typeSize
                };

                this.defaultJobReference = new TextCell()
                {
                    Alignment = Alignment.Left,
                    CellSource = referenceSource,
                    ForeColor = Program.ThemeColours.ListItemText,
                    Location = referencePoint,
                    Size = referenceSize
                };

                // Stop cells are centred in every template, while the other data cells are left
                // aligned.
                this.defaultStop = new TextCell()
                {
                    Alignment = Alignment.Center,
                    CellSource = stopSource,
                    ForeColor = Program.ThemeColours.ListItemText,
                    Location = stopPoint,
                    Size = stopSize
                };

                this.defaultPostcode = new TextCell()
                {
                    Alignment = Alignment.Left,
                    CellSource = postcodeSource,
                    ForeColor = Program.ThemeColours.ListItemText,
                    Location = postcodePoint,
                    Size = postcodeSize
                };

                this.defaultStatus = new TextCell()
                {
                    Alignment = Alignment.Left,
                    CellSource = statusSource,
                    ForeColor = Program.ThemeColours.ListItemText,
                    Location = statusPoint,
                    Size = statusSize
                };

                // Default rows use the same ListItemText colour in every column; the templates
                // differ by gradient alone.
                this.defaultJobTemplate = new RowTemplate()
                {
                    GradientBackColor = Program.ThemeColours.JobListCondensedNormalGradient,
                };
                this.defaultJobTemplate.CellTemplates.Add(this.defaultJobType);
                this.defaultJobTemplate.CellTemplates.Add(this.defaultJobReference);
                this.defaultJobTemplate.CellTemplates.Add(this.defaultStop);
                this.defaultJobTemplate.CellTemplates.Add(this.defaultPostcode);
                this.defaultJobTemplate.CellTemplates.Add(this.defaultStatus);
                this.defaultJobTemplate.Scale(Factor.Width, Factor.Height);

                //Highlighted
                this.highlightedJobType = new TextCell()
                {
                    Alignment = Alignment.Left,
                    CellSource = typeSource,
                    ForeColor = Program.ThemeColours.ListItemText,
                    Location = typePoint,
                    Size = typeSize
                };

                this.highlightedJobReference = new TextCell()
                {
                    Alignment = Alignment.Left,
                    CellSource = referenceSource,
                    ForeColor = Program.ThemeColours.ListItemText,
                    Location = referencePoint,
                    Size = referenceSize
                };

                this.highlightedStop = new TextCell()
                {
                    Alignment = Alignment.Center,
                    CellSource = stopSource,
                    ForeColor = Program.ThemeColours.ListItemText,
                    Location = stopPoint,
                    Size = stopSize
                };

                this.highlightedPostcode = new TextCell()
                {
                    Alignment = Alignment.Left,
                    CellSource = postcodeSource,
                    ForeColor = Program.ThemeColours.ListItemText,
                    Location = postcodePoint,
                    Size = postcodeSize
                };

                this.highlightedStatus = new TextCell()
                {
                    Alignment = Alignment.Left,
                    CellSource = statusSource,
                    ForeColor = Program.ThemeColours.ListItemText,
                    Location = statusPoint,
                    Size = statusSize
                };

                // Highlighted rows, index 2, the active-row template.
                this.highlightedJobTemplate = new RowTemplate()
                {
                    GradientBackColor = Program.ThemeColours.JobListCondensedHighlightGradient,
                };
                this.highlightedJobTemplate.CellTemplates.Add(this.highlightedJobType);
                this.highlightedJobTemplate.CellTemplates.Add(this.highlightedJobReference);
                this.highlightedJobTemplate.CellTemplates.Add(this.highlightedStop);
                this.highlightedJobTemplate.CellTemplates.Add(this.highlightedPostcode);
                this.highlightedJobTemplate.CellTemplates.Add(this.highlightedStatus);
                this.highlightedJobTemplate.Scale(Factor.Width, Factor.Height);

                //Selected
                this.selectedJobType = new TextCell()
                {
                    Alignment = Alignment.Left,
                    CellSource = typeSource,
                    ForeColor = Program.ThemeColours.ListItemText,
                    Location = typePoint,
                    Size = typeSize
                };

                this.selectedJobReference = new TextCell()
                {
                    Alignment = Alignment.Left,
                    CellSource = referenceSource,
                    ForeColor = Program.ThemeColours.ListItemText,
                    Location = referencePoint,
                    Size = referenceSize
                };

                this.selectedStop = new TextCell()
                {
                    Alignment = Alignment.Center,
                    CellSource = stopSource,
                    ForeColor = Program.ThemeColours.ListItemText,
                    Location = stopPoint,
                    Size = stopSize
                };

                this.selectedPostcode = new TextCell()
                {
                    Alignment = Alignment.Left,
                    CellSource = postcodeSource,
                    ForeColor = Program.ThemeColours.ListItemText,
                    Location = postcodePoint,
                    Size = postcodeSize
                };

                this.selectedStatus = new TextCell()
                {
                    Alignment = Alignment.Left,
                    CellSource = statusSource,
                    ForeColor = Program.ThemeColours.ListItemText,
                    Location = statusPoint,
                    Size = statusSize
                };

                // Selected rows, index 3, also used for the row being moved.
                this.selectedJobTemplate = new RowTemplate()
                {
                    GradientBackColor = Program.ThemeColours.JobListCondensedSelectedGradient,
                };
                this.selectedJobTemplate.CellTemplates.Add(this.selectedJobType);
                this.selectedJobTemplate.CellTemplates.Add(this.selectedJobReference);
                this.selectedJobTemplate.CellTemplates.Add(this.selectedStop);
                this.selectedJobTemplate.CellTemplates.Add(this.selectedPostcode);
                this.selectedJobTemplate.CellTemplates.Add(this.selectedStatus);
                this.selectedJobTemplate.Scale(Factor.Width, Factor.Height);

                //Fixed
                this.fixedJobType = new TextCell()
                {
                    Alignment = Alignment.Left,
                    CellSource = typeSource,
                    ForeColor = Program.ThemeColours.FixedJobType,
                    Location = typePoint,
                    Size = typeSize
                };

                // In the fixed template, reference and status reuse the FixedJobType colour, the
                // stop uses FixedJobSequence and the postcode uses FixedJobAddressText.
                this.fixedJobReference = new TextCell()
                {
                    Alignment = Alignment.Left,
                    CellSource = referenceSource,
                    ForeColor = Program.ThemeColours.FixedJobType,
                    Location = referencePoint,
                    Size = referenceSize
                };

                this.fixedStop = new TextCell()
                {
                    Alignment = Alignment.Center,
                    CellSource = stopSource,
                    ForeColor = Program.ThemeColours.FixedJobSequence,
                    Location = stopPoint,
                    Size = stopSize
                };

                this.fixedPostcode = new TextCell()
                {
                    Alignment = Alignment.Left,
                    CellSource = postcodeSource,
                    ForeColor = Program.ThemeColours.FixedJobAddressText,
                    Location = postcodePoint,
                    Size = postcodeSize
                };

                this.fixedStatus = new TextCell()
                {
                    Alignment = Alignment.Left,
                    CellSource = statusSource,
                    ForeColor = Program.ThemeColours.FixedJobType,
                    Location = statusPoint,
                    Size = statusSize
                };

                // Fixed rows, index 4, used for all three states of a fixed job.
                this.fixedJobTemplate = new RowTemplate()
                {
                    GradientBackColor = Program.ThemeColours.FixedJobGradient,
                };
                this.fixedJobTemplate.CellTemplates.Add(this.fixedJobType);
                this.fixedJobTemplate.CellTemplates.Add(this.fixedJobReference);
                this.fixedJobTemplate.CellTemplates.Add(this.fixedStop);
                this.fixedJobTemplate.CellTemplates.Add(this.fixedPostcode);
                this.fixedJobTemplate.CellTemplates.Add(this.fixedStatus);
                fixedJobTemplate.Scale(Factor.Width, Factor.Height);
            }

            /// <summary>
            /// Returns the same header instance built in the constructor on every read, as do the
            /// other properties below.
            /// </summary>
            public RowTemplate Header
            {
                get
                {
                    return this.headerTemplate;
                }
            }

            public RowTemplate Default
            {
                get
                {
                    return this.defaultJobTemplate;
                }
            }

            public RowTemplate Highlighted
            {
                get
                {
                    return this.highlightedJobTemplate;
                }
            }

            public RowTemplate Selected
            {
                get
                {
                    return this.selectedJobTemplate;
                }
            }

            public RowTemplate Fixed
            {
                get
                {
                    return this.fixedJobTemplate;
                }
            }
        }
        #endregion
    }
    #endregion
}
