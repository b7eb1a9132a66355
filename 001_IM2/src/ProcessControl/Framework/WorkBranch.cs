/*
 * One step of a workflow. It holds the process-control type to create and a list of rules that map
 * a result value to the type of the next step. Rules are built fluently: When sets the value that
 * later Go calls attach to, and Next is When with the standard next result followed by Go.
 * RunProcessControl creates a fresh instance, restoring any memento from an earlier run. It
 * attaches the observer, shows the instance modally if it is a form, runs it if it is logic, and
 * returns its result. Unless Persist is set, the step then saves the instance's state as a memento
 * and disposes it.
 */
using System;
using System.Collections.Generic;
using Evvinia.CEApp.ProcessControl;
using Evvinia.Utils;
using log4net;

namespace Evvinia.CEApp.Process
{
    public class WorkBranch : IDisposable
    {
        /// <summary>
        /// Rules are kept in insertion order and duplicates are allowed. Branch returns the
        /// earliest match.
        /// </summary>
        private readonly List<Pair<int, Type>> _decisionList = new List<Pair<int, Type>>();

        private static readonly ILog Log = LogManager.GetLogger(typeof(WorkBranch));

        /// <summary>
        /// Starts at 0, so a Go called before any When files its rule under result 0.
        /// </summary>
        private int _currentWhen;
        private bool _disposed = false;
        private bool _persist = false;
        /// <summary>
        /// Created the first time Persist is set to true. Its entries are disposed and cleared by
        /// Dispose.
        /// </summary>
        private Dictionary<string, IProcessControl> _persistantForms = null;
        /// <summary>
        /// Null until the first run without Persist. After that, every new instance created by this
        /// branch receives it.
        /// </summary>
        private IMemento _storedMemento = null;
        private Type tz;

        private WorkBranch(Type processType)
        {
            ProcessType = processType;
        }

        public bool Persist
        {
            get { return _persist; }
            set
            {
                _persist = value;

                // Setting Persist to false keeps any existing dictionary.
                if (!value)
                    return;

                if (_persistantForms == null)
                {
                    _persistantForms = new Dictionary<string, IProcessControl>();
                }
            }
        }

        public Type ProcessType
        {
            get { return tz; }
            private set { tz = value; }
        }

        /// <summary>
        /// Non-generic creation of a workbranch
        /// </summary>
        /// <param name="processTypeName"></param>
        /// <returns></returns>
        public static WorkBranch CustomInst(string processTypeName)
        {
            // Looks up the type by name and then behaves like Inst(Type).
            var processType = FactoryX.FindType(processTypeName);
            return Inst(processType);
        }

        public static WorkBranch Inst<T>() where T : IProcessControl
        {
            return new WorkBranch(typeof(T));
        }

        public static WorkBranch Inst(Type processType)
        {
            return new WorkBranch(processType);
        }

        public void Add(Pair<int, Type> branch)
        {
            _decisionList.Add(branch);
        }

        public Type Branch(int branchId)
        {
            // A linear scan that returns the first match. For example, after When(5).Go<A>(),
            // Branch(5) returns A and Branch(6) returns null.
            foreach (Pair<int, Type> decision in _decisionList)
            {
                if (decision.First == branchId)
                {
                    Type processType = decision.Second;
                    return processType;
                }
            }
            return null;
        }

