/*
 * Base form for job workflow screens on a soft-key device. The left soft key opens a menu that is
 * built on demand from the chosen back behaviour and the items subclasses add, and the right soft
 * key shows RHSMenu. Subclasses pick a back behaviour with a Register method, which hooks BackKey,
 * records BackEvent for the menu's Back entry and repositions the soft keys. The back handlers
 * then end the step through Next or Back, or run a custom action.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using LayoutBaseForm = Evvinia.CEApp.ProcessControl.LayoutBaseForm;

namespace Evvinia.CEApp.ProcessControl
{
    using Evvinia.CEApp.Forms;

    public abstract class JobProcessForm : LayoutBaseForm
    {
        public enum BackAction
        {
            Default,
            Simple,
            Pausing
        }

        private SoftKey.KeyHandler keyHandler;
        private System.Action customBackAction;
        private System.ComponentModel.IContainer components;
    	/// <summary>
    	/// A new SoftKey is built on each read, wrapping the menu below, which is evaluated lazily.
    	/// </summary>
    	public override SoftKey LeftSoftKeyAction { get { return new SoftKey("Menu", LeftSoftKeyMenu, true);} }

        /// <summary>
        /// LeftSoftKey as a menu
        /// </summary>
        public IEnumerable<SoftKey> LeftSoftKeyMenu
        {
            // As an iterator this runs again on each enumeration, so it reflects the current
            // BackEvent and menu list. The Back entry always comes first, followed by the added
            // items in the order they were added.
            get
            {
                // BackEvent starts as Default, the enum's first value, so before any Register call
                // the Back entry runs DefaultBack.
                switch (BackEvent)
                {
                    case BackAction.Simple:
                        yield return new SoftKey("Back", SimpleBack, true);
                        break;
                    case BackAction.Pausing:
                        yield return new SoftKey("Back", PausingBack, true);
                        break;
                    case BackAction.Default:
                        yield return new SoftKey("Back", DefaultBack, true);
                        break;
                }

                foreach (var menuItem in menusForTranslation)
                {

                    yield return new SoftKey(menuItem.Text, false, menuItem.Enabled, menuItem.Handler, true, this);
                }
            }
        }

        public override SoftKey RightSoftKeyAction
	    {
            // Reads RHSMenu on each access, so a definition replaced through AddRhsMenu appears
            // the next time the key is built.
            get { return new SoftKey(RHSMenu.Text, false, RHSMenu.Enabled, RHSMenu.Handler, true, this);}
	    }

		private readonly List<MenuItemDefinition> menusForTranslation = new List<MenuItemDefinition>();
	    
        protected JobProcessForm()
            : base()
        {
            InitializeComponent();
            BorderWidth = 2;
            // Gives RightSoftKeyAction a definition to read, with a null handler, until a subclass
            // calls AddRhsMenu.
            RHSMenu = new MenuItemDefinition("TEST", true, null);
        }


        /// <summary>
        /// Job Process Screen Load
        /// </summary>
        private void JobProcessFormLoad(object sender, System.EventArgs e)
        {
           
        }

        protected void HandleKey(Keys key)
        {
            // AddKeyHandler must have been called first, because keyHandler starts as null.
            keyHandler(key, new SoftKey.SoftKeyExtEventArgs { Parent = this });
        }

        protected void RegisterSimpleBack()
        {
            // Each Register call adds another handler to BackKey, so registering twice runs the
            // back handler twice per press.
            BackKey += SimpleBack;
            BackEvent = BackAction.Simple;
            SetupHotKeys();
            LayoutManager.PositionSoftKeys(this);
        }

        protected void RegisterPausingBack()
        {
            BackKey += PausingBack;
            BackEvent = BackAction.Pausing;
            SetupHotKeys();
            LayoutManager.PositionSoftKeys(this);
        }

        protected void RegisterCustomBack(System.Action actionOnBack)
        {
            customBackAction = actionOnBack;
            // Unlike the other two Register methods, this one does not call SetupHotKeys.
            BackKey += DefaultBack;
            BackEvent = BackAction.Default;

            LayoutManager.PositionSoftKeys(this);
        }


        public void AddKeyHandler(SoftKey.KeyHandler extKeyHandler)
        {
            keyHandler = extKeyHandler;
        }

        public ITaskListProcessObserver JobProcessFormObserver
        {
            get { return ProcessObserver as ITaskListProcessObserver; }
        }

      

        /// <summary>
        /// Counts from zero among the added items only, ignoring the Back entry that comes before
        /// them in the menu. The first item with matching text wins, and -1 means there is no
        /// match.
        /// </summary>
        public int GetMenuItemIndex(string menuItem)
        {
            var i = 0;
            foreach (var m in menusForTranslation)
            {
                if (m.Text == menuItem)
                {
                    return i;
                }
                i++;
    
            }
            return -1;
        }

        public void EnableMenuItem(string menuItem, bool enable)
        {
            // Only the first item with this text changes, and the soft keys are repositioned only
            // when its enabled flag actually changes.
            var md = menusForTranslation.Find(m => m.Text == menuItem);
            if(md != null)
            {
                if (md.Enabled != enable)
                {
                    md.Enabled = enable;
                    LayoutManager.PositionSoftKeys(this);    
                }
            }
        }

        public void AddMenu(MenuItemDefinition menuItemDefinition)
        {
            menusForTranslation.Add(menuItemDefinition);
            LayoutManager.PositionSoftKeys(this);
        }

        protected MenuItemDefinition RHSMenu { get; private set; }

        // Just for concrete subclasses
        public void AddRhsMenu(MenuItemDefinition definition)
        {
            RHSMenu = definition;
            LayoutManager.PositionSoftKeys(this);
        }

        public void Navigate(WorkflowResults workflowResult)
        {
            Next(workflowResult);
        }

        private void SimpleBack(object sender, System.EventArgs e)
        {
            Next(ProcessResults.Cancel);
        }

        /// <summary>
        /// A custom action set through RegisterCustomBack replaces the normal Back navigation
        /// entirely.
        /// </summary>
        private void DefaultBack(object sender, System.EventArgs e)
        {
            if (customBackAction != null)
            {
                customBackAction();
                return;
            }
            Back();
        }

        private void PausingBack(object sender, System.EventArgs e)
        {
            // If job is in progress, offer pausing
            // Any pause request not authorised from Mobile App DB are ignored, no additional logic is performed here.
            
            if((JobController.JobInfo.JobStarted == "Y") && (JobController.JobInfo.JobCompleted != "Y"))
            {
                // Reached only for a job that has started and is not completed, with both flags
                // compared against "Y", so JobController must be set by then. Answering Yes shows
                // the JobStatusRequired message and keeps the form open; any other answer marks
                // the job paused and leaves with Cancel.
                ITranslator jsTranslator = TranslatorFactory.ForName("JobSummary");
                string message = jsTranslator.Text("PauseJobCheck");
     
                var res = Evvinia.Controls.MessagePanel.ShowYesNo(message);
                if (res == DialogResult.Yes)
                {
               
                    // Force to ignore 
                    message = jsTranslator.Text("JobStatusRequired");
                    Evvinia.Controls.MessagePanel.ShowOK(message);
                }
                else
                {
                    JobController.JobAPI.JobPaused=true;
                    Next(ProcessResults.Cancel);
                }
            }
            else
            {
                // A job that has not started, or has already completed, goes back without a
                // prompt.
                Back();
            }
        }
       
        public Evvinia.CEApp.Processes.JobProcessControllerBase JobController { protected get; set; }
        public int ThisBranch { get; set; }


   

        public bool RHSMenuEnabled { get; set; }

        private BackAction BackEvent { get; set; }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Load += new System.EventHandler(this.JobProcessFormLoad);
            this.Name = "JobProcessForm";
            this.Text = "JobProcessForm";
            this.AutoScroll = false;
            this.ResumeLayout(false);
        }
    }
}
