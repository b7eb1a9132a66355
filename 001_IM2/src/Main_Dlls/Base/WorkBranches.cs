namespace Evvinia.CEApp.Process
{
    using System;
    using System.Collections.Generic;
    using Evvinia.CEApp.ProcessControl;
    using System.Linq;

    /// <summary>
    /// The WorkBranches class defines the possible set of work each form or process
    /// can perform independent of any workflow logic.  These branches are used by
    /// the WorkManager to control the work flow.
    /// 
    /// Each branch would be built into primitives (forms and objects that does work)
    /// that woul be composited into different work flows depending on the work required
    /// for a specific workflow.  Work branches are statically defined, consts. Branch
    /// ID's are unique only within a specific primitive.
    /// 
    /// Branches come in 3 types, main workflow, sub-workflow and standalone
    /// 
    /// Main Workflow begin with an initial form the user with go do work with their
    /// storeroom hht.  After the user finishes the work the workflow will proceed through
    /// one or more pre-defined workflow to complete the users task.
    /// 
    /// A sub-workflow begins at the completion of the main workflow OR when the user menu
    /// selects a main workflow branch.  Sub-workflows of this type supply supplemental
    /// functions that typically do not modify master work objects.  For example the
    /// scheduled task menu entry has a sub-workflow that will allow the user to browse
    /// their workqueue either view anoutside tasks that he can view or work.  May also
    /// have a sub-workflow that displays tasks with the highest priority or allows the
    /// user to select a task that may be of most use given their abilities.
    /// 
    /// A standalone workflow is a peer to the main branch.  But these branches do not 
    /// change the behavior of the main branch at the completion of their branch nor do
    /// they call any function of the main branch as a sub-flow.
    /// 
    /// Main Branches are run with the Menu button is pressed or the back-button is used.
    /// Sub Branches are automatically run after completion of a file-server action or
    /// after the completion of a main branch defined by the main branch.
    /// Standalone branches are available for interwork with the file-server as commands.
    /// 
    /// </summary>
    public class WorkBranches : List<WorkBranch>, IDisposable
    {
        public WorkBranches()
        {
        }

        public WorkBranches(params WorkBranch[] branches)
            : base(branches)
        {
        }

        /// <summary>
        /// Adds a branch and returns this list (so that adds can be chained).
        /// </summary>
        public new WorkBranches Add(WorkBranch branch)
        {
            base.Add(branch);
            return this;
        }

		/// <summary>
        /// Track whether Dispose has been called.
        /// </summary>
        private bool disposed = false;

		/// <summary>
        /// Public implementation of Dispose pattern callable by consumers. 
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

		/// <summary>
        /// Protected implementation of Dispose pattern. 
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    // Dispose managed resources.
                    foreach (WorkBranch wb in this)
                    {
                        wb.Dispose();
                    }
                    runStack.Clear();
                    base.TrimExcess();
                }

                // There are no unmanaged resources to release, but
                // if we add them, they need to be released here.
            }
            disposed = true;
        }	
	
		/// <summary>
		/// Gets StackDump as a string.
		/// </summary>
		/// <value>
		/// One line per entry on the run stack.
		/// </value>		
        public string StackDump
        {
            get
            {
                string dump = string.Empty;
                int i = 1;
                foreach (WorkBranch wb in runStack)
                {
                    if (wb != null)
                    {
                        dump += string.Format("{0}: {1} Persist={2}\r\n", i, wb.ProcessType.Name, wb.Persist);
                    }
                    else
                    {
                        dump += string.Format("{0}: (null)", i);
                    }
                    i++;
                }
                return dump;
            }
        }		
		
        public WorkBranch First()
        {
            runStack.Clear();
            if (this.Count == 0)
            {
                return null;
            }
            WorkBranch firstWB = this[0];
            runStack.Push(firstWB);
            return this[0];
        }

        public WorkBranch Next(WorkBranch current, int branchID)
        {
            WorkBranch nextWB = null;
            // Get the next branch entry given the current branch, failing
            // to find the current WB in the work branch, then the work branch
            // is incorrect.
            Type branch = current.Branch(branchID);

            foreach (WorkBranch wb in this)
            {
                if (wb.ProcessType == branch)
                {
                    nextWB = wb;
                    break;
                }
            }

            if (nextWB == null)
            {
                if (branch != null)
                {
                    throw new Exception(string.Format("Could not find definition of branch [{0}] at [{1}].Next({2}).  Probably missing a call to Inst().", branch, current.ProcessType, branchID));
                }
                runStack.Clear(); // mark the run stack as completed
            }
            else
            {
                runStack.Push(nextWB);
            }

            return nextWB;
        }

        public bool Done
        {
            get
            {
                return (runStack.Count == 0);
            }
            set
            {
                if (value)
                {
                    runStack.Clear();
                }
            }
        }

        readonly Stack<WorkBranch> runStack = new Stack<WorkBranch>();

        public WorkBranch Previous()
        {
            // the current branch on the stack isn't completed yet so it is first discarded entirely
            runStack.Pop();

            WorkBranch prevWB = null;
            // walk back down the stack to the nearest UI branch, discarding the others
            while (runStack.Count > 0)
            {
                WorkBranch wb = runStack.Peek();
                if (wb is IProcessControlUI)
                {
                    prevWB = wb;
                    break;
                }
                runStack.Pop(); // discard
            }

            return prevWB;
        }

        public WorkBranch PreviousNew()
        {
            // find last id instance
            var found = runStack.Select((item, index) => new { item, index }).Where(item => item.item.ProcessType == runStack.Peek().ProcessType);

            if (found.Count() > 1)
            {
                int remove = found.Last().index;
                for (int loop = 0; loop < remove; loop++)
                {
                    runStack.Pop();  // discard
                }
            }

            // run through once more to unlink from this element
            runStack.Pop();
            WorkBranch prevWB = null;
            // walk back down the stack to the nearest UI branch, discarding the others
            while (runStack.Count > 0)
            {
                WorkBranch wb = runStack.Peek();
                if (typeof(IProcessControlUI).IsAssignableFrom(wb.ProcessType))
                {
                    prevWB = wb;
                    break;
                }
                runStack.Pop(); // discard
            }            

            return prevWB;
        }

    }
}
