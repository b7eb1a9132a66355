/*
 * Lets the user capture photos with the device camera, up to a configured maximum, browse them as
 * a thumbnail strip with a large preview, delete them, and pass the image bytes on to the process
 * observer. The constructor attaches the camera's view finder and sizes the overlays, and Load
 * reads the limits, fills the strip with blank thumbnails and chooses the starting mode. Shared
 * state is the photos list, the selectedPhoto index and _viewMode. SelectPhoto and
 * SetViewFinderMode are the hub that every key, button and menu action goes through to redraw. Tab
 * page i of thumbnailViewer shows photo i, and blank pages pad the strip out to MaxImages. Closing
 * shuts the camera down, and Closed then disposes the photos and the preview bitmap.
 */
using System;
using System.Windows.Forms;
using log4net;
using System.Collections.Generic;
using System.Drawing;
using Evvinia.DeviceFactory.Interfaces;
using System.Drawing.Imaging;
using Evvinia.CEApp;
using Evvinia.CEApp.ProcessControl;
using Evvinia.Controls;
using Renvaren.Controls.CommonControls;
using Renvaren.Controls.OutlookControls;
using Evvinia.Resources;
using Evvinia.CEApp.HHT;
using TabPage = Renvaren.Controls.CommonControls.TabPage;

namespace Evvinia.CEApp.Forms.ImageCapture
{
    public partial class ImageCaptureForm : LayoutBaseForm
    {
        /// <summary>
        /// Result indexes of the form (as the NavigationType it closes with).
        /// </summary>
        public static class CaptureExitActions
        {
            /// <summary>
            /// Equals the NEXT navigation type, the same value NextPressed passes to Next when
            /// photos exist and EndCapture is off.
            /// </summary>
            public const int Finished = CEApp.Xml.Control.NavigationLink.NavigationType.NEXT;
        }

        private static readonly ILog Log = LogManager.GetLogger(typeof(ImageCaptureForm));

        /// <summary>
        /// True when MinRequiredImages is 0; with no photos this turns the right soft key into
        /// "Skip".
        /// </summary>
        private bool optional;
        private readonly IEvviniaCamera camera;
        private IImageCaptureParams observer;
        /// <summary>
        /// Kept in capture order, so index i matches tab page i in thumbnailViewer.
        /// </summary>
        private readonly List<Photo> photos;
        /// <summary>
        /// -1 means no photo is selected; otherwise an index into photos.
        /// </summary>
        private int selectedPhoto;
        /// <summary>
        /// Fills the empty tabs and also fixes the size of every thumbnail tab.
        /// </summary>
        private readonly Bitmap blankThumbnail;
        /// <summary>
        /// Read by RightSoftKeyAction; prevRightSoftKey holds the label last laid out, so
        /// PositionSoftKeys runs only when the label changes.
        /// </summary>
        private string rightSoftKeyText = "Next";
        private string prevRightSoftKey = "Next";
        private string viewFinderHelpText;
        private string viewFinderViewLastHelpText;
        private string imageViewHelpText;
        private string noMoreImagesHelpText;
        /// <summary>
        /// Guards AddKeyBindings, which runs on every Paint, so that each handler is attached once.
        /// </summary>
        private bool keysBound;
        private readonly int thumbnailWidth;
        private readonly int thumbnailHeight;
        /// <summary>
        /// Passed to camera.TakePhoto and to each CapturedImage; their values depend on the camera
        /// orientation.
        /// </summary>
        private readonly int photoHeight;
        private readonly int photoWidth;

        public int MaxImages { get; set; }
        public int MinRequiredImages { get; set; }
        public string MandatoryWarnText { get; set; }

        /// <summary>
        /// The current screen state; EnterPressed, BackspacePressed and the delete actions all
        /// branch on it.
        /// </summary>
        private ViewFinderMode _viewMode;
        /// <summary>
        /// Enables the Delete and Delete All menu items; it is changed only together with a
        /// PositionSoftKeys call so the menu is rebuilt.
        /// </summary>
        private bool deleteEnable { get; set; }

        /// <summary>
        /// Read from configuration in Load, with Png as the default, and attached to every
        /// CapturedImage.
        /// </summary>
        private ImageFormat AppImageFormat { get; set; }

