/*
 * Shows the job's tasks in a touch list bound to the observer's task collection and lets the user
 * start a task or move to the neighbouring step. On Load it sets the header, footer and theme,
 * binds the list, wires key and selection events, and moves the cursor to the first task without a
 * status. Each row picks its normal and selected templates from a view controller built from the
 * row's class name. When AllowFailWholeTask is set, a per-row table decides whether the
 * fail-whole-task menu item is enabled, and it is consulted whenever the active row changes.
 */
using System;
using System.Collections.Generic;
using Evvinia.CEApp.ProcessControl;
using Evvinia.Controls;
using Renvaren.Controls.AdvancedList;
using System.ComponentModel;
using Evvinia.Utils;
using System.Windows.Forms;
using BraneRio;

namespace Evvinia.CEApp.Forms
{
    public partial class TaskListForm : JobProcessForm
    {
        private IContainer components;

        /// <summary>
        /// Read only during Load, so it must be set before the form loads; changing it later
        /// neither adds nor removes the row-change handler.
        /// </summary>
        private bool _allowFailWholeTask;
        /// <summary>
        /// Passed to the task-status category lookup when the fail table is built.
        /// </summary>
        private string _jobType;
        /// <summary>
        /// Maps a zero-based row index to whether the fail-whole-task item may be enabled; stays
        /// null until TaskFailAllowed runs.
        /// </summary>
        private Dictionary<int, bool> _taskFailEnable;

        public bool AllowFailWholeTask
        {
            get { return _allowFailWholeTask; }
            set { _allowFailWholeTask = value; }
        }

        public string JobType
        {
            get { return _jobType; }
            set { _jobType = value; }
        }

        private Dictionary<int,bool> taskFailEnable
        {
            get { return _taskFailEnable; }
            set { _taskFailEnable = value; }
        }

        public RowCollection TaskRowCollection
        {
            get { return lstTaskItems.DataRows; }
        }

        public BraneRio.MTaskData CurrentTaskRecord
        {
            get
            {
                // A negative index such as -1 falls back to row 0; that row's InternalTaskID then
                // keys the lookup, which may return null.
                int rowIndex = lstTaskItems.ActiveRowIndex > 0 ? lstTaskItems.ActiveRowIndex : 0;
                string internalTaskId = (string)lstTaskItems.DataRows[rowIndex]["InternalTaskID"];
                return JobProcessFormObserver.MTaskCollection.FindByPrimaryKey(internalTaskId);
            }
        }

        public TaskListForm()
        {

            InitializeComponent();

            components = new Container();

            imgButtonLeft.Scale(Evvinia.Utils.Scale.Factor);
            imgButtonRight.Scale(Evvinia.Utils.Scale.Factor);

            imgButtonLeft.BackColor = Program.ThemeColours.ScreenHeaderBG;
            imgButtonRight.BackColor = Program.ThemeColours.ScreenHeaderBG;

            // The designer does not add the arrow buttons to the form's controls; they appear only
            // by being placed into the screen header panel here.
            LayoutManager.GetScreenHeaderPanel(this).Controls.Add(imgButtonLeft);
            LayoutManager.GetScreenHeaderPanel(this).Controls.Add(imgButtonRight);

        }

        private void TaskListForm_Load(object sender, EventArgs e)
        {
            if (!Evvinia.NativeMethods.Environment.DesignTime)
            {
                Cursor.Current = Cursors.WaitCursor;

                LayoutManager.GetScreenHeader(this).Text = "TASK LIST";

                LayoutBase.IScreenFooter footer = LayoutManager.GetScreenFooter(this);
                footer.LeftRight = true;
                footer.LeftRightText = Translator.Text("LeftRightText");
                footer.UpDownMargin = 10;
                footer.UpDown = true;
                footer.UpDownText = Translator.Text("UpDownText");
                footer.HelpMargin = 10;
                footer.HelpText = Translator.Text("HelpText");

                ProcessObserver.Loading(this);

                String[] headerText = Translator.IndexedText("HeaderRow", 2);
                textCell1.CellSource.ConstantData = headerText[0];
                textCell2.CellSource.ConstantData = headerText[1];

                lstTaskItems.GridLines = true;
                lstTaskItems.GridColor = Program.ThemeColours.TaskListRowDivider;

                lstTaskItems.GradientBackColor = Program.ThemeColours.TaskListBG;

                lstTaskItems.DataSource = JobProcessFormObserver.MTaskCollection;

                lstTaskItems.OnMNRowSelected += new Evvinia.Controls.MNAdvancedList.MNRowSelected(lstTaskItems_OnMNRowSelected);

                lstTaskItems.TouchSensitivity = Program.BaseConfig.TouchSensitivity;

                // Arrow keys and the header image buttons route to the same next and previous
                // steps; Enter and row selection both route to StartTask.
                RightKey += new EventHandler(RightPressed);
                LeftKey += new EventHandler(LeftPressed);
                EnterKey += delegate(object o, EventArgs args) { StartTask(); };

                RegisterPausingBack();

                lstTaskItems.Focus();

                // Runs after the list is bound and focused, so the active row it sets refers to
                // loaded rows.
                ScrollToFirstActiveTask();

                if (AllowFailWholeTask)
                {
                    lstTaskItems.ActiveRowChanged += new EventHandler(lstTaskItems_ActiveRowChanged);

                    // The table must exist before the handler is called by hand below, which sets
                    // the menu item for the row chosen by ScrollToFirstActiveTask.
                    TaskFailAllowed();
                    lstTaskItems_ActiveRowChanged(null, null);
                }

                Cursor.Current = Cursors.Default;

            }
        }

