/*
 * Shows the job summary as a templated list with arrow buttons in the screen header. Left/Right
 * keys and the arrow buttons both step the job workflow through JobController.Previous and Next.
 * F1 asks for satellite navigation and F2 opens the phone dialler. Tapping a row's location or
 * contact image does the same as these keys. The caller must set DataCollection before Load, which
 * binds it through a BindingSource. The images used by row templates are added to imageList during
 * Load. Dispose unbinds the list and binding source before the component container is disposed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Evvinia.CEApp.ProcessControl;
using Evvinia.Utils;

namespace Evvinia.CEApp.Forms
{
    public class JobSummaryForm : JobProcessForm 
    {
        private System.ComponentModel.IContainer components;        

        private Renvaren.Controls.OutlookControls.ImageButton imgButtonLeft;
        private Renvaren.Controls.OutlookControls.ImageButton imgButtonRight;

        private Renvaren.Controls.AdvancedList.AdvancedList lstSummaryItems;

        private System.Windows.Forms.ImageList imageList;

        /// <summary>
        /// Read once in Load; changing it afterwards does not rebind the list.
        /// </summary>
        private SummaryBindingList _dataCollection;
        public SummaryBindingList DataCollection {
            get { return _dataCollection; }
            set { _dataCollection = value; }
        }

        /// <summary>
        /// The list binds to this source, not to the collection directly, so both links are cleared
        /// in Dispose.
        /// </summary>
        private System.Windows.Forms.BindingSource bindingSource = new BindingSource();

        public JobSummaryForm()
        {
            // Required for Windows Form Designer support
            this.InitializeComponent();

            // The image list is added to the container so that disposing the container also
            // disposes it.
            components = new System.ComponentModel.Container();
            this.components.Add(imageList);

            // The buttons are scaled here because they come from InitializeComponent at their
            // 25x25 designer size.
            this.imgButtonLeft.Scale(Evvinia.Utils.Scale.Factor);
            this.imgButtonRight.Scale(Evvinia.Utils.Scale.Factor);

            this.imgButtonLeft.BackColor = Program.ThemeColours.ScreenHeaderBG;
            this.imgButtonRight.BackColor = Program.ThemeColours.ScreenHeaderBG;

            // The arrows live in the screen header panel, not in this form's own controls, so
            // their designer locations (4,2) and (211,2) are relative to that panel.
            LayoutManager.GetScreenHeaderPanel(this).Controls.Add(this.imgButtonLeft); 
            LayoutManager.GetScreenHeaderPanel(this).Controls.Add(this.imgButtonRight);
        }

        public override Control InitialContent 
        {
            get { return this.lstSummaryItems; }
        }
        
        private void JobSummaryForm_Load(object sender, EventArgs e)
        {
            if(!Evvinia.NativeMethods.Environment.DesignTime)
            {
                Cursor.Current = Cursors.WaitCursor;
                // F1 and F2 go through an extra key handler, separate from the Left/Right/Enter
                // events hooked below.
                Evvinia.Controls.Keyboard.BreakableKeyHandler breakableKeyHandler =
                    new Evvinia.Controls.Keyboard.BreakableKeyHandler();
                breakableKeyHandler.Add(Keys.F1, RequestNavigation);
                breakableKeyHandler.Add(Keys.F2, RequestPhoneList);
                ExtraKeyHandler = breakableKeyHandler;

                // The footer shows a left/right hint instead of help text, matching the arrow
                // navigation.
                LayoutBase.IScreenFooter sf = LayoutManager.GetScreenFooter(this);
                sf.ShowHelp = false;
                sf.LeftRight = true;
                sf.LeftRightText = Translator.Text("LeftRightText");
                 
                // Display a screen title
                LayoutManager.GetScreenHeader(this).Text = "JOB SUMMARY";

                ProcessObserver.Loading(this);

                // Load the summary items
                lstSummaryItems.GridLines = false;

                lstSummaryItems.GradientBackColor = Program.ThemeColours.JSScreensBGGradient;

                if(DataCollection != null)
                {
                    this.bindingSource.DataSource = DataCollection;
                    lstSummaryItems.DataSource = bindingSource;
                }

                RightKey += RightPressed;
                LeftKey += LeftPressed;

                this.EnterKey += EnterHandler;

                RegisterPausingBack();

                Cursor.Current = Cursors.Default;


                // The images are added in this order, so SatNav is index 0 and Phone is index 1 in
                // the list passed to the row template lookup.
                Logging.ElapsedTimer.TimeIfDebug("Loading Images", delegate
                                                                        {
                                                                            imageList.Images.Add(Evvinia.Resources.MenuIcons.SatNav);
                                                                            imageList.Images.Add(Evvinia.Resources.MenuIcons.Phone);
                                                                        });
            }
        }

         /// <summary>
         /// Marks Enter as handled when it arrives as a key event, so Enter does nothing further on
         /// this screen; other event args are ignored.
         /// </summary>
         private static void EnterHandler(Object sender, EventArgs e)
        {
            if (e is KeyEventArgs)
            {
                KeyEventArgs ke = (KeyEventArgs) e;
                ke.Handled = true;
            }
        }


        /// <summary>
        /// The controller decides the next step; the form only hands that result to Next.
        /// </summary>
        private void ShowNextStep()
        {
            this.Next(JobController.Next());
        }

        private void ShowPreviousStep()
        {
            this.Next(JobController.Previous());
        }

        private void RightPressed(object sender, EventArgs e)
        {
            ShowNextStep();
        }

        private void LeftPressed(object sender, EventArgs e)
        {
            ShowPreviousStep();
        }

        private void imgButtonRight_Click(object sender, EventArgs e)
        {
            ShowNextStep();
        }

        private void imgButtonLeft_Click(object sender, EventArgs e)
        {
            ShowPreviousStep();
        }


        void lstSummaryItems_ValidateData(object sender, Renvaren.Controls.AdvancedList.ValidateDataArgs e)
        {
            
            SummaryElement se = (e.DataRow as Renvaren.Controls.AdvancedList.BoundRow).Data as SummaryElement;
            // Same template choice as the additional task screen, but with imageList supplied so
            // templates can show the navigation and phone icons.
            e.DataRow.ActiveTemplateIndex = e.DataRow.TemplateIndex = Evvinia.Controls.MNAdvancedListEx.GetTemplateIndex(this.lstSummaryItems, se, this.imageList);
        }

        /// <summary>
        /// Does nothing unless sat nav is installed; the arguments are unused, so the cell click
        /// handler passes nulls.
        /// </summary>
        private void RequestNavigation(object sender, KeyEventArgs e)
        {
            if ( SatNavHAL.SatNav.Instance.IsInstalled)
            {
                Next(Processes.WorkflowResult_IDs.SATNAV_LAUNCH);
            }
        }

        private void RequestPhoneList(object sender, KeyEventArgs e)
        {
            // The wait cursor is shown only while the dialler call runs.
            if(PhoneKeyIsEnabled)
            {
                ShowWaitCursor = true;
                EPODGlobals.ShowPhoneDialler(this, false);
                ShowWaitCursor = false;
            }
        }

        private void OnRightkeyDown(object sender, KeyEventArgs e)
        {
            // Stops the right arrow button from handling key presses itself.
            e.Handled = true;
        }

        private void lstSummaryItems_CellClick(object sender, Renvaren.Controls.AdvancedList.CellEventArgs e)
        {
            // Only the two image cells react to a tap; clicks on other cells are ignored.
            if (e.Cell.Name == "LocationImage")
            {
                RequestNavigation(null, null);
            }
            else if (e.Cell.Name == "ContactImage")
            {
                RequestPhoneList(null, null);
            }
        }
        #region Form Methods

        protected override void Dispose( bool disposing )
        {
            if(disposing)
            {
                // All the unbinding below runs only when the container exists. The constructor
                // always creates it, so the cleanup is skipped only if construction failed before
                // that point.
                if(components != null)
                {
                    if (lstSummaryItems != null)
                    {
                        // The list is unbound first, then the binding source, so the list never
                        // points at a source that has lost its data.
                        if (this.lstSummaryItems.DataSource != null)
                        {
                            this.lstSummaryItems.DataSource = null;
                        }

                        if (bindingSource != null && bindingSource.DataSource != null)
                        {
                            bindingSource.DataSource = null;
                        }

                        this.lstSummaryItems.DataBindings.Clear();
                        this.DataBindings.Clear();
                    }

                    if (imageList != null)
                    {
                        // The images are cleared before the container disposes the image list.
                        imageList.Images.Clear();
                    }
                    components.Dispose();                    

                }
            }
            base.Dispose( disposing );
        }
        #endregion

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters")]
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(JobSummaryForm));
            this.imgButtonLeft = new Renvaren.Controls.OutlookControls.ImageButton();
            this.imgButtonRight = new Renvaren.Controls.OutlookControls.ImageButton();
            this.lstSummaryItems = new Renvaren.Controls.AdvancedList.AdvancedList();
            this.imageList = new System.Windows.Forms.ImageList();
            ((System.ComponentModel.ISupportInitialize)(this.imgButtonLeft)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgButtonRight)).BeginInit();
            this.SuspendLayout();
            // 
            // imgButtonLeft
            // 
            this.imgButtonLeft.FocusedBorderColor = System.Drawing.Color.Transparent;
            this.imgButtonLeft.ImageDefault = ((System.Drawing.Image)(resources.GetObject("imgButtonLeft.ImageDefault")));
            this.imgButtonLeft.Location = new System.Drawing.Point(4, 2);
            this.imgButtonLeft.Name = "imgButtonLeft";
            this.imgButtonLeft.PressedBackColor = System.Drawing.Color.Transparent;
            this.imgButtonLeft.PressedBorderColor = System.Drawing.SystemColors.ActiveCaption;
            this.imgButtonLeft.Size = new System.Drawing.Size(25, 25);
            this.imgButtonLeft.StretchImage = true;
            this.imgButtonLeft.TabIndex = 14;
            this.imgButtonLeft.Click += new System.EventHandler(this.imgButtonLeft_Click);
            // 
            // imgButtonRight
            // 
            this.imgButtonRight.FocusedBorderColor = System.Drawing.Color.Transparent;
            this.imgButtonRight.ImageDefault = ((System.Drawing.Image)(resources.GetObject("imgButtonRight.ImageDefault")));
            this.imgButtonRight.Location = new System.Drawing.Point(211, 2);
            this.imgButtonRight.Name = "imgButtonRight";
            this.imgButtonRight.PressedBackColor = System.Drawing.Color.Transparent;
            this.imgButtonRight.PressedBorderColor = System.Drawing.SystemColors.ActiveCaption;
            this.imgButtonRight.Size = new System.Drawing.Size(25, 25);
            this.imgButtonRight.StretchImage = true;
            this.imgButtonRight.TabIndex = 13;
            this.imgButtonRight.Click += new System.EventHandler(this.imgButtonRight_Click);
            this.imgButtonRight.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnRightkeyDown);
            // 
            // lstSummaryItems
            // 
            this.lstSummaryItems.ToolTipType = Renvaren.Controls.AdvancedList.ToolTipType.Item;
            ((System.Collections.CollectionBase)(this.lstSummaryItems.DataRows)).Clear();
            this.lstSummaryItems.FocusOnClick = true;
            this.lstSummaryItems.GradientBackColor = new Renvaren.Controls.AdvancedList.GradientColor(System.Drawing.Color.White, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.SystemColors.Highlight, Renvaren.Controls.AdvancedList.FillDirection.Horizontal);
            this.lstSummaryItems.GridColor = System.Drawing.Color.Transparent;
            this.lstSummaryItems.KeyNavigation = true;
            this.lstSummaryItems.Location = new System.Drawing.Point(2, 29);
            this.lstSummaryItems.Name = "lstSummaryItems";
            this.lstSummaryItems.ScrollbarOverlap = false;
            this.lstSummaryItems.SelectedTemplateIndex = 3;
            this.lstSummaryItems.ShowScrollbar = false;
            this.lstSummaryItems.Size = new System.Drawing.Size(236, 218);
            this.lstSummaryItems.TabIndex = 3;
            this.lstSummaryItems.TouchScrolling = true;
            this.lstSummaryItems.ValidateData += new Renvaren.Controls.AdvancedList.ValidateDataEventHandler(this.lstSummaryItems_ValidateData);
            this.lstSummaryItems.CellClick += new Renvaren.Controls.AdvancedList.CellEventHandler(this.lstSummaryItems_CellClick);
            // 
            // imageList
            // 
            this.imageList.ImageSize = new System.Drawing.Size(58, 64);
            // 
            // JobSummaryForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.lstSummaryItems);
            this.Name = "JobSummaryForm";
            this.Load += new System.EventHandler(this.JobSummaryForm_Load);
            this.Controls.SetChildIndex(this.lstSummaryItems, 0);
            ((System.ComponentModel.ISupportInitialize)(this.imgButtonLeft)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgButtonRight)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