        public ImageCaptureForm()
        {
            // Hot keys are set up later, by the SetupHotKeys call in AddKeyBindings.
            this.SkipHotKeySetUp = true;

            Log.Debug("START Constructor");

            InitializeComponent();

            camera = Hardware.Instance.Device.Camera;
            // PreInitialise runs before CameraType, CameraOrientation and ViewFinderControl are
            // read below.
            camera.PreInitialise();

            // If the camera has been selected as HW buttons we can't use it.
            // make it show both and prefer HW buttons at startup
            if (camera.CameraType == DeviceFactory.Interfaces.DeviceImager.HardwareButtons)
                camera.CameraType = DeviceFactory.Interfaces.DeviceImager.Both;

            // Portrait asks for 640 wide by 480 high; any other orientation asks for 480 wide by
            // 640 high.
            if (camera.CameraOrientation == CameraOrientation.Portrait)
            {
                photoHeight = 480;
                photoWidth = 640;
            }
            else // LandScape
            {
                photoHeight = 640;
                photoWidth = 480;
            }
            // A null view finder is skipped; otherwise it fills panelImageHost and is shown only
            // in Camera mode.
            InitialiseCameraViewFinder(camera.ViewFinderControl);

            BorderWidth = 2;

            // copy the Image position and size values we just set in the forms designer
            // to the position of the larger image which will be created later

            this.picLarge.Top = this.panelImageHost.Top;
            // picLarge and textInstructions are laid over the same area as panelImageHost, and
            // SetViewFinderMode shows only one of the three at a time.
            this.picLarge.Left = this.panelImageHost.Left;
            this.picLarge.Height = this.panelImageHost.Height;
            this.picLarge.Width = this.panelImageHost.Width;
            
            this.textInstructions.Top = this.panelImageHost.Top;
            this.textInstructions.Left = this.panelImageHost.Left;
            this.textInstructions.Height = this.panelImageHost.Height;
            this.textInstructions.Width = this.panelImageHost.Width;

            keysBound = false;
            // Backspace goes through ExtraKeyHandler to BackspacePressed, while BackKey is bound
            // to menuBack_Click in AddKeyBindings.
            EvviNiaKeyHandler keyHandler = new EvviNiaKeyHandler();
            keyHandler.Add(Keys.Back, BackspacePressed);
            ExtraKeyHandler = keyHandler;

            photos = new List<Photo>();
            selectedPhoto = -1;

            blankThumbnail = (Bitmap)Resources.MiscellaneousImages.ImageCaptureBlankThumbnail;

            // All thumbnails take the blank image's size, so photo and blank tabs stay the same
            // size.
            thumbnailWidth = blankThumbnail.Width;
            thumbnailHeight = blankThumbnail.Height;

            // Off-screen target for the Browse preview, sized to Photo.PreviewRectangle and
            // disposed in ImageCaptureForm_Closed.
            picLarge.Image = new Bitmap(Photo.PreviewRectangle.Width, Photo.PreviewRectangle.Height);

            // Key bindings are made on the first paint rather than in the constructor.
            panelUpper.Paint += Panel_Paint;
            Log.Debug("END Constructor");
        }

        // Sets the Content for the area between the header and the footer
        public override Control InitialContent
        {
            get { return this.panelUpper; }
        }

        // Sets the Menu contents
        public override SoftKey LeftSoftKeyAction
        {
            // The menu is built from LeftSoftKeyMenu.
            get { return new SoftKey("Menu", LeftSoftKeyMenu, true);}
        }

        /// <summary>
        /// Being an iterator, this reads deleteEnable each time it is enumerated, so the delete
        /// items follow the current mode.
        /// </summary>
        public IEnumerable<SoftKey> LeftSoftKeyMenu
        {
            get
            {
                yield return new SoftKey("Back", menuBack_Click, true);

                yield return new SoftKey("Delete", false, this.deleteEnable, menuDelete_Click, true);
                yield return new SoftKey("Delete All", false, this.deleteEnable, menuDeleteAll_Click, true);
            }
        }

        public override SoftKey RightSoftKeyAction
        {          
            get
            {
                // The label is read when soft keys are laid out, so rightSoftKeyText must be set
                // before PositionSoftKeys is called.
                return new SoftKey(rightSoftKeyText, menuNext_Click, true ); 
            }
        }

        private void InitialiseCameraViewFinder(Control viewFinder)
        {
            if (viewFinder != null)
            {
                panelImageHost.Controls.Add(viewFinder);
                viewFinder.Top = 0;
                viewFinder.Left = 0;
                viewFinder.Height = panelImageHost.Height;
                viewFinder.Width = panelImageHost.Width;
            }
        }

