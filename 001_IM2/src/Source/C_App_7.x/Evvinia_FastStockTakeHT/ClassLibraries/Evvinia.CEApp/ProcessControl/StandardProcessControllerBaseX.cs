/*
 * Base for workflow controllers that step through a WorkBranches list. RunWorkFlow starts at the
 * first branch and runs each one. It counts every result with UsageMetricsHandler and picks the
 * next branch from that result: back, previous, the numbered next branch, or stop. Running out of
 * branches or a Done result calls PostProcess, while AbortTask stops without it. After the loop,
 * including an exit because AppGlobals.StopRunning is set, the controller calls Dispose, which
 * disposes flowControl and resets the cursor.
 */
using System;
using System.Windows.Forms;
using BraneRio;
using log4net;
using Evvinia.CEApp.Process;
using Evvinia.CEApp.Menu;
using System.Diagnostics.CodeAnalysis;
using Evvinia.CEApp.Language;
using Evvinia.CEApp.AppWide;
using MenuItem = Evvinia.CEApp.Menu.MenuItem;

namespace Evvinia.CEApp.ProcessControl
{
    public abstract class StandardProcessControllerBaseX 
        : IWorkFlow
        , IProcessObserverX
        , IDisposable
    {
    	#region Protected Methods

		protected WorkBranches flowControl;

        protected void RunWorkFlow(IProcessObserver observer)
        {
            // With no flow nothing runs, and Dispose is not called either.
            if ((flowControl == null))
                return;

            WorkBranch wb = flowControl.First();
            // Clearing the flag lets the Dispose call at the end of the run take effect again,
            // even if an earlier run already disposed this controller.
            disposed = false;
            
			if (wb != null)
				do
				{
	        		// If StopRunning is already set, the body is skipped and the while condition
	        		// ends the loop at once.
	        		if (!AppGlobals.StopRunning)
	        		{
		                result = wb.RunProcessControl(observer);
		                // A null result becomes Next, so the metrics call and the switch can read
		                // result.First.
		                if (result == null)
		                    result = ProcessResults.Next;
		                
						UsageMetricsHandler.IncrementCount(observer, wb.ProcessType.Name, result.First.ToString());              
		
		                switch (result.First)
		                {
		                    case ProcessResults.Back:
		                        wb = flowControl.Previous();
		                        break;
		                    case ProcessResults.Previous:
		                        wb = flowControl.PreviousNew();
		                        break;
		                    case ProcessResults.Next:
		                    case ProcessResults.AbortStep:
		                        // result.Second picks the When branch. In the sentry flows, 0 goes
		                        // to the step's OK target and 1 to DisplayMessageBoxEx. A null
		                        // return means no branch follows, so the run finishes through
		                        // PostProcess.
		                        wb = flowControl.Next(wb, result.Second);
		                        if (wb == null)
		                        {
		                        	PostProcess();
		                        	flowControl.Done = true;
		                        }
		                        break;
		                    // Ends the loop without PostProcess. For sentry controllers this
		                    // leaves SentryResult false.
		                    case ProcessResults.AbortTask:
		                        flowControl.Done = true;
		                        break;
		                    case ProcessResults.Done:
		                    	PostProcess();
		                        flowControl.Done = true;
		                        break;
		                }
					}
				} while ((!flowControl.Done) && (!AppGlobals.StopRunning));

			Dispose();
        }
        
		protected virtual void PostProcess() { }
		#endregion
        
		#region IWorkFlow implementation

		public virtual void ProcessFlow()
		{
			RunWorkFlow(this);
		}
		#endregion
		
		#region IProcessObserverX implementation
		
		public abstract void Loading(IProcessControlUI f);

		public abstract void Update(IProcessControlUI f);
		
		public abstract MenuItem PreferredMenuItem();
		
		public virtual MenuItem PreferredMenuItemForForm(IProcessControlUI f)
		{
			return null;
		}

		public virtual bool ReadOnlyModeSupported
		{
			get
			{
				return false;
			}
		}

		private bool readOnlyMode;
		public virtual bool IsReadOnly
		{
			get
			{
				return readOnlyMode;
			}

			set
			{
				readOnlyMode = value;
			}
		}
		#endregion

        /// <summary>
        /// Holds AbortTask until a branch has run, so WorkFlowResult reads AbortTask before any
        /// run.
        /// </summary>
        private WorkflowResults result = new WorkflowResults(ProcessResults.AbortTask);
        
		#region IWorkFlow implementation
		public virtual string Name
		{
			get
			{
				return GetType().Name;
			}
		}
		#endregion

		#region IResults implementation

		public WorkflowResults WorkFlowResult
		{
			get	{ return result; }
		}
		#endregion

		#region IDisposable implementation
		private bool disposed;
		
		[SuppressMessage("Microsoft.Usage", "CA1816:CallGCSuppressFinalizeCorrectly")]
		[SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly")]
		public virtual void Dispose() {
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		private void Dispose(bool disposing)
		{
			if (!disposed)
			{
			    if (disposing && flowControl != null)
			        flowControl.Dispose();
				
				disposed = true;
				// Runs once for each run, at the first Dispose call after disposed was cleared.
				Cursor.Current = Cursors.Default;
			}
		}
		#endregion
    }
}