        /// <summary>
        /// Non-generic way of adding the next step of a branch.
        /// Basically adds the Next process control for this branch.
        /// </summary>
        /// <param name="processTypeName"></param>
        /// <returns></returns>
        public WorkBranch CustomGo(string processTypeName)
        {
            var processType = FactoryX.FindType(processTypeName);
            // Same as Go(Type), with the type found by name.
            _decisionList.Add(new Pair<int, Type>(_currentWhen, processType));
            return this;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public WorkBranch Go<T>() where T : IProcessControl
        {
            _decisionList.Add(new Pair<int, Type>(_currentWhen, typeof(T)));
            return this;
        }

        public WorkBranch Go(Type processType)
        {
            _decisionList.Add(new Pair<int, Type>(_currentWhen, processType));
            return this;
        }

        public WorkBranch Next<T>() where T : IProcessControl
        {
            // This also leaves the current When at the next-result value, so a following Go adds a
            // second rule for that same value.
            return When(Constants.WorkFlowResultNext).Go<T>();
        }

        public WorkBranch Next(Type processType)
        {
            return When(Constants.WorkFlowResultNext).Go(processType);
        }

        public WorkflowResults RunProcessControl(IProcessObserver observer)
        {
            IProcessControl processControl;
            // Create runs outside the try below, so a construction failure propagates without the
            // debug log entry.
            processControl = Create();
            // A control can be both a form and logic; in that case it is shown first and then run.
            IProcessControlUI formProcessControl = processControl as IProcessControlUI;
            IProcessControlLogic logicProcessControl = processControl as IProcessControlLogic;

            if (processControl == null)
            {
                // Becomes AbortTask with index 0 through the implicit conversion.
                return ProcessResults.AbortTask;
            }

            // The observer stays attached through the show and run, and is detached only after the
            // result has been read.
            processControl.Attach(observer);

            try
            {
                if (formProcessControl != null)
                {
                    Log.DebugFormat(@"Showing: {0}", formProcessControl);
                    // The form is owned by the backing form and sits on the active-form stack only
                    // while ShowDialog blocks. It is popped as soon as the dialog closes.
                    formProcessControl.Owner = Program.BackingForm;
                    formProcessControl.TopMost = true; //hack to get the form to be really on top
                    AppGlobals.PushActiveForm(formProcessControl);
                    formProcessControl.ShowDialog();
                    AppGlobals.PopActiveForm();
                    // The cursor switches to the wait cursor once the dialog closes, and nothing
                    // here restores it.
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                }

                if (logicProcessControl != null)
                {
                    Log.DebugFormat(@"Running: {0}", processControl);
                    logicProcessControl.Run();
                }
            }

            catch (Exception ex)
            {
                // The exception is logged and rethrown, which skips the Detach, memento and
                // Dispose steps below.
                Log.DebugFormat("WorkBranch::RunProcessControl\n{0}", ex.Message);
                throw;
            }

            // The result is read before Detach and Dispose, so it is still available after the
            // instance is gone.
            var retarg = processControl.WorkflowResult;
            processControl.Detach();
            // With Persist set, no memento is taken and the instance is not disposed. The next run
            // still creates a new instance, with any memento from an earlier run.
            if (!Persist)
            {
                PreserveState(processControl);
                processControl.Dispose();
            }
            return retarg;
        }

        public override string ToString()
        {
            return string.Format(@"{0}", ProcessType.Name);
        }

        /// <summary>
        /// Specify which task control result value is allow to pass on.
        /// Define subsequent using `Go()`.
        /// </summary>
        /// <param name="result"></param>
        /// <returns></returns>
        public WorkBranch When(int result)
        {
            // This overwrites the previous value. Rules that were already added keep the value
            // they had when they were added.
            _currentWhen = result;
            return this;
        }

        /// <summary>
        /// As When(int), with the value of an enum member as the result.
        /// </summary>
        public WorkBranch When(Enum result)
        {
            // Convert.ToInt32 yields the enum member's underlying value, so
            // When(ProcessResults.Next) is the same as When((int)ProcessResults.Next).
            return When(Convert.ToInt32(result));
        }

        /// <summary>
        /// Create a processcontrol object of the branch's process type
        /// </summary>
        /// <returns></returns>
        private IProcessControl Create()
        {
            // Needs a public parameterless constructor. The cast throws if the type is not an
            // IProcessControl, which the non-generic Inst and CustomInst do not check.
            var ret = (IProcessControl)Activator.CreateInstance(ProcessType);
            if (_storedMemento != null)
                ret.SetMemento(_storedMemento);
            return ret;
        }

        private void Dispose(bool disposing)
        {
            // Repeated calls do nothing.
            if (_disposed)
            {
                return;
            }
            // Persisted forms are disposed only on an explicit Dispose, not when disposing is
            // false.
            if (disposing && _persistantForms != null)
            {
                foreach (var persistantForm in _persistantForms)
                {
                    persistantForm.Value.Dispose();
                }
                _persistantForms.Clear();
            }

            _disposed = true;
        }

        private void PreserveState(IProcessControl tpf)
        {
            // Replaces any earlier memento, so only the latest run's state is restored.
            _storedMemento = tpf.CreateMemento();
        }
    }
}