        private void ImageCaptureForm_Load(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            // A direct cast, so a ProcessObserver that does not implement IImageCaptureParams
            // throws InvalidCastException here.
            observer = (IImageCaptureParams) ProcessObserver;

            ProcessControl.LayoutBase.IScreenFooter footer = LayoutManager.GetScreenFooter(this);
            footer.LeftRight = true;
            footer.UpDownText = Translator.Text("LeftRightText");

            IScreenHeader header = LayoutManager.GetScreenHeader(this);
            header.Text = "CAPTURE PHOTOGRAPH";

            ConfigurationLoader configLoader = new ConfigurationLoader("ImageCapture");
            // Falls back to 1 image when the setting is absent.
            MaxImages = configLoader.IntConfigValue("MaxImages", 1);
            MinRequiredImages = observer.MinRequiredImages;
            MandatoryWarnText = observer.MandatoryWarnText;
            AppImageFormat = configLoader.ImageFormatValue("ImageFormat", ImageFormat.Png);

            // Must follow the MaxImages read, because it adds one blank tab per allowed image.
            PopulateBlankThumbnails();

            ProcessObserver.Loading(this);
            
            optional = MinRequiredImages == 0;

            textInstructions.Text = observer.Instructions;
            // Each text has a built-in default that is used when no translation exists.
            viewFinderHelpText = Translator.Translate("ViewFinderHelpText", "   ENT  take photo");
            viewFinderViewLastHelpText = Translator.Translate("viewFinderViewLastHelpText", "   ENT  take photo     BKSP view last");
            imageViewHelpText = Translator.Translate("ImageViewHelpText", "   ENT  enable camera  BKSP delete");
            noMoreImagesHelpText = Translator.Translate("noMoreImagesHelpText", "                       BKSP delete");

            Cursor.Current = Cursors.Default;

            // In end-capture mode the end label replaces the arrows and the thumbnail strip until
            // the first photo is taken.
            if (observer.EndCapture)
            {
                endInstructionsLabel.Text = observer.EndInstructions;
                ShowEndUpperInstructions(true);
            }

            // Both is mapped to Browse by SetInitialViewFinderMode.
            SetInitialViewFinderMode(camera.ShowCameraType);
        }

        private void PopulateBlankThumbnails()
        {
            // For some reason we have to clear the TabControl and start from scratch.
            thumbnailViewer.TabPages.Clear();
            
            // One blank tab per allowed image; a MaxImages of 0 or less leaves the strip empty.
            for (int i = 1; i <= MaxImages; i++)
            {
                AddBlankThumbnailAtEnd();
            }
        }

        private void Panel_Paint(object sender, PaintEventArgs e)
        {
            // Have to do key binding this way to get around Rescos absolutely awful implementation.
            AddKeyBindings();
        }

        private void Warn(string text)
        {
            MessagePanel.ShowOK(text);
        }

        private bool Ask(string questionId, string defaultText)
        {
            const MessageBoxIcon icon = MessageBoxIcon.Question;
            string message = Translator.Translate(questionId,defaultText);
            DialogResult result = MessagePanel.ShowYesNo(icon, message);
            // Only an explicit Yes counts as consent.
            return result == DialogResult.Yes;
        }

        private void AddKeyBindings()
        {
            if (!keysBound)
            {
                RightKey += RightPressed;
                LeftKey += LeftPressed;
                EnterKey += EnterPressed;
                BackKey += menuBack_Click;
                SetupHotKeys();

                keysBound = true;
            }
        }

        private void RightPressed(object sender, EventArgs e)
        {
            // Moves one step right, clamped to the last photo; with 3 photos and 2 selected,
            // Min(2, 3) is 2 and SelectPhoto returns with no change.
            int count = photos.Count;

            if (photos.Count > 0)
            {
                SelectPhoto(Math.Min(count - 1, selectedPhoto + 1));
            }
        }

        private void LeftPressed(object sender, EventArgs e)
        {
            int count = photos.Count;
            if (count > 0)
            {
                // Clamped at the first photo; with no selection, Max(0, -2) selects photo 0.
                SelectPhoto(Math.Max(0, selectedPhoto - 1));
            }
        }

