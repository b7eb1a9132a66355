using System.Collections.Generic;
using Evvinia.CEApp.Forms;
using Evvinia.CEApp.ProcessControl;
using Evvinia.CEApp.Process;
using Evvinia.Utils;

namespace Evvinia.CEApp.Processes
{
    /// <summary>
    /// Contains the workflow logic for displaying job set notes (Run Notes). Can be used under Alert and Notification mode or on demand.
    /// </summary>
    public class RunNotesProcess : StandardProcessControllerBaseX, IAdditionalInformationProcessObserver
    {
        readonly ProcessControl.AdditionalInformation additionalInformation;
        readonly ITranslator translator;
        readonly string additionalInformationHeader;
        private bool alert;

        /// <summary>
        /// Constructor
        /// </summary>
        public RunNotesProcess()
        {
            translator = TranslatorFactory.ForName(Name);
            flowControl = new WorkBranches{
                                                                                         WorkBranch.Inst<AdditionalInformationForm>().Next<RecordRunNotesAsShown>(),
                                                                                         WorkBranch.Inst<RecordRunNotesAsShown>()
                                                                                     };

            additionalInformation = RunActivity.JobSetStrategy.CurrentJobSetNotes;
            additionalInformationHeader = translator.Text("AdditionalInformationHeader");
        }

        /// <summary>
        /// Callback form form load to update UI
        /// </summary>
        /// <param name="f"></param>
        public override void Update(IProcessControlUI f)
        {}

        public override void Loading(IProcessControlUI f)
        {
            if (f is AdditionalInformationForm)
            {
                var runNotesForm = (AdditionalInformationForm)f;
                runNotesForm.AddDefaultRhsMenu();                   // on demand only
            }
        }

        /// <summary>
        /// No menu, on demand only
        /// </summary>
        /// <returns></returns>
        public override Menu.MenuItem PreferredMenuItem()
        {
            return null;
        }
        IEnumerable<string> IAdditionalInformationProcessObserver.Lines { get { return additionalInformation.Lines; } }

        string IAdditionalInformationProcessObserver.Header { get { return additionalInformationHeader; } }

        /// <summary>
        /// Indicates the process is being executed through alert mode and the UI should present things accordingly.
        /// </summary>
        public bool Alert { get { return alert; } set { alert = value; } }
    }
}
