/*
 * Base for sentry flows built from chained WorkBranch steps. A subclass either fills flowControl
 * in its own constructor or passes its steps to the params constructor. That constructor links
 * each step's result 0 to the next step and result 1 to DisplayMessageBoxEx, then appends the
 * DisplayMessageBoxEx, SentryOK and SentryFailed steps. ProcessFlow clears SentryResult and runs
 * the flow. SentryResult turns true only through PostProcess.
 */
using System.Collections.Generic;
using Evvinia.CEApp.Process;
using Evvinia.CEApp.ProcessControl;
using Evvinia.CEApp.Menu;
using Evvinia.CEApp.Language;

namespace Evvinia.CEApp.Process
{
    /// <summary>
    /// The SimpleSentryProcessController is used to quickly build classes
    /// that interface with the sentry mechanism.
    /// </summary>
    public abstract class SimpleSentryProcessController : StandardProcessControllerBaseX, ISentryProcessController, IMessageProcessObserver
    {
    	protected SimpleSentryProcessController()
    	{
    		
    	}
    	
        protected SimpleSentryProcessController(params WorkBranch[] workBranches)
        {
            if (flowControl != null)
                return;

        	flowControl = new WorkBranches();
        	flowControl.AddRange(workBranches);
        
        	// With steps A and B, A's 0 goes to B and B's 0 goes to SentryOK, while both 1 results
        	// go to DisplayMessageBoxEx.
        	WorkBranch prev = null;
        	foreach (WorkBranch wb in flowControl)
        	{
        		if (prev != null)
        		{
					prev.When(0).Go(wb.ProcessType).When(1).Go<DisplayMessageBoxEx>();
        		}
        		prev = wb;
        	}

			// prev is null only when no steps were passed. Then nothing is linked, and only the
			// three closing steps are added.
			if (prev != null)
				prev.When(0).Go<Evvinia.CEApp.MenuScreens.Sentries.SentryOK>().When(1).Go<Evvinia.CEApp.ProcessControl.DisplayMessageBoxEx>();

			flowControl.Add(WorkBranch.Inst<DisplayMessageBoxEx>().Next<Evvinia.CEApp.MenuScreens.Sentries.SentryFailed>());
            flowControl.Add(WorkBranch.Inst<Evvinia.CEApp.MenuScreens.Sentries.SentryOK>());
            flowControl.Add(WorkBranch.Inst<Evvinia.CEApp.MenuScreens.Sentries.SentryFailed>());
        }


        /// <summary>
        /// The base loop calls this only when it runs out of branches or gets a Done result. An
        /// AbortTask result or a StopRunning exit leaves SentryResult false.
        /// </summary>
        protected override void PostProcess()
        {
            SentryResult = true;
        }

        #region sentry Members
        public override void ProcessFlow()
        {
            // Reset before every run, so a value left over from an earlier run is never reported.
            SentryResult = false;
            RunWorkFlow(this);
        }

        public bool SentryResult { get; private set; }
        #endregion


        #region IProcessObserverX Members

        public override void Update(IProcessControlUI f)
        {
        }

        public override void Loading(IProcessControlUI f)
        {
        }

        public override MenuItem PreferredMenuItem()
        {
            return null;
        }

        #endregion

        #region IMessageProcessObserver Members

        public UserErrorMessages UserErrorMessage { get; set; }

        #endregion
    }
}