        private void EnterPressed(object sender, EventArgs e)
        {
            // None ignores Enter, Camera takes a photo, and Browse goes back to the camera unless
            // MaxImages is already reached, when a warning sound plays instead.
            switch (_viewMode)
            {
                case ViewFinderMode.None :
                    return;
                case ViewFinderMode.Camera:
                    TakePhoto();
                    break;
                case ViewFinderMode.Browse:
                    if (photos.Count >= MaxImages)
                    {
                        AppSounds.MinorWarning.Emit();
                    } else
                    {
                        SetViewFinderMode(camera.ShowCameraType);
                    }
                    break;
            }
        }

        private void BackspacePressed(object sender, KeyEventArgs e)
        {
            Log.Debug("START BackspacePressed");

            // Camera mode switches back to the photos; Browse mode deletes the selected one. Other
            // modes ignore the key.
            switch (_viewMode)
            {
                case ViewFinderMode.Camera:
                    SetViewFinderMode(ViewFinderMode.Browse);
                    break;
                case ViewFinderMode.Browse:
                    DeletePressed();
                    break;
            }

            Log.Debug("END BackspacePressed");
        }

        private void DeletePressed()
        {
            Log.Debug("START DeletePressed");

            switch (_viewMode)
            {
                case ViewFinderMode.Browse:
                {
                    // A selection is needed; unlike Delete All there is no confirmation, only a
                    // sound after the delete.
                    if (photos.Count > 0 && selectedPhoto >= 0)
                    {
                        DeletePhoto(selectedPhoto);
                        AppSounds.MinorWarning.Emit();
                    }
                    break;
                }

                default:
                    break;
            }
            Log.Debug("END DeletePressed");
        }

        private void DeleteAllPressed()
        {

            switch (_viewMode)
            {
                case ViewFinderMode.Browse:
                {
                    // The && short-circuits, so the question is not asked when there are no
                    // photos.
                    if (photos.Count > 0 && Ask("DeleteAllPhotosQues", "This will delete all of these photos. Do you wish to continue?"))
                    {
                        DeleteAllPhotos();
                    }
                    break;
                }
                default:
                    break;
            }            
        }

        private void TakePhoto()
        {
            Log.Debug("START TakePhoto");
            Photo photo = null;
            try
            {
                // Any camera exception is logged and swallowed; photo stays null and nothing is
                // added.
                photo = camera.TakePhoto(photoWidth, photoHeight);
            }catch (Exception e)
            {
                Log.Debug(e.Message);
            }

            if (photo != null)
            {
                // The first photo hides the end instructions so that the thumbnail strip shows.
                if (observer.EndCapture)
                {
                    if (endInstructionsLabel.Visible)
                    {
                        ShowEndUpperInstructions(false);
                    }
                }
                AppSounds.Camera.Emit();
                photos.Add(photo);
                // The tab at the new index takes the photo's thumbnail; with 2 photos already, the
                // third goes to tab 2. SelectPhoto then shows it in Browse mode.
                ChangeThumbnail(photo, photos.Count - 1);
                SelectPhoto(photos.Count - 1);
            }

            Log.Debug("END TakePhoto");
        }

        private void ShowEndUpperInstructions(bool show)
        {
            // The end label and the thumbnail strip with its arrows are mutually exclusive.
            imgButtonRight.Visible = !show;
            imgButtonLeft.Visible = !show;
            thumbnailViewer.Visible = !show;
            endInstructionsLabel.Visible = show;
        }

        private void DeletePhoto(int selected)
        {
            Log.Debug("START DeletePhoto");
            // Removing the tab and appending a blank one keeps the tab count unchanged and shifts
            // later thumbnails left in step with the photos list.
            thumbnailViewer.TabPages.RemoveAt(selected);
            AddBlankThumbnailAtEnd();
            photos[selected].Dispose();
            photos.RemoveAt(selected);
            // Selects the previous photo; deleting index 0 passes -1, which SelectPhoto turns into
            // 0 when photos remain, or into camera mode when none do.
            SelectPhoto(selected - 1);

            if (observer.EndCapture && photos.Count == 0)
            {
                ShowEndUpperInstructions(true);
            }
            Log.Debug("END DeletePhoto");
        }

