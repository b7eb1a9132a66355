/*
 * Runs the status-code selection workflow and serves as the shared state for its steps. Each step
 * casts its Observer to one of the interfaces implemented here and reads or writes these
 * properties, as SetCapturedImages does. The path builds a category list, lets the user choose a
 * category, or on branch 1 goes straight to a single category's code list, then a code. It then
 * sets the status, optionally captures photos and a comment, and reaches EndSelection.
 * AbortSelection is reached from several forms and also ends at EndSelection.
 */
using System.Collections.Generic;
using Evvinia.CEApp ;
using Evvinia.CEApp.Forms;
using Evvinia.CEApp.Forms.ImageCapture;
using Evvinia.CEApp.Process;
using Evvinia.CEApp.ProcessControl;
using BraneRio;


namespace Evvinia.CEApp.Processes
{
    public class StatusCodeSelectionProcess : StandardProcessControllerBaseX,
        IWorkFlow, IStatusSelectionProcessObserver, CEApp.Forms.ImageCapture.IImageCaptureParams,
        CEApp.Forms.IEnterCommentParams, CEApp.Forms.IStatusSelectionParams
    {
        /// <summary>
        /// These empty subclasses give the same selection form, and the codes-list step, distinct
        /// types. Each use can then have its own entry and branches in the table below.
        /// </summary>
        private class CategoryStatusSelectionForm : Evvinia.CEApp.Forms.StatusSelectionForm { };
        private class OneCategoryCodeStatusSelectionForm:Evvinia.CEApp.Forms.StatusSelectionForm { };
        private class CodeStatusSelectionForm : Evvinia.CEApp.Forms.StatusSelectionForm { };
        private class SetupOneCategoryCodesList : SetupCodesList { }

        public StatusCodeSelectionProcess()
        {
            // Each branch number is the second value of the step's WorkflowResults; for example,
            // SetCapturedImages returns 0, which routes to CommentRequired. The code form's branch
            // 0 returns to SetupCategoryList, while the one-category form's branch 0 goes to
            // AbortSelection. ImageCaptureForm's branch 2 skips SetCapturedImages, so no image
            // group is saved. PhotoRequired and CommentRequired use 0 to skip their capture steps.
            // EndSelection has no branches and finishes the process.
            flowControl =
                new WorkBranches()
                {
                    
                    WorkBranch.Inst<SetupCategoryList>()
                        .When(0)
                        .Go<CategoryStatusSelectionForm>()
                        .When(1)
                        .Go<SetupOneCategoryCodesList>(),                    
                    WorkBranch.Inst<CategoryStatusSelectionForm>()
                        .When(0)
                        .Go<AbortSelection>()
                        .When(1)
                        .Go<SetupCodesList>(),
                        WorkBranch.Inst<SetupCodesList>()
                        .When(0)
                        .Go<CodeStatusSelectionForm>(),
                    WorkBranch.Inst<CodeStatusSelectionForm>()
                        .When(0)
                        .Go<SetupCategoryList>()
                        .When(1)
                        .Go<SetStatusCode>(),
                    WorkBranch.Inst<SetupOneCategoryCodesList>()
                        .When(0)
                        .Go<OneCategoryCodeStatusSelectionForm>(),
                        WorkBranch.Inst<OneCategoryCodeStatusSelectionForm>()
                        .When(0)
                        .Go<AbortSelection>()
                            .When(1)
                            .Go<SetStatusCode>(),

                    WorkBranch.Inst<SetStatusCode>()
                        .When(0)
                        .Go<PhotoRequired>(),
                    WorkBranch.Inst<PhotoRequired>()
                        .When(0)
                        .Go<CommentRequired>()
                        .When(1)
                        .Go<SetupPhotoCapture>(),
                    WorkBranch.Inst<SetupPhotoCapture>()
                        .When(0)
                        .Go<ImageCaptureForm>(),
                    WorkBranch.Inst<ImageCaptureForm>()
                        .When(0)
                        .Go<AbortSelection>()
                        .When(1)
                        .Go<SetCapturedImages>()
                        .When(2)
                        .Go<CommentRequired>(),
                    WorkBranch.Inst<SetCapturedImages>()
                        .When(0)
                        .Go<CommentRequired>(),
                    WorkBranch.Inst<CommentRequired>()
                        .When(0)
                        .Go<EndSelection>()
                        .When(1)
                        .Go<SetupCommentEntry>(),
                    WorkBranch.Inst<SetupCommentEntry>()
                        .When(0)
                        .Go<EnterCommentForm>(),
                    WorkBranch.Inst<EnterCommentForm>()
                        .When(0)
                        .Go<AbortSelection>()
                        .When(1)
                        .Go<SetComment>(),
                    WorkBranch.Inst<SetComment>()
                        .When(0)
                        .Go<EndSelection>(),
                    WorkBranch.Inst<EndSelection>(),
                    WorkBranch.Inst<AbortSelection>()
                        .When(0)
                        .Go<EndSelection>(),
                };            
        }

        /// <summary>
        /// A fixed name for this process, returned the same way for any subclass.
        /// </summary>
        public override string Name
        {
            get { return "StatusCodeSelectionProcess"; }
        }

        /// <summary>
        /// These are explicit implementations, reachable only through the interface, so a step must
        /// cast the Observer to use them.
        /// </summary>
        string IStatusSelectionProcessObserver.ScreenTitle
        {
            get;
            set;
        }

        ApplicableFunctions IStatusSelectionProcessObserver.ApplicableStatusFunction
        {
            get;
            set;
        }
        string IStatusSelectionProcessObserver.CategoryTitle
        {
            get;
            set;
        }
        string IStatusSelectionProcessObserver.StatusTitle
        {
            get;
            set;
        }
        string IStatusSelectionProcessObserver.CategoryHelpText
        {
            get;
            set;
        }
        string IStatusSelectionProcessObserver.StatusHelpText
        {
            get;
            set;
        }
        string IStatusSelectionProcessObserver.MandatoryCommentPrompt
        {
            get;
            set;
        }
        string IStatusSelectionProcessObserver.OptionalCommentPrompt
        {
            get;
            set;
        }
        string IStatusSelectionProcessObserver.ApplicableJobType
        {
            get;
            set;
        }
        string IStatusSelectionProcessObserver.ApplicableTaskType
        {
            get;
            set;
        }
        string IStatusSelectionProcessObserver.ApplicableItemType
        {
            get;
            set;
        }
        /// <summary>
        /// Must be non-null by the time SetCapturedImages runs, because that step writes a new
        /// ImageGroupID onto it.
        /// </summary>
        Status IStatusSelectionProcessObserver.SelectedStatus
        {
            get;
            set;
        }
        bool IStatusSelectionProcessObserver.PhotoMandatory
        {
            get;
            set;
        }
        bool IStatusSelectionProcessObserver.CommentMandatory
        {
            get;
            set;
        }

        int IStatusSelectionProcessObserver.SelectStatusOnly
        {
            get;
            set;
        }

        /// <summary>
        /// ScreenTitle is declared by three of the interfaces here. Each explicit property has its
        /// own backing value, so setting one leaves the others unchanged.
        /// </summary>
        string Evvinia.CEApp.Forms.IEnterCommentParams.ScreenTitle
        {
            get;
            set;
        }

        int Evvinia.CEApp.Forms.IEnterCommentParams.MinLength
        {
            get;
            set;
        }

        int Evvinia.CEApp.Forms.IEnterCommentParams.MaxLength
        {
            get;
            set;
        }

        Comment Evvinia.CEApp.Forms.IEnterCommentParams.EnteredComment
        {
            get;
            set;
        }

        string Evvinia.CEApp.Forms.IEnterCommentParams.CommentTitle
        {
            get;
            set;
        }

        string Evvinia.CEApp.Forms.IEnterCommentParams.CommentInstruction
        {
            get;
            set;
        }

        string Evvinia.CEApp.Forms.IEnterCommentParams.ErrorMessage
        {
            get;
            set;
        }

        /// <summary>
        /// EndCapture is also declared by IImageCaptureParams, and that property keeps a separate
        /// value.
        /// </summary>
        bool Evvinia.CEApp.Forms.IEnterCommentParams.EndCapture
        {
            get;
            set;
        }

        /// <summary>
        /// No work is done when a form updates or loads; the steps and the routing table drive this
        /// process.
        /// </summary>
        public override void Update(IProcessControlUI f)
        {
            
        }

        public override void Loading(IProcessControlUI f)
        {
        }

        /// <summary>
        /// Returns null, so no preferred menu item is offered.
        /// </summary>
        public override Evvinia.CEApp.Menu.MenuItem PreferredMenuItem()
        {
            return null;
        }

        /// <summary>
        /// SetCapturedImages reads the images to save from here. Nothing in this class assigns the
        /// list, so it is null until a step sets it.
        /// </summary>
        List<CapturedImage> IImageCaptureParams.Images
        {
            get;
            set;
        }

        int IImageCaptureParams.MinRequiredImages
        {
            get;
            set;
        }

        string IImageCaptureParams.MandatoryWarnText
        {
            get;
            set;
        }

        string IImageCaptureParams.Instructions
        {
            get;
            set;
        }

        string IImageCaptureParams.EndInstructions
        {
            get;
            set;
        }
        bool IImageCaptureParams.EndCapture
        {
            get;
            set;
        }

        List<StatusSelectionForm.StatusListItem> IStatusSelectionParams.StatusList
        {
            get;
            set;
        }

        string IStatusSelectionParams.ScreenTitle
        {
            get;
            set;
        }

        string IStatusSelectionParams.HeaderTitle
        {
            get;
            set;
        }

        string IStatusSelectionParams.ExplanatoryText
        {
            get;
            set;
        }

        StatusSelectionForm.StatusListItem IStatusSelectionParams.EnteredItem
        {
            get;
            set;
        }
    }
}