        private void lstTaskItems_ActiveRowChanged(object sender, EventArgs e)
        {
            // Uses the same negative-to-zero fallback as CurrentTaskRecord; the row index must be
            // a key in the table, or the lookup throws KeyNotFoundException.
            EnableMenuItem("menuFailWholeTask", taskFailEnable[lstTaskItems.ActiveRowIndex > 0 ? lstTaskItems.ActiveRowIndex : 0]);
        }

        private void TaskFailAllowed()
        {
            taskFailEnable = new Dictionary<int, bool>();

            foreach (BraneRio.MTaskData task in JobProcessFormObserver.MTaskCollection)
            {
                bool enable = false;

                // Enabling needs at least one task-status category for this job type and task
                // type, plus a current status whose code is unknown or lacks both DONE and PERM
                // behaviours; for example, a task whose status code has DONE stays disabled.
                CategoryList categories = CodesLoader.Categories(CEApp.ApplicableFunctions.TaskStatus,JobType, task.TaskType, null, true);
                if (categories.Count > 0)
                {
                    string status = task.CurrentTaskStatus;
                    Code code = CodesLoader.Code(status, CEApp.ApplicableFunctions.TaskStatus);
                    if (code == null || !code.HasAnyBehaviour("DONE", "PERM"))
                    {
                        enable = true;
                    }
                }

                // Display order 1 maps to row index 0; Add throws ArgumentException if two tasks
                // share a display order, and a null display order throws on Value.
                taskFailEnable.Add(task.TaskDisplayOrder.Value - 1, enable);
            }
        }

        private void lstTaskItems_OnMNRowSelected(object o, EventArgs e)
        {
            StartTask();
        }

        private void StartTask()
        {
            // The property is read twice, repeating the row and primary-key lookup each time;
            // nothing runs when no task record is found.
            if (CurrentTaskRecord != null)
            {
                JobProcessFormObserver.TaskToRun = CurrentTaskRecord;
                Next(24);
            }
        }

        private void ShowNextStep()
        {
            Next(JobController.Next());
        }

        private void ShowPreviousStep()
        {
            Next(JobController.Previous());
        }

        private void RightPressed(object sender,EventArgs e)
        {
            ShowNextStep();
        }

        private void LeftPressed(object sender, EventArgs e)
        {
            ShowPreviousStep();
        }

        private void imgButtonRight_Click(object sender, EventArgs e)
        {
            ShowNextStep();
        }

        private void imgButtonLeft_Click(object sender, EventArgs e)
        {
            ShowPreviousStep();
        }

        private void ScrollToFirstActiveTask()
        {
            // Example: statuses done, failed, none give i = 2, and row 2 becomes active; if every
            // task has a status, i equals the collection size and, with matching rows, the active
            // row is left unchanged.
            int i = 0;
            foreach (BraneRio.MTaskData task in JobProcessFormObserver.MTaskCollection)
            {
                // find first task that doesn't have a status
                // (it would have been a status of completed or failed perm/temp)
                if (task.CurrentTaskStatus == null)
                {
                    break;
                }

                i++;
            }

            if (i < lstTaskItems.DataRows.Count)
            {
                lstTaskItems.ActiveRowIndex = i;
            }
        }

        private void OnValidateData(object sender, ValidateDataArgs e)
        {
            // Create a view controller instance off the Task view type
            string taskClassName = e.DataRow["ClassName"] as string;
        
            // Create the view based off the view name and initialize
            TaskViewControllerBase taskIconViewType = Evvinia.FactoryX.Create<TaskViewControllerBase>(taskClassName);
                            
            // All four template indexes are cleared first, so the alternate and active templates
            // stay at -1 and only the normal and selected ones come from the controller.
            e.DataRow.AlternateTemplateIndex = -1;
            e.DataRow.ActiveTemplateIndex = -1;
            e.DataRow.SelectedTemplateIndex = -1;
            e.DataRow.TemplateIndex = -1;

            e.DataRow.TemplateIndex = MNAdvancedListEx.GetTemplateIndex( lstTaskItems, taskIconViewType.Normal, TemplateParameters.Empty);
            e.DataRow.SelectedTemplateIndex = MNAdvancedListEx.GetTemplateIndex(lstTaskItems, taskIconViewType.Selected, TemplateParameters.Empty);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }

            if (disposing)
            {
                if (lstTaskItems != null)
                {
                    // Unbinding releases the list's hold on the observer's task collection before
                    // the base form is disposed.
                    if (lstTaskItems.DataSource != null)
                    {
                        lstTaskItems.DataSource = null;
                    }
                }
            }

            base.Dispose(disposing);
        }
    }
}