        private void DeleteAllPhotos()
        {
            Log.Debug("START DeleteAllPhotos");
            
            // The strip is reset and the photos disposed before SelectPhoto(-1), so the selection
            // finds an empty list and falls back to the camera type.
            PopulateBlankThumbnails();
            DisposeOfAllPhotos();
            SelectPhoto(-1);

            if (observer.EndCapture)
            {
                ShowEndUpperInstructions(true);
            }
            Log.Debug("END DeleteAllPhotos");
        }

        private void DisposeOfAllPhotos()
        {
            Log.Debug("START DisposeOfAllPhotos");
            // Dispose of the images.
            foreach (Photo photo in photos)
            {
                photo.Dispose();
            }
            photos.Clear();
            Log.Debug("END DisposeOfAllPhotos");
        }

        private void SetInitialViewFinderMode(ViewFinderMode mode)
        {
            switch (mode)
            {
                case ViewFinderMode.Both:
                    // Prefer HW buttons to SW camera (because it's in Dual shown mode)
                    SetViewFinderMode(ViewFinderMode.Browse);
                    break;
                default:
                    SetViewFinderMode(mode);
                    break;
            }
        }

        private void SetViewFinderMode(ViewFinderMode mode)
        {
            // "Skip" only when photos are optional and none are taken; for example
            // MinRequiredImages 0 with an empty list gives "Skip".
            rightSoftKeyText = optional && photos.Count == 0 ? "Skip" : "Next";

            if (prevRightSoftKey != rightSoftKeyText)
            {
                LayoutManager.PositionSoftKeys(this);
                prevRightSoftKey = rightSoftKeyText;
            }

            // The label is updated even for None, which returns right after.
            _viewMode = mode;
            switch (_viewMode)
            {
                case ViewFinderMode.None :
                    return;
                case ViewFinderMode.Browse:
                {
                    bool imageExists = photos.Count > 0;

                    TopMost = true;

                    panelImageHost.Visible = false;
                    // The instructions show while there are no photos, and the large preview once
                    // there are.
                    textInstructions.Visible = !imageExists;
                    picLarge.Visible = imageExists;

                    if (deleteEnable != imageExists)
                    {
                        deleteEnable = imageExists;
                        LayoutManager.PositionSoftKeys(this);
                    }

                    // At exactly MaxImages the help text drops the option to enable the camera,
                    // matching the block in EnterPressed.
                    LayoutManager.GetScreenFooter(this).HelpText = photos.Count == MaxImages ? noMoreImagesHelpText : imageViewHelpText;
                    
                    // The preview is drawn only for a valid selection; otherwise picLarge keeps
                    // its last content.
                    if (selectedPhoto >= 0 && selectedPhoto < photos.Count)
                    {
                        picLarge.Invalidate();
                        using (Graphics gfx = Graphics.FromImage(picLarge.Image))
                        {
                            gfx.Clear(Color.Beige);
                            // The HDC taken here is released in the finally block below, even if
                            // Draw throws.
                            IntPtr ptr = gfx.GetHdc();

                            // Find returns the first photo still holding a preview, and that
                            // preview is released before the selected photo's preview is
                            // generated.
                            Photo badPhoto = photos.Find(ph => (ph.PreviewImage != null));

                            if (badPhoto != null)
                            {
                                badPhoto.DisposePreview();
                            }
    
                            photos[selectedPhoto].GeneratePreview();

                            int newWidth = Photo.PreviewRectangle.Width;
                            int newHeight = Photo.PreviewRectangle.Height;

                            Photo photo = photos[selectedPhoto];

                            // Fits the photo into the preview area while keeping its aspect ratio;
                            // for a 480x640 photo in an area of 200 by 150, newWidth = 150*480/640
                            // = 112.
                            if (photo.Height > photo.Width)
                            {
                                newWidth = (newHeight*photo.Width)/photo.Height;
                            }
                            else
                            {
                                newHeight = (newWidth*photo.Height)/photo.Width;
                            }

                            // Centres the image; in that example left = (200-112)/2 = 44 and top =
                            // 0.
                            int left = (Photo.PreviewRectangle.Width - newWidth)/2;
                            int top = (Photo.PreviewRectangle.Height - newHeight)/2;

                            // RECT takes right and bottom edges, so width and height are added to
                            // the origin.
                            RECT outputRectangle = new RECT(left, top, left + newWidth, top + newHeight);

                            try
                            {
                             photos[selectedPhoto].PreviewImage.Draw(ptr, ref outputRectangle, IntPtr.Zero);
                            }
                            catch (Exception ex)
                            {
                                // A failed draw is only logged, leaving the cleared beige
                                // background.
                                Log.Warn("Error updating photo image",ex);
                            }
                            finally
                            {
                                gfx.ReleaseHdc(ptr);
                            }
                        }

                        // Invalidated again after drawing so the control repaints with the new
                        // bitmap content.
                        picLarge.Invalidate();               
                    }

                    break;
                }
                case ViewFinderMode.Camera:
                {
                    panelImageHost.Visible = true;
                    picLarge.Visible = false;
                    textInstructions.Visible = false;

                    // With photos present, the help also offers BKSP to return to viewing them.
                    LayoutManager.GetScreenFooter(this).HelpText = photos.Count == 0 ? viewFinderHelpText : viewFinderViewLastHelpText;
                    
                    if (deleteEnable)
                    {
                        deleteEnable = false;
                        LayoutManager.PositionSoftKeys(this);
                    }

                    // Enables the camera only when it is not already on.
                    if (!camera.Enabled)
                    {
                        camera.Enabled = true;
                    }
                    break;
                }

                case ViewFinderMode.SingleCapture:
                {
                    // TopMost is dropped while the photo is taken and restored afterwards.
                    TopMost = false;
                    panelImageHost.Visible = false;
                    picLarge.Visible = false;
                    camera.Enabled = true;
                    TakePhoto();
                    TopMost = true;
                    // Shows Browse even when TakePhoto got no photo and so selected nothing.
                    SetViewFinderMode(ViewFinderMode.Browse);
                    break;
                }                
            }
        }

