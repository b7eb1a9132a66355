using System.Windows.Forms;
using log4net;
using System.Diagnostics.CodeAnalysis;
using Evvinia.CEApp.Language;

namespace Evvinia.CEApp.ProcessControl
{
    public abstract class SimpleProcessControlLogic
        : IProcessControlLogic, IProcessControl
    {
        #region IDispose

        /// <summary>
        /// Called by the framework when the form is disposed.  Provides the 
        /// implementer with the opportunity to free any resources held by the 
        /// logic.
        /// </summary>
        public virtual void Dispose()
        {
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Optional user interface control that the process may present
        /// </summary>
        public Form Owner
        {
            get { return ownerForm; }
            set { ownerForm = value; }
        }

        /// <summary>
        /// Whether the process needs to be displayed at the topmost Z-order
        /// </summary>
        public bool TopMost
        {
            get { return topMost; }
            set { topMost = value; }
        }

		/// <summary>
		/// Used by the logic to indicate the outcome of the process and flow forward
		/// </summary>
		public WorkflowResults WorkflowResult {
            get { return workFlowResult; }
            set { workFlowResult = value; }
        }
		#endregion
		
        #region Framework hooks
		
		public int Sequence
		{
			get { return sequence; }
			set { sequence = value; }
		}
        #endregion
        
		#region IProcessControl implementation

		/// <summary>
		/// Returns the name of this logic
		/// </summary>
		protected virtual string Name
		{
			get	{ return GetType().Name; }
		}

		/// <summary>
		/// Gets the translator which converts keywords into user messages
		/// </summary>
		protected ITranslator Translator
		{
			get
			{
				if (translator == null) {
					translator = TranslatorFactory.ForName(Name);
				}
				return translator;
			}
		}

		/// <summary>
		/// Returns the observer for the process - used to retrieve any functional triggers from the logic
		/// </summary>
		public IProcessObserver Observer
		{
			get	{ return observer; }
			private set	{ observer = value; }
		}

		/// <summary>
		/// Returns the observer for the process, as a message processing observer - used to retrieve any translated messages
		/// </summary>
		public IMessageProcessObserver MessageObserver
		{
			get	{ return observer as IMessageProcessObserver; }
		}

		public void Attach(IProcessObserver observer)
		{
			Observer = observer;
		}

		public void Detach()
		{
			Observer = null;
		}
		#endregion
		
		/// <summary>
        /// Called by the framework whenever the screen form is activated.
        /// </summary>
        public abstract void Run();

		#region IMementoOriginator implementation

		public IMemento CreateMemento()
		{
			return null;
		}

		public void SetMemento(IMemento memento)
		{
		}
		#endregion

        private IProcessObserver observer;

        private Form ownerForm;

        private bool topMost;

        private WorkflowResults workFlowResult;

        private int sequence;
        
        private ITranslator translator;
    }

    public abstract class SentryLogic : SimpleProcessControlLogic
    {
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public override void Run()
        {
            try {
                RunSentry();
            } catch (System.Data.SqlServerCe.SqlCeTransactionInProgressException) {
                WorkflowResult = new WorkflowResults(ProcessResults.Next, 1);
                MessageObserver.UserErrorMessage = UserErrorMessages.TemporaryDatabaseError;
            } catch (System.Data.SqlServerCe.SqlCeLockTimeoutException) {
                WorkflowResult = new WorkflowResults(ProcessResults.Next, 1);
                MessageObserver.UserErrorMessage = UserErrorMessages.TemporaryDatabaseError;
            }
        }

        public abstract void RunSentry();

    	private static readonly ILog Log = LogManager.GetLogger(typeof(SentryLogic));
	}
}
