/*
 * Runs a two-step camera test: SetupTestPhotoCapture fills this object's capture settings through
 * its Observer, allowing zero images, and then ImageCaptureForm runs. The public auto-properties
 * implement IImageCaptureParams, so both steps can share them by casting the Observer.
 */
using System.Collections.Generic;
using Evvinia.CEApp.Forms.ImageCapture;
using Evvinia.CEApp.Process;
using Evvinia.CEApp.ProcessControl;

namespace Evvinia.CEApp.Processes
{
    public class TestCameraProcess : StandardProcessControllerBaseX, IImageCaptureParams
    {
        public TestCameraProcess()
        {
            // SetupTestPhotoCapture always moves on to ImageCaptureForm, which has no branches
            // here and so finishes the process.
            flowControl =
                new WorkBranches()
                {
                    WorkBranch.Inst<SetupTestPhotoCapture>()
                        .Next<ImageCaptureForm>(),
                    WorkBranch.Inst<ImageCaptureForm>()
                };
        }
        #region IImageCaptureParams Members

        /// <summary>
        /// Starts null; nothing in this class assigns the list.
        /// </summary>
        public List<CapturedImage> Images
        {
            get;
            set;
        }

        public int MinRequiredImages
        {
            get;
            set;
        }

        public string MandatoryWarnText
        {
            get;
            set;
        }

        public string Instructions
        {
            get;
            set;
        } 
       
        public string EndInstructions
        {
            get;
            set;
        }
        public bool EndCapture
        {
            get;
            set;
        }
        #endregion

        public override void Update(IProcessControlUI f)
        {
        }

        public override void Loading(IProcessControlUI f)
        {
        }

        public override Evvinia.CEApp.Menu.MenuItem PreferredMenuItem()
        {
            return null;
        }
    }
}