        private void AddBlankThumbnailAtEnd()
        {
            // A custom-size item with the blank image, stretched to the shared thumbnail size.
            TabPage newTabPage = new TabPage
                                     {
                                         BackColor = Program.ThemeColours.ThemeStandardBaseColour,
                                         Location = new Point(0, 0), 
                                         Size = new Size(0, 0), 
                                         TabItem =
                                             {
                                                 CustomSize = new Size(thumbnailWidth, thumbnailHeight),
                                                 ImageDefault = blankThumbnail,
                                                 ItemSizeType = ToolbarItemSizeType.Custom,
                                                 StretchImage = true
                                             }
                                     };
            thumbnailViewer.TabPages.Add(newTabPage);
        }

        private void ChangeThumbnail(Photo photo, int idx)
        {
            Log.DebugFormat("START ChangeThumbnail {0}/{1}", idx, MaxImages);
            // idx must be an existing tab, which holds while photos do not outnumber the blank
            // tabs.
            TabPage newTabPage = thumbnailViewer.TabPages[idx];
            newTabPage.TabItem.ImageDefault = photo.Thumbnail;
            Log.Debug("START ChangeThumbnail");
        }

        private void SelectPhoto(int newSelection)
        {
            // Ignores indexes past the last photo and reselecting the current one.
            if (newSelection >= photos.Count || newSelection == selectedPhoto)
            {
                return;
            }
            Log.DebugFormat("START SelectPhoto {0}", newSelection);
            // Puts the normal thumbnail back on the previously selected tab.
            if (selectedPhoto > -1 && selectedPhoto < photos.Count)
            {
                thumbnailViewer.TabPages[selectedPhoto].TabItem.ImageDefault = photos[selectedPhoto].Thumbnail;
            }
            
            selectedPhoto = newSelection;

            // -1 with photos present selects the first photo.
            if (selectedPhoto == -1 && photos.Count > 0)
            {
                selectedPhoto = 0;
            }

            if (selectedPhoto > -1 && selectedPhoto < photos.Count)
            {
                // The pressed image marks the selection, and SelectedIndex keeps the tab control
                // in step.
                thumbnailViewer.TabPages[selectedPhoto].TabItem.ImageDefault = photos[selectedPhoto].ThumbnailPressed;
                thumbnailViewer.SelectedIndex = selectedPhoto;
            }

            // Every selection change redraws; no selection goes to the camera's mode, any
            // selection to Browse.
            SetViewFinderMode(selectedPhoto == -1 ? camera.ShowCameraType : ViewFinderMode.Browse);
            Log.Debug("END SelectPhoto");
        }

        private void menuDelete_Click(object sender, EventArgs e)
        {
            DeletePressed();
        }

        private void menuDeleteAll_Click(object sender, EventArgs e)
        {
            DeleteAllPressed();
        }

