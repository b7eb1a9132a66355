using System.Windows.Forms;
using System.Collections.Generic;
using Evvinia.CEApp.Menu;

namespace Evvinia.CEApp.ProcessControl
{
    #region IProcessObserver Interface
    /// <summary>
    /// IProcessObserver Interface
    /// Maintenance of GUI
    /// 
    /// Supports the Observer pattern so that a specific implementation can be attached at run-time to the
    /// process controller. Observers maintain the mapping from values to availability, so the process does
    /// not need to be aware of the UI controls & the UI controls do not need to be aware of the process
    /// controller.
    /// 
    /// As such the process controller control can either set or reset the partcular UI form instance at run-time as
    /// the process control is chained together by just creating different UI observers & attaching at 
    /// appropriate points in flow.
    /// </summary>
    /// 
    public interface IProcessObserver
    {
        /// <summary>
        /// Indicates whatever a screen is capable of being viewed in ReadOnly mode 
        /// (that is as a review screen)
        /// </summary>
        bool ReadOnlyModeSupported { get; }

        /// <summary>
        /// Indicates that the screen should be displayed in ReadOnly mode (if it 
        /// supports one)
        /// </summary>
        bool IsReadOnly { get; set; }
    }
    #endregion

    #region IProcessControl Interfaces
    /// <summary>
    /// Common members of a process controller.
    /// </summary>
    public interface IProcessControl
    {
        /// <summary>
        /// Capture the current state of the process.
        /// </summary>
        IMemento CreateMemento();

        /// <summary>
        /// Restore the process from a captured state.
        /// </summary>
        void SetMemento(IMemento memento);

        /// <summary>
        /// Attach an observer to the process.
        /// </summary>
        void Attach(IProcessObserver observer);

        /// <summary>
        /// Detach the current observer.
        /// </summary>
        void Detach();

        void Dispose();

        /// <summary>
        /// The owning form.
        /// </summary>
        Form Owner { get; set; }

        bool TopMost { get; set; }

        /// <summary>
        /// The result of the workflow.
        /// </summary>
        WorkflowResults WorkflowResult { get; set; }

        int Sequence { get; set; }
    }

    /// <summary>
    /// Process controller running without a user interface.
    /// </summary>
    public interface IProcessControlLogic : IProcessControl
    {
        void Run();
    }

    /// <summary>
    /// Process controller shown as a screen.
    /// </summary>
    public interface IProcessControlUI : IProcessControl
    {
        DialogResult ShowDialog();
    }

    /// <summary>
    /// Process that accepts parameters from the menu.
    /// </summary>
    public interface IParameterisedProcess
    {
        void SetParameters(Dictionary<string, string> menuParams);
    }

    /// <summary>
    /// A named workflow.
    /// </summary>
    public interface IWorkFlow
    {
        string Name { get; }
        WorkflowResults WorkFlowResult { get; }
        void ProcessFlow();
    }
    #endregion

    #region ProcessResults
    /// <summary>
    /// Results of a process step.
    /// </summary>
    public enum ProcessResults
    {
        NoOp = 0,
        Next = 1,
        Back = 2,
        AbortStep = 3,
        AbortTask = 4,
        Done = 5,
        Previous = 6,

        // Other names of Next: the step carries on to the branch of its result index
        // (StandardProcessControllerBaseX acts only on the values above).
        Success = Next,
        Successful = Next,
        SuccessFinished = Next,
        Ok = Next,
        OK = Next,
        GO = Next,
        Forward = Next,
        CONTINUE = Next,
        ContinueWithWorkflow = Next,
        DoNextStep = Next,
        Progress = Next,
        Active = Next,
        More = Next,
        SAVE = Next,
        SaveAndMore = Next,
        Custom = Next,
        CF_IGNORE = Next,
        UserInteraction = Next,
        APPROVE = Next,
        Navigate = Next,
        Exit = Next,
        Fail = Next,
        // A flow that ends by Next with no branch left has completed
        StandardFlowComplete = Next,
        Complete = Next,
        Completed = Next,
        CompletedSuccessfully = Next,
        ProcessComplete = Next,

        // Other names of Done, Back and AbortTask
        Cancel = Done,
        EvCancel = Back,
        Abort = AbortTask,
        EvAbort = AbortTask,

        // Result indexes of the job list screen (JobList calls Next(10..13))
        JobSelected = 10,
        ProcessMessages = 11,
        ProcessSearching = 12,
        ProcessFunctions = 13,
        ScreenLock = 14,
        RefreshData = 15,

        // Deferred results of the item scanning state machine (index into the deferred state's next states:
        // FINISHED carries on, a capture not finished goes back as the state machine's StAbort)
        FINISHED = 0,
        CAPTUREPHOTOS = 1,
        NEW_2ND_STATUS_RECOMMENDED = 1
    }
    #endregion
}
