/*
 * Runs signature capture for a task as a table of logic steps and forms that the constructor links
 * by result number. Every step reads and writes the same state through the
 * ISignatureCaptureProcessObserver properties this class exposes. AllDataCollected checks that
 * state again each time a form returns, and sends the flow to the signature form, name entry, a
 * dispute-reason lookup or commit. PostProcess then chooses the task status, saves the signature
 * image group and fills the captured task record. The category, code, photo and comment steps
 * further down work on IStatusSelectionProcessObserver data, the same interface that
 * DisputedReason fills in before it starts a nested StatusCodeSelectionProcess.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BraneRio;
using Evvinia.CEApp.Forms.ImageCapture;
using Evvinia.CEApp.Processes.SignatureCapture;
using Evvinia.EPOD.Processes.SignatureCapture;
using Evvinia.Utils;
using Evvinia.CEApp.Process;
using Evvinia.CEApp.ProcessControl;


namespace Evvinia.CEApp.Processes
{
    /// <summary>
    /// Logic class for capturing a signature
    /// </summary>
    public class SignatureCaptureProcess : TaskProcessControllerBase, ISignatureCaptureProcessObserver {

        #region member variables
        /// <summary>
        /// PostProcess reads the status function, job type and task type to find the category whose
        /// Done code becomes the task status, so all three must be set before it runs.
        /// </summary>
        private ApplicableFunctionsBase applicableStatusFunction;
        private string applicableJobType;
        private string applicableTaskType;
        private string signatureScreenTitle;
        private string nameScreenTitle;
        private IEnumerable<string> activitySummary;
        private string signatureInstruction;
        private string postSignatureInstruction;
        private bool mandatorySignature;
        private string mandatorySignatureError;
        /// <summary>
        /// AllDataCollected sends the flow to the name form only when this is SigNameEntry.True or
        /// SigNameEntry.Prompt; any other value lets a capture with no name commit.
        /// </summary>
        private SigNameEntry mandatoryName;
        private IDictionary<String, IDictionary<String, int>> detailedSummary;
        private bool detailedView;
        private string mandatoryNameError;
        private string siteID;
        private string allowUserSign;
        private string allowDispute;
        private string disputeInstruction;
        private bool endCapture;
        private string enteredName;
        private CapturedImage signatureImage;
        private bool signatureSkipped;
        private bool nameEntrySkipped;
        private bool disputed;
        /// <summary>
        /// A null value means a dispute still needs a reason. SetupSignatureCapture clears it and
        /// DisputedReason fills it in.
        /// </summary>
        private Status disputedStatus;
        private string taskStatus;
        /// <summary>
        /// Taken from the disputed status chosen in DisputedReason, and copied to the task record
        /// in PostProcess.
        /// </summary>
        private Guid? photoImageGroupID;
        private string statusComment;
        private Guid? signatureImageGroupID;
        private string resultSummary;
        #endregion

        #region properties
        public ApplicableFunctionsBase ApplicableStatusFunction
        {
            get
            {
                return applicableStatusFunction;
            }
            set
            {
                applicableStatusFunction = value;
            }
        }
        public string ApplicableJobType
        {
            get
            {
                return applicableJobType;
            }
            set
            {
                applicableJobType = value;
            }
        }
        public string ApplicableTaskType
        {
            get
            {
                return applicableTaskType;
            }
            set
            {
                applicableTaskType = value;
            }
        }
        public string SignatureScreenTitle
        {
            get
            {
                return signatureScreenTitle;
            }
            set
            {
                signatureScreenTitle = value;
            }
        }
        public string NameScreenTitle
        {
            get
            {
                return nameScreenTitle;
            }
            set
            {
                nameScreenTitle = value;
            }
        }
        public IEnumerable<string> ActivitySummary
        {
            get
            {
                return activitySummary;
            }
            set
            {
                activitySummary = value;
            }
        }

        /// <summary>
        /// Each read builds a new wrapper for the job controller's current task. Signees added
        /// through any wrapper go into the job-level set, so they are kept between reads.
        /// </summary>
        public ISigneeData SigneeData { get { return JobController.JobSigneeData.SigneeData(JobController.TaskToRun); } }
        public string SignatureInstruction
        {
            get
            {
                return signatureInstruction;
            }
            set
            {
                signatureInstruction = value;
            }
        }
        public string PostSignatureInstruction
        {
            get
            {
                return postSignatureInstruction;
            }
            set
            {
                postSignatureInstruction = value;
            }
        }
        public bool MandatorySignature
        {
            get
            {
                return mandatorySignature;
            }
            set
            {
                mandatorySignature = value;
            }
        }
        public string MandatorySignatureError
        {
            get
            {
                return mandatorySignatureError;
            }
            set
            {
                mandatorySignatureError = value;
            }
        }
        public SigNameEntry MandatoryName
        {
            get
            {
                return mandatoryName;
            }
            set
            {
                mandatoryName = value;
            }
        }
        public IDictionary<String, IDictionary<String, int>> DetailedSummary
        {
            get
            {
                return detailedSummary;
            }
            set
            {
                detailedSummary = value;
            }
        }
        public bool DetailedView
        {
            get
            {
                return detailedView;
            }
            set
            {
                detailedView = value;
            }
        }
        public String MandatoryNameError
        {
            get
            {
                return mandatoryNameError;
            }
            set
            {
                mandatoryNameError = value;
            }
        }
        public string SiteID
        {
            get
            {
                return siteID;
            }
            set
            {
                siteID = value;
            }
        }
        public string AllowUserSign
        {
            get
            {
                return allowUserSign;
            }
            set
            {
                allowUserSign = value;
            }
        }
        public string AllowDispute
        {
            get
            {
                return allowDispute;
            }
            set
            {
                allowDispute = value;
            }
        }
        public string DisputeInstruction
        {
            get
            {
                return disputeInstruction;
            }
            set
            {
                disputeInstruction = value;
            }
        }
        public bool EndCapture
        {
            get
            {
                return endCapture;
            }
            set
            {
                endCapture = value;
            }
        }
        public String EnteredName
        {
            get
            {
                return enteredName;
            }
            set
            {
                enteredName = value;
            }
        }
        public CapturedImage SignatureImage
        {
            get
            {
                return signatureImage;
            }
            set
            {
                signatureImage = value;
            }
        }
        public bool SignatureSkipped
        {
            get
            {
                return signatureSkipped;
            }
            set
            {
                signatureSkipped = value;
            }
        }
        public bool NameEntrySkipped
        {
            get
            {
                return nameEntrySkipped;
            }
            set
            {
                nameEntrySkipped = value;
            }
        }
        public bool Disputed
        {
            get
            {
                return disputed;
            }
            set
            {
                disputed = value;
            }
        }
        public Status DisputedStatus
        {
            get
            {
                return disputedStatus;
            }
            set
            {
                disputedStatus = value;
            }
        }
        public string TaskStatus
        {
            get
            {
                return taskStatus;
            }
            set
            {
                taskStatus = value;
            }
        }
        public Guid? PhotoImageGroupID
        {
            get
            {
                return photoImageGroupID;
            }
            set
            {
                photoImageGroupID = value;
            }
        }
        public string StatusComment
        {
            get
            {
                return statusComment;
            }
            set
            {
                statusComment = value;
            }
        }
        public Guid? SignatureImageGroupID
        {
            get
            {
                return signatureImageGroupID;
            }
            set
            {
                signatureImageGroupID = value;
            }
        }
        public string ResultSummary
        {
            get
            {
                return resultSummary;
            }
            set
            {
                resultSummary = value;
            }
        }
        #endregion

        #region protected/private methods
        protected override void PostProcess()
        {
            // State is read through the observer interface, the same view that the workflow steps
            // write to.
            var observer = (ISignatureCaptureProcessObserver)this;
            Code selectedCode;
            // An undisputed capture gets the Done code of the category for the status function,
            // job type and task type. A disputed capture gets the code of the status chosen in
            // DisputedReason.
            if (!observer.Disputed)
            {
                selectedCode = CodesLoader.Categories(observer.ApplicableStatusFunction,
                               observer.ApplicableJobType, observer.ApplicableTaskType).Code(DefaultCodes.Done);
                observer.TaskStatus = selectedCode.StatusCodeID;
            }
            else
            {
                observer.TaskStatus = observer.DisputedStatus.StatusCode.StatusCodeID;
            }

            // The signature image is saved as a one-image PNG group tagged with the site and the
            // entered name, and the new group's Id becomes the signature group ID written to the
            // record below.
            var newGroup = new CImageGroup();
            newGroup.SaveImages(new[] { observer.SignatureImage }, true, ImageGroupType.Signature, "PNG", observer.SiteID, observer.EnteredName);
            observer.SignatureImageGroupID = newGroup.Id;
            // The "SignedBy" text from this process's translator is used as a format string, with
            // the entered name filling its first placeholder.
            var translator = TranslatorFactory.ForName(Name);
            observer.ResultSummary = string.Format(translator.Text("SignedBy"), observer.EnteredName);

            EventRecording.Instant(IM2.MAIN.Events.Instant.SignatureRecorded,
                             new EventData(observer.EnteredName), JobController.JobAPI.GetContext());
            // The time is read once, so TaskStatusTime and the SignatureTimeUTC attribute carry
            // the same instant. The "O" format writes it as a round-trip ISO 8601 string.
            var timestamp = Clock.UtcNow;
            CapturedTaskRecord.TaskStatus = observer.TaskStatus;
            CapturedTaskRecord.TaskStatusTime = timestamp;
            CapturedTaskRecord.TaskStatusGPS = AppGlobals.RecordLatestGPS();
            CapturedTaskRecord.PhotoImageGroupID = observer.PhotoImageGroupID;
            CapturedTaskRecord.SignatureImageGroupID = observer.SignatureImageGroupID;
            CapturedTaskRecord.SetSimpleResultSummary(observer.ResultSummary);

            var jobSignatureGroupId = observer.SignatureImageGroupID;
            // The job signature is set only when a group ID exists. The "Signee" task attribute is
            // added only when a name was also entered, so a capture with no name leaves no Signee
            // attribute.
            if (jobSignatureGroupId != null)
            {
                JobController.JobAPI.SetJobSignature(observer.SignatureImageGroupID.Value);
                if (!string.IsNullOrEmpty(observer.EnteredName))
                    CapturedTaskRecord.AddToTaskAttributes("Signee", observer.EnteredName,
                                                            new Pair<string, string>("SignatureTimeUTC",
                                                                        timestamp.ToString("O")));
            }

            // The base class runs only after the captured task record is fully filled in.
            base.PostProcess();
        }

        #endregion

        #region process orchestration
        public override void Update(IProcessControlUI f)
        {
        }

        public override void Loading(IProcessControlUI f)
        {
        }

        /// <summary>
        /// Returns no preferred menu item.
        /// </summary>
        public override Menu.MenuItem PreferredMenuItem()
        {
            return null;
        }

        /// <summary>
        /// Entry step, and also the place DisputedReason returns to when no status was chosen.
        /// </summary>
        public class SetupSignatureCapture : SimpleProcessControlLogic
        {
            public override void Run()
            {
                var observer = Observer as ISignatureCaptureProcessObserver;
                // Clears any earlier dispute reason, so an open dispute has to be given a new
                // reason before AllDataCollected lets it commit. Result 0 opens the signature
                // form.
                observer.DisputedStatus = null;
                base.WorkflowResult = new WorkflowResults(ProcessResults.Forward, 0);
            }
        }

        public class AbortSignatureCapture : SimpleProcessControlLogic
        {
            public override void Run()
            {
                // Abort ends the flow. The table gives this step no further branches.
                WorkflowResult = new WorkflowResults(ProcessResults.Abort, 0);
            }
        }

        /// <summary>
        /// Checks run in a fixed priority order, and the first gap found picks the branch. No
        /// signature and not skipped gives 0, back to the signature form. Disputed with no reason
        /// gives 3, DisputedReason. No name and not skipped gives 1, the name form, when a name is
        /// mandatory or prompted; otherwise it gives 2. Anything else gives 2, commit.
        /// </summary>
        public class AllDataCollected : SimpleProcessControlLogic
        {
            public override void Run()
            {
                var observer = Observer as ISignatureCaptureProcessObserver;
                if (observer.SignatureImage == null && !observer.SignatureSkipped)
                    WorkflowResult = new WorkflowResults(ProcessResults.Forward, 0);
                else if (observer.Disputed && observer.DisputedStatus == null)
                    WorkflowResult = new WorkflowResults(ProcessResults.Forward, 3);
                else if (string.IsNullOrEmpty(observer.EnteredName) && !observer.NameEntrySkipped)
                {
                    // Example: a signature is captured, there is no dispute, the name is empty and
                    // not skipped. With MandatoryName set to Prompt this gives 1 and the name form
                    // opens. With any value other than True or Prompt it gives 2, and the capture
                    // commits with no name.
                    if (observer.MandatoryName == SigNameEntry.True ||
                        observer.MandatoryName == SigNameEntry.Prompt)
                        WorkflowResult = new WorkflowResults(ProcessResults.Forward, 1);
                    else
                        WorkflowResult = new WorkflowResults(ProcessResults.Forward, 2);
                }
                else
                    WorkflowResult = new WorkflowResults(ProcessResults.Forward, 2);
            }
        }

        public class CommitSignatureCapture : SimpleProcessControlLogic
        {
            public override void Run()
            {
                // Custom is the result used for completion, and this step has no outgoing branches
                // in the table. DisputedReason also reads Custom from its nested process as a
                // completed selection.
                WorkflowResult = new WorkflowResults(ProcessResults.Custom, 0);
            }
        }

        public class DisputedReason : SimpleProcessControlLogic
        {
            public override void Run()
            {
                // The nested status selection runs synchronously inside this step through
                // ProcessFlow, and its result is read as soon as that call returns.
                var statusProcess = new StatusCodeSelectionProcess();
                var observer = Observer as ISignatureCaptureProcessObserver;

                var selectObserver = statusProcess as IStatusSelectionProcessObserver;
                // The screen texts come from this step's own translator. The choice is limited to
                // task status codes for the same job type and task type as the signature capture.
                selectObserver.ScreenTitle = Translator.Text("ScreenTitle");
                selectObserver.CategoryTitle = Translator.Text("CategoryTitle");
                selectObserver.CategoryHelpText = Translator.Text("CategoryListHelpText");
                selectObserver.StatusTitle = Translator.Text("StatusTitle");
                selectObserver.StatusHelpText = Translator.Text("StatusListHelpText");
                selectObserver.ApplicableStatusFunction = ApplicableFunctions.TaskStatus;
                selectObserver.ApplicableJobType = observer.ApplicableJobType;
                selectObserver.ApplicableTaskType = observer.ApplicableTaskType;
                // With 0, PhotoRequired and CommentRequired below check the chosen code's
                // behaviours. Those checks are skipped only when the value is 1.
                selectObserver.SelectStatusOnly = 0;
                statusProcess.ProcessFlow();

                // A Custom result means a status was chosen. It is stored together with its photo
                // image group, and result 0 sends the flow back to AllDataCollected. Any other
                // result gives 1, which goes to SetupSignatureCapture, clears DisputedStatus and
                // shows the signature form again.
                if ((ProcessResults)statusProcess.WorkFlowResult == ProcessResults.Custom)
                {
                    observer.DisputedStatus = selectObserver.SelectedStatus;
                    observer.PhotoImageGroupID = selectObserver.SelectedStatus.ImageGroupID;
                    WorkflowResult = new WorkflowResults(ProcessResults.Forward, 0);
                }
                else
                {
                    WorkflowResult = new WorkflowResults(ProcessResults.Forward, 1);
                }
            }
        }

        public SignatureCaptureProcess()
        {
            // The numbers in each When are the step numbers each step returns. A plain signature
            // runs Setup 0, then the signature form, then form result 1 to AllDataCollected, which
            // returns 2 and reaches Commit. Signature form result 2 opens name entry directly, and
            // form result 0 from either form aborts.
            flowControl = new WorkBranches {
                WorkBranch.Inst<SetupSignatureCapture>().When(0).Go<Forms.SignatureCaptureForm>(),
                WorkBranch.Inst<AllDataCollected>()
                          .When(0).Go<Forms.SignatureCaptureForm>()
                          .When(1).Go<Forms.SignatureCapture.NameEntryForm>()
                          .When(2).Go<CommitSignatureCapture>()
                          .When(3).Go<DisputedReason>(),
                WorkBranch.Inst<Forms.SignatureCaptureForm>()
                          .When(0).Go<AbortSignatureCapture>()
                          .When(1).Go<AllDataCollected>()
                          .When(2).Go<Forms.SignatureCapture.NameEntryForm>(),
                WorkBranch.Inst<Forms.SignatureCapture.NameEntryForm>()
                          .When(0).Go<AbortSignatureCapture>()
                          .When(1).Go<AllDataCollected>(),
                WorkBranch.Inst<CommitSignatureCapture>(),
                WorkBranch.Inst<DisputedReason>()
                          .When(0).Go<AllDataCollected>()
                          .When(1).Go<SetupSignatureCapture>(),
                WorkBranch.Inst<AbortSignatureCapture>()
            };
        }
        #endregion
    }


    /// <summary>
    /// abstract base class for category/code selection control. This class
    /// sets up the data loaded to the selection forms.
    /// </summary>
    public abstract class SetupCategoryCodeListBase : SimpleProcessControlLogic
    {
        #region properties

        /// <summary>
        /// Provides access to the parameters required by the
        /// category/code list selection form
        /// </summary>
        protected Forms.IStatusSelectionParams StatusParams { get; private set; }
        /// <summary>
        /// Interface to data entered and required by the
        /// top level process, the status selection
        /// process.
        /// </summary>
        protected IStatusSelectionProcessObserver StatusSelectionObserver { get; private set; }
        #endregion

        #region control functions

        /// <summary>
        /// Provide implementation in derived class
        /// </summary>
        protected abstract string DefaultHeaderText { get; }
        /// <summary>
        /// Provide concrete implementation in the derived class.
        /// </summary>
        /// <returns>A Results object describing the result of
        /// this logic class.
        /// </returns>
        protected abstract WorkflowResults AddItems();

        /// <summary>
        /// Provide implementation in the derived class.
        /// </summary>
        protected abstract string ListHelpText { get; }

        /// <summary>
        /// Sets the StatusParams and StatusSelectorObserver properties
        /// and then calls the AddItems() function to add data to the
        /// selection forms.
        /// </summary>
        public override void Run()
        {
            // Direct casts here throw if the observer lacks either interface. The list is replaced
            // with a new empty one on each run, so items from an earlier visit are not kept. The
            // derived class supplies the header and help texts and the item result.
            StatusParams = (Forms.IStatusSelectionParams)Observer;
            StatusSelectionObserver = (IStatusSelectionProcessObserver)Observer;
            StatusParams.StatusList = new List<Forms.StatusSelectionForm.StatusListItem>();
            StatusParams.ScreenTitle = StatusSelectionObserver.ScreenTitle;
            StatusParams.HeaderTitle = this.DefaultHeaderText;
            StatusParams.ExplanatoryText = this.ListHelpText;
            this.WorkflowResult = this.AddItems();
        }
        #endregion
    }

    /// <summary>
    /// base class for selecting a category from a list.
    /// This class implements most of the required functionality.
    /// </summary>
    public class SetupCategoryListBase : SetupCategoryCodeListBase
    {
        /// <summary>
        /// Overrides base class property
        /// </summary>
        protected override string DefaultHeaderText
        {
            get
            {
                return StatusSelectionObserver.CategoryTitle;
            }
        }

        /// <summary>
        /// Overrides base class property
        /// </summary>
        protected override string ListHelpText
        {
            get
            {
                return StatusSelectionObserver.CategoryHelpText;
            }
        }

        /// <summary>
        /// adds category items to the StatusParams object
        /// </summary>
        /// <returns>A Results object indicating either that only one
        /// category was loaded (indicating to automatically proceed to
        /// the code selection screen) or that a selection must be made.</returns>
        protected override WorkflowResults AddItems()
        {
            // Categories are filtered by status function, job type, task type and item type. The
            // final argument, true, is passed through as it stands.
            var categories = CodesLoader.Categories(
                        StatusSelectionObserver.ApplicableStatusFunction,
                        StatusSelectionObserver.ApplicableJobType,
                        StatusSelectionObserver.ApplicableTaskType,
                        StatusSelectionObserver.ApplicableItemType, true);
            // Exactly one category is selected straight away as EnteredItem and gives result 1,
            // leaving the list empty. Zero or several categories fill the list and give 0, so an
            // empty category set shows an empty list.
            if (categories.Count == 1)
            {
                StatusParams.EnteredItem = new Forms.StatusSelectionForm.CategoryListItem
                { Category = categories[0] };
                return new WorkflowResults(ProcessResults.Forward, 1);
            }
            else
            {
                foreach (var cat in categories)
                    StatusParams.StatusList.Add(
                        new Forms.StatusSelectionForm.CategoryListItem
                        {
                            DisplayText = cat.LongText,
                            Category = cat
                        }
                        );
                return new WorkflowResults(ProcessResults.Forward, 0);
            }
        }
    }

    /// <summary>
    /// Derived class for selecting a category from a list.
    /// exists to give necessary name to the implementation.
    /// </summary>
    public class SetupCategoryList : SetupCategoryListBase
    {

    }

    /// <summary>
    /// Base class for adding items to the code selection
    /// list. This class implements all the required functionality.
    /// </summary>
    public class SetupCodesListBase : SetupCategoryCodeListBase
    {

        /// <summary>
        /// Implements base class overrride
        /// </summary>
        protected override string DefaultHeaderText
        {
            get
            {
                return this.StatusSelectionObserver.StatusTitle;
            }
        }

        /// <summary>
        /// Implements base class overrride
        /// </summary>
        protected override string ListHelpText
        {
            get
            {
                return this.StatusSelectionObserver.StatusHelpText;
            }
        }

        /// <summary>
        /// adds the codes to the StatusParams object
        /// </summary>
        /// <returns>A Results object indicating that a selection
        /// must be made.</returns>
        protected override WorkflowResults AddItems()
        {
            // EnteredItem must already be a CategoryListItem here, set either by the
            // single-category shortcut or by a choice from the category list; otherwise this cast
            // throws.
            var category = (Forms.StatusSelectionForm.CategoryListItem)this.StatusParams.EnteredItem;
            // A code is listed only if it applies to the observer's item type and its ShowInList
            // is set.
            var codes = category.Category.Codes.
                Where(code => code.AppliesToItemType(this.StatusSelectionObserver.ApplicableItemType)
                              && code.ShowInList);
            foreach (var code in codes)
                StatusParams.StatusList.Add(
                    new Forms.StatusSelectionForm.CodeListItem
                    {
                        DisplayText = code.LongText,
                        Code = code
                    }
                    );
            // Result 0 is returned even when the filter leaves no codes.
            return new WorkflowResults(ProcessResults.Forward, 0);
        }
    }

    /// <summary>
    /// Derived class for adding code items to the code selection
    /// list.
    /// 
    /// </summary>
    public class SetupCodesList : SetupCodesListBase
    {
    }

    /// <summary>
    /// Base class for setting the selected status in the
    /// observer object (IStatusSelectionParams) 
    /// </summary>
    public class SetStatusCodeBase : SimpleProcessControlLogic
    {
        /// <summary>
        /// Sets the selected status in the
        /// observer object (IStatusSelectionParams) 
        /// </summary>
        public override void Run()
        {
            var emParams = Observer as Forms.IStatusSelectionParams;
            var observer = Observer as IStatusSelectionProcessObserver;
            // EnteredItem must be a CodeListItem here. If it is not, codeItem is null and the
            // assignment of StatusCode fails.
            var codeItem = emParams.EnteredItem as Forms.StatusSelectionForm.CodeListItem;
            // A new Status replaces any earlier selection, so a comment or image attached to the
            // previous Status is not carried over.
            observer.SelectedStatus = new Status();
            observer.SelectedStatus.StatusCode = codeItem.Code;
            this.WorkflowResult = new WorkflowResults(ProcessResults.Forward, 0);
        }
    }

    /// <summary>
    /// Derived class for setting the selected status in the
    /// observer object (IStatusSelectionParams) 
    /// </summary>
    public class SetStatusCode : SetStatusCodeBase
    {
    }

    /// <summary>
    /// class for aborting the status selection process
    /// </summary>
    public class AbortSelection : SimpleProcessControlLogic
    {
        /// <summary>
        /// gives the proper WorkFlow result to abort
        /// the selection process
        /// </summary>
        public override void Run()
        {
            // Abort results end status selection without a chosen status.
            WorkflowResult = new WorkflowResults(ProcessResults.Abort, 0);
        }
    }

    /// <summary>
    /// class for ending the status selection process
    /// </summary>
    public class EndSelection : SimpleProcessControlLogic
    {
        /// <summary>
        /// gives teh proper WorkFlowResults when ending (i.e. completing)
        /// status selection process
        /// </summary>
        public override void Run()
        {
            // Custom is the result DisputedReason treats as a completed selection.
            WorkflowResult = new WorkflowResults(ProcessResults.Custom, 0);
        }
    }

    /// <summary>
    /// class that determines if a status requires a photo.
    /// </summary>
    public class PhotoRequired : SimpleProcessControlLogic
    {
        /// <summary>
        /// checks the selected status and makes the determination of
        /// whether photo is required.
        /// </summary>
        public override void Run()
        {
            var photoReq = false;
            var observer = Observer as IStatusSelectionProcessObserver;
            // When SelectStatusOnly is 1, no photo step is requested and result 0 is returned.
            // PhotoMandatory is left unchanged when neither behaviour applies.
            if (observer.SelectStatusOnly != 1)
            {
                // "PHTM" is checked before "PHTO", so a code with both makes the photo mandatory.
                if (observer.SelectedStatus.StatusCode.HasBehaviour("PHTM"))
                {
                    photoReq = true;
                    observer.PhotoMandatory = true;
                }
                else if (observer.SelectedStatus.StatusCode.HasBehaviour("PHTO"))
                {
                    observer.PhotoMandatory = false;
                    photoReq = true;
                }
            }
            // Result 1 asks for a photo step, and result 0 skips it.
            if (!photoReq)
                this.WorkflowResult = new WorkflowResults(ProcessResults.Forward, 0);
            else
                this.WorkflowResult = new WorkflowResults(ProcessResults.Forward, 1);
        }
    }

    /// <summary>
    /// class that determines if a status requires a comment.
    /// </summary>
    public class CommentRequired : SimpleProcessControlLogic
    {
        /// <summary>
        /// checks the selected status and makes the determination of
        /// whether a comment is required.
        /// </summary>
        public override void Run()
        {
            var commReq = false;
            var observer = Observer as IStatusSelectionProcessObserver;
            // When SelectStatusOnly is 1, no comment step is requested and result 0 is returned.
            // CommentMandatory is left unchanged when neither behaviour applies.
            if (observer.SelectStatusOnly != 1)
            {
                // "COMM" is checked before "COMO", so a code with both makes the comment
                // mandatory.
                if (observer.SelectedStatus.StatusCode.HasBehaviour("COMM"))
                {
                    commReq = true;
                    observer.CommentMandatory = true;
                }
                else if (observer.SelectedStatus.StatusCode.HasBehaviour("COMO"))
                {
                    observer.CommentMandatory = false;
                    commReq = true;
                }
            }
            // Result 1 asks for a comment step, and result 0 skips it.
            if (!commReq)
                this.WorkflowResult = new WorkflowResults(ProcessResults.Forward, 0);
            else
                this.WorkflowResult = new WorkflowResults(ProcessResults.Forward, 1);
        }
    }

    /// <summary>
    /// class that sets the properties in the observer object
    /// in the IImageCaptureParams object
    /// </summary>
    public class SetupPhotoCapture : SimpleProcessControlLogic
    {
        /// <summary>
        /// sets the properties
        /// </summary>
        public override void Run()
        {
            var iparams = Observer as Forms.ImageCapture.IImageCaptureParams;
            var observer = Observer as IStatusSelectionProcessObserver;
            // The status short text is passed to the translator along with the "MandatoryWarnText"
            // key, and the translated text is then run through String.Format.
            iparams.MandatoryWarnText = String.Format(
                           this.Translator.Text("MandatoryWarnText", observer.SelectedStatus.StatusCode.ShortText));
            // One image is required when the photo is mandatory, and none otherwise.
            iparams.MinRequiredImages = (observer.PhotoMandatory) ? 1 : 0;
            iparams.Instructions = (observer.PhotoMandatory) ?
                this.Translator.Text("InstructionsPhotoMandatory") :
                this.Translator.Text("InstructionsPhotoOptional");
            this.WorkflowResult = new WorkflowResults(ProcessResults.Forward, 0);
        }
    }

    /// <summary>
    /// sets data in the observer object in the
    /// IEnterCommentParams object
    /// </summary>
    public class SetupCommentEntry : SimpleProcessControlLogic
    {
        /// <summary>
        /// sets the data as required
        /// </summary>
        public override void Run()
        {
            var cparams = Observer as Forms.IEnterCommentParams;
            var observer = Observer as IStatusSelectionProcessObserver;
            cparams.ScreenTitle = this.Translator.Text("ScreenTitle");
            // A mandatory comment needs at least one character; an optional one accepts an empty
            // comment.
            if (observer.CommentMandatory)
            {
                cparams.MinLength = 1;
                cparams.CommentInstruction = this.Translator.Text("CommentInstructionMandatory");
            }
            else
            {
                cparams.MinLength = 0;
                cparams.CommentInstruction = this.Translator.Text("CommentInstructionOptional");
            }
            cparams.ErrorMessage = this.Translator.Text("ErrorMessage");
            // The comment screen is headed with the chosen status code's long text, so
            // SelectedStatus must be set before this step runs.
            cparams.CommentTitle = observer.SelectedStatus.StatusCode.LongText;
            this.WorkflowResult = new WorkflowResults(ProcessResults.Forward, 0);
        }
    }

    /// <summary>
    /// sets the data in the observer object in the
    /// IEnterCommentParams object.
    /// </summary>
    public class SetupStatusCmt : SimpleProcessControlLogic
    {
        /// <summary>
        /// sets the data as required
        /// </summary>
        public override void Run()
        {
            var cparams = Observer as Forms.IEnterCommentParams;
            var observer = Observer as IStatusSelectionProcessObserver;
            cparams.ScreenTitle = this.Translator.Text("ScreenTitle");
            // Sets the same fields as SetupCommentEntry, in a different order, with the same
            // values: MinLength is 1 for a mandatory comment and 0 otherwise.
            if (observer.CommentMandatory)
            {
                cparams.CommentInstruction = this.Translator.Text("CommentInstructionMandatory");
                cparams.MinLength = 1;
            }
            else
            {
                cparams.CommentInstruction = this.Translator.Text("CommentInstructionOptional");
                cparams.MinLength = 0;
            }
            cparams.ErrorMessage = this.Translator.Text("ErrorMessage");
            cparams.CommentTitle = observer.SelectedStatus.StatusCode.LongText;
            this.WorkflowResult = new WorkflowResults(ProcessResults.Forward, 0);
        }
    }

    /// <summary>
    /// class that sets the comment data in the observer object given the entered
    /// comment in the IEnterCommentParams object
    /// </summary>
    public class SetComment : SimpleProcessControlLogic
    {
        /// <summary>
        /// sets the comment data as required
        /// </summary>
        public override void Run()
        {
            var observer = Observer as IStatusSelectionProcessObserver;
            var commentForm = Observer as Forms.IEnterCommentParams;
            // Writes the entered comment onto the observer's SelectedStatus, which must be
            // non-null when this step runs.
            observer.SelectedStatus.StatusComment = commentForm.EnteredComment;
            this.WorkflowResult = new WorkflowResults(ProcessResults.Forward, 0);
        }
    }
}
