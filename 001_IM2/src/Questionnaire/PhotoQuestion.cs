/*
 * Implements a questionnaire question whose answer is a set of captured photos rather than typed
 * text. Loading reads the shared question XML and then configures a private observer object, which
 * carries the image list, the minimum image count and the instruction texts into the capture form.
 * Pressing Enter or an expected option key runs TakePhoto. TakePhoto shows the capture form
 * modally, judges success from the form's workflow result and the image count, and then records or
 * clears a group Guid and a display text. A single option button switches between a take action
 * and a replace action, and AppendAnswer writes the display text and the group Guid into the
 * answer XML.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Evvinia.CEApp.DataSources;
using Evvinia.CEApp.Forms.ImageCapture;
using Evvinia.CEApp.ProcessControl;
using Evvinia.Controls;
using Renvaren.Controls.AdvancedComboBox;
namespace Evvinia.CEApp.Forms.Questionnaire
{
    public class PhotoQuestion : QuestionBase, IQuestionKeyResponse, IQuestionOptions, IPhotoQuestion
    {
        /// <summary>
        /// Backing list for the keyboard option buttons. The constructor adds one entry, and
        /// TakePhoto replaces index 0 to switch between takePhotos and replacePhotos.
        /// </summary>
        private readonly List<QuestionnaireOption> options = new List<QuestionnaireOption>();
        /// <summary>
        /// One observer is shared with every capture form that TakePhoto shows, so images from an
        /// earlier capture stay in its Images list across repeated captures until a cancel clears
        /// them.
        /// </summary>
        private readonly ImageCaptureObserver imageCaptureObserver = new ImageCaptureObserver();
        private readonly Evvinia.CEApp.ITranslator translator;

        /// <summary>
        /// Both actions run TakePhoto and differ only in key name and translated label; whichever
        /// one sits in Options shows whether a capture has succeeded.
        /// </summary>
        private QuestionnaireOption takePhotos;
        private QuestionnaireOption replacePhotos;

        public List<QuestionnaireOption> Options
        {
            get
            {
                return options;
            }
        }

        public List<CapturedImage> Images
        {
            get
            {
                return imageCaptureObserver.Images;
            }
        }

        public PhotoQuestion()
        {
            // Translations are looked up by the runtime class name, so a subclass would get its
            // own text set.
            this.translator = Evvinia.CEApp.TranslatorFactory.ForName(this.GetType().Name);

            takePhotos = new QuestionnaireActionOption("Photos", translator.Text("TakePhotos"), "1", String.Empty, TakePhoto);
            replacePhotos = new QuestionnaireActionOption("ReplacePhotos", translator.Text("ReplacePhotos"), "1", String.Empty, TakePhoto);

            // Only the take action is offered until a capture succeeds.
            Options.Add(takePhotos);
        }

        public static IQuestion XmlRead(XmlReader questionNode, LanguageData language, DefinedDefault defaults)
        {
            var newMe = new PhotoQuestion();
            newMe.ReadPhotoXml(questionNode, language, defaults);
            return newMe;
        }

        /// <summary>
        /// Backed by RecordedValue; reading gives null when nothing is recorded or when
        /// RecordedValue holds something other than a Guid.
        /// </summary>
        public Guid? ImageGroupID
        {
            get
            {
                return RecordedValue as Guid?;
            }
            set
            {
                RecordedValue = value;
            }
        }

        public override string Template
        {
            get { return "Questionnaire.Standard"; }
        }

        public override Evvinia.CEApp.Forms.Questionnaire.IKeyboardTemplate Keyboard
        {
            get
            {
                // A new template is built on each read and wraps the live Options list, so the
                // swapped action shows up.
                return new OptionButtonTemplate(Options);
            }
        }

        public override HelpOptions Help
        {
            get
            {
                return HelpOptions.UpDown | HelpOptions.ENTNext;
            }
        }

        private void ReadPhotoXml(XmlReader questionNode, LanguageData language, DefinedDefault defaults)
        {

            // Runs before the observer settings below, which read AllowNullOrBlankEntry.
            ReadXml(questionNode, language, defaults);

            imageCaptureObserver.EndCapture = false;
            // An optional question needs zero images and a mandatory one at least one; the same
            // flag chooses the matching instruction text.
            imageCaptureObserver.MinRequiredImages = this.AllowNullOrBlankEntry ? 0 : 1;
            imageCaptureObserver.Instructions = translator.Text(this.AllowNullOrBlankEntry ? "InstructionsPhotoOptional" : "InstructionsPhotoMandatory");
            imageCaptureObserver.MandatoryWarnText = translator.Text("MandatoryWarnText");
        }

        /// <summary>
        /// Success needs three things at once: the workflow ended with Next, the exit action was
        /// Finished, and the observer holds at least one image. Any other outcome is handled as a
        /// cancel.
        /// </summary>
        private DataSources.HandlerResult TakePhoto()
        {
            DialogResult dialogResult;
            using (var captureScreen = new ImageCapture.ImageCaptureForm())
            {
                captureScreen.Attach(imageCaptureObserver);

                // The form is owned by the application's backing form and kept topmost so the
                // dialog stays above the questionnaire.
                captureScreen.Owner = Program.BackingForm;
                captureScreen.TopMost = true;

                // The active-form stack is pushed before the blocking ShowDialog and popped after
                // it, so the capture form is the active form only while it is open.
                AppGlobals.PushActiveForm(captureScreen);
                captureScreen.ShowDialog();
                AppGlobals.PopActiveForm();

                // WorkflowResult is read inside the using block, before the form is disposed.
                dialogResult = captureScreen.WorkflowResult.First == ProcessControl.ProcessResults.Next && captureScreen.WorkflowResult.Second == ImageCaptureForm.CaptureExitActions.Finished && this.Images.Any() ? DialogResult.OK : DialogResult.Cancel;
            }

            switch (dialogResult)
            {
                case DialogResult.OK:
                    // An existing group ID is kept on a retake, so a re-capture reuses the same
                    // Guid; a new one is made only on the first success.
                    this.ImageGroupID = this.ImageGroupID ?? Guid.NewGuid();
                    this.RecordedDisplay = this.translator.Text("PhotoTaken");
                    this.Options[0] = replacePhotos;
                    break;
                default:
                    // A cancel or failed capture discards every image, including those from an
                    // earlier successful capture, and puts the take action back on the button.
                    Images.Clear();
                    this.ImageGroupID = null;
                    this.RecordedDisplay = string.Empty;
                    this.Options[0] = takePhotos;
                    break;
            }

            // An optional question returns OK for any outcome; a mandatory question that ends
            // without photos gives ExplainedProblem.
            return (AllowNullOrBlankEntry || dialogResult == DialogResult.OK
                   ) ? HandlerResult.OK : HandlerResult.ExplainedProblem;
        }

        /// <summary>
        /// The element is created from rootNode's document but is not appended here; photoGroupID
        /// is written only when a group Guid exists.
        /// </summary>
        public override System.Xml.XmlElement AppendAnswer(System.Xml.XmlElement rootNode)
        {
            var node = rootNode.OwnerDocument.CreateElement("add");
            node.SetAttribute("key", this.Key);
            node.SetAttribute("value", this.RecordedDisplay);
            if (ImageGroupID.HasValue)
                node.SetAttribute("photoGroupID", ImageGroupID.Value.ToString());

            return node;
        }

        public HandlerResult HandleResponse(IQuestionnaireForm form, IKeyboardTemplate keyboardUsed, Keys keyPressed)
        {
            // Enter, or any key the shown keyboard expects, opens the capture; every other key
            // gives UnexplainedProblem.
            if (keyPressed == Keys.Return || keyboardUsed.ExpectedKeys.Contains(keyPressed))
            {
                var result = TakePhoto();

                return result;
            }

            return DataSources.HandlerResult.UnexplainedProblem;
        }

        #region IPhotoQuestion Members

        public void InitialiseControl(Renvaren.Controls.AdvancedComboBox.AdvancedComboBox selectControl, Questionnaire q)
        {
        }

        #endregion

        /// <summary>
        /// Serves as the parameter holder handed to the capture form; its process-observer
        /// callbacks do nothing and its menu queries return null.
        /// </summary>
        private class ImageCaptureObserver : IProcessObserverX, IImageCaptureParams
        {
            public void Update(IProcessControlUI f)
            {
            }
            public void Loading(IProcessControlUI f)
            {
            }
            public Evvinia.CEApp.Menu.MenuItem PreferredMenuItemForForm(IProcessControlUI f)
            {
                return null;
            }
            public Evvinia.CEApp.Menu.MenuItem PreferredMenuItem()
            {
                return null;
            }

            private bool readOnlyModeSupported;
            public bool ReadOnlyModeSupported
            {
                get { return readOnlyModeSupported; }
                private set { readOnlyModeSupported = value; }
            }

            private bool isReadOnly;
            public bool IsReadOnly
            {
                get { return isReadOnly; }
                set { isReadOnly = value; }
            }

            private List<CapturedImage> images = new List<CapturedImage>();
            public List<CapturedImage> Images
            {
                get { return images; }
                // Assigning null stores a fresh empty list, so Images is never null.
                set { images = value ?? new List<CapturedImage>(); }
            }

            private int minRequiredImages;
            public int MinRequiredImages
            {
                get
                { return minRequiredImages; }
                set
                { minRequiredImages = value; }
            }

            private string mandatoryWarnText;
            public string MandatoryWarnText
            {
                get
                { return mandatoryWarnText; }
                set
                { mandatoryWarnText = value; }
            }

            private string instructions;
            public string Instructions
            {
                get
                { return instructions; }
                set
                { instructions = value; }
            }

            private string endInstructions;
            public string EndInstructions
            {
                get
                { return endInstructions; }
                set
                { endInstructions = value; }
            }

            private bool endCapture;
            public bool EndCapture
            {
                get
                { return endCapture; }
                set
                { endCapture = value; }
            }
        }
    }
}