        private void menuBack_Click(object sender, EventArgs e)
        {
            // Back leaves the form at once, with no check on captured photos.
            Next(CEApp.Xml.Control.NavigationLink.NavigationType.BACK);
        }

        private void imgButtonLeft_Click(object sender, EventArgs e)
        {
            // The arrow buttons reuse the key handlers; the sender and args are not used.
            LeftPressed(null, null);
        }

        private void imgButtonRight_Click(object sender, EventArgs e)
        {
            RightPressed(null, null);
        }

        private void menuNext_Click(object sender, EventArgs e)
        {
            NextPressed();
        }

        private void NextPressed()
        {
            if (photos.Count < MinRequiredImages)
            {
                // We don't have the required number of photos.                
                // throw up a warning and stay on the current page.
                if (MinRequiredImages > 0)
                {
                    // Stays on the page; nothing is handed to the observer.
                    Warn(MandatoryWarnText);
                }
                else
                {
                    // Handled the same as the empty case below: images set to null, then URL with
                    // end capture, otherwise SKIP.
                    observer.Images = null;
                    if (observer.EndCapture)
                    {
                        Next(CEApp.Xml.Control.NavigationLink.NavigationType.URL);
                    }
                    else
                    {
                        Next(CEApp.Xml.Control.NavigationLink.NavigationType.SKIP);
                    }
                }
            }
            else if (photos.Count == 0)
            {
                // No photos and none required: the observer gets null images rather than an empty
                // list.
                observer.Images = null;

                if (observer.EndCapture)
                {
                    Next(CEApp.Xml.Control.NavigationLink.NavigationType.URL);
                }
                else
                {
                    Next(CEApp.Xml.Control.NavigationLink.NavigationType.SKIP);
                }
            }
            else
            {
                // Get photos.
                observer.Images = new List<CapturedImage>();

                foreach (Photo photo in photos)
                {
                    // Each photo's bytes are wrapped with the configured format and the requested
                    // dimensions, in capture order.
                    observer.Images.Add(new CapturedImage(photo.ImageBytes, AppImageFormat, photoHeight, photoWidth));
                }

                if (!observer.EndCapture)
                {
                    // Without end capture the form moves on with NEXT; with it, URL is used.
                    Next(CEApp.Xml.Control.NavigationLink.NavigationType.NEXT);
                }
                else
                {
                    Next(CEApp.Xml.Control.NavigationLink.NavigationType.URL);
                }
            }
        }

        private void ShutdownCamera()
        {
            Log.Debug("ShutdownCamera");
            // The camera is disabled before it is disposed.
            camera.Enabled = false;
            camera.Dispose();
        }

        private void thumbnailViewer_SelectedIndexChanging(object sender, SelectionChaningEventArgs e)
        {
            Log.DebugFormat("Selecting: {0}", e.NewIndex);
            // Blocks selecting a blank tab past the last captured photo.
            if (e.NewIndex >= photos.Count)
            {
               Log.Debug("Cancelling selection");
                e.Cancel = true;
            }
        }

        private void thumbnailViewer_SelectedIndexChanged(object sender, EventArgs e)
        {
            Log.DebugFormat("Selected: {0}", thumbnailViewer.SelectedIndex);
            // Does nothing when SelectedIndex already matches selectedPhoto, as it does right
            // after SelectPhoto sets it.
            if (thumbnailViewer.SelectedIndex >= 0 && thumbnailViewer.SelectedIndex != selectedPhoto)
            {
                SelectPhoto(thumbnailViewer.SelectedIndex);
            }
        }

        private void ImageCaptureForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            Log.Debug("ImageCaptureForm_Closing");              
            // The camera is shut down at Closing, before Closed disposes the photos.
            ShutdownCamera();
        }

        private void ImageCaptureForm_Closed(object sender, EventArgs e)
        {
            DisposeOfAllPhotos();
            // Releases the preview bitmap created in the constructor.
            picLarge.Image.Dispose();
        }

        private void textInstructions_GotFocus(object sender, EventArgs e)
        {
            // Sends focus to the thumbnail strip so that the instructions box never keeps it.
            thumbnailViewer.Focus();
        }

        protected override void Dispose(bool disposing)
        {
            Log.Debug("CAMERA: Disposing ImageCapture Form");
            // Only designer components are disposed here; the camera and the photos are released
            // by the close handlers.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
