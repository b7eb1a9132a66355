/*
 * Shows a job-process screen that lists extra task rows from a summary list the caller supplies.
 * The caller sets DataCollection before the form loads, because the Load handler reads it once to
 * bind the list. Load then sets the header title and help text, reports to the process observer,
 * routes Enter to HandleKey and registers the simple back handling. As the list validates each
 * row, it picks that row's template from the bound SummaryElement. Dispose unbinds the list and
 * drops the collection reference.
 */
using System;
using System.Windows.Forms;
using Evvinia.CEApp.ProcessControl;
using Renvaren.Controls.AdvancedList;

namespace Evvinia.CEApp.Processes
{
    public class AdditionalTaskInfo : JobProcessForm
    {
        private System.ComponentModel.IContainer components;

        private AdvancedList lstAdditionalTaskItems;

        /// <summary>
        /// Read only by the Load handler, so a collection assigned after Load is not bound to the
        /// list.
        /// </summary>
        private Forms.SummaryBindingList _dataCollection;
        public Forms.SummaryBindingList DataCollection {
            get { return _dataCollection; }
            set { _dataCollection = value; }
        }
        
        public AdditionalTaskInfo()
        {
            InitializeComponent();
            components = new System.ComponentModel.Container();
        }

        private void AdditionalTaskInfoLoad(object sender, EventArgs e)
        {
            // All runtime setup is skipped in the designer, so the list stays empty and no
            // handlers are hooked there.
            if(!Evvinia.NativeMethods.Environment.DesignTime)
            {
                Cursor.Current = Cursors.WaitCursor;

                // Display a screen title
                LayoutBaseForm.LayoutManager.GetScreenHeader(this).Text = "TASK INFORMATION";

                // Display the onscreen help text
                LayoutBaseForm.LayoutManager.GetScreenFooter(this).HelpText = Translator.Text("HelpText");

                ProcessObserver.Loading(this);

                lstAdditionalTaskItems.GradientBackColor = Program.ThemeColours.JSScreensBGGradient;

                // Enter is passed to the base key handling as Keys.Enter, not handled here.
                this.EnterKey += EnterHandler;

                // With no collection the list stays empty, but the rest of the screen still loads
                // normally.
                if (DataCollection != null)
                {
                    lstAdditionalTaskItems.DataSource = DataCollection;  
                }

                RegisterSimpleBack();

                // Restore the cursor
                Cursor.Current = Cursors.Default;
            }
        }

        private void EnterHandler(object sender, EventArgs e)
        {
            HandleKey(Keys.Enter);
        }
        
        void OnValidateData(object sender, Renvaren.Controls.AdvancedList.ValidateDataArgs e)
        {                        
            // Each row is taken to be a BoundRow wrapping a SummaryElement, which is the data the
            // template choice is based on.
            Forms.SummaryElement se = (e.DataRow as BoundRow).Data as Forms.SummaryElement;
            // Both indexes get the same value, so a row uses one template whether or not it is
            // active; no image list is passed, unlike the job summary screen.
            e.DataRow.ActiveTemplateIndex = e.DataRow.TemplateIndex = Evvinia.Controls.MNAdvancedListEx.GetTemplateIndex(this.lstAdditionalTaskItems, se, null);
        }

        protected override void Dispose( bool disposing )
        {
            if(disposing)
            {
                if(components != null)
                {
                    components.Dispose();                    
                }

                // Unbinds the list before the base dispose, so the list no longer holds the
                // collection while it is torn down.
                if(disposing)
                {
                    if(lstAdditionalTaskItems != null)
                    {
                        if(lstAdditionalTaskItems.DataSource != null )
                        {
                            this.lstAdditionalTaskItems.DataSource = null;
                        }
                    }                    
                }

                if (disposing)
                {
                    if (DataCollection != null)
                    {
                        DataCollection = null;
                    }
                }
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lstAdditionalTaskItems = new Renvaren.Controls.AdvancedList.AdvancedList();

            this.SuspendLayout();

            ((System.Collections.CollectionBase)(this.lstAdditionalTaskItems.DataRows)).Clear();
            this.lstAdditionalTaskItems.FocusOnClick = true;
            this.lstAdditionalTaskItems.GradientBackColor = new Renvaren.Controls.AdvancedList.GradientColor(System.Drawing.Color.White, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.SystemColors.Highlight, Renvaren.Controls.AdvancedList.FillDirection.Horizontal);
            this.lstAdditionalTaskItems.GridColor = System.Drawing.Color.Transparent;
            this.lstAdditionalTaskItems.GridLines = false;
            this.lstAdditionalTaskItems.KeyNavigation = true;
            this.lstAdditionalTaskItems.Location = new System.Drawing.Point(2, 29);
            this.lstAdditionalTaskItems.Name = "lstAdditionalTaskItems";
            this.lstAdditionalTaskItems.ShowScrollbar = false;
            this.lstAdditionalTaskItems.Size = new System.Drawing.Size(236, 218);
            this.lstAdditionalTaskItems.TabIndex = 1;
            this.lstAdditionalTaskItems.TouchScrolling = true;

            this.lstAdditionalTaskItems.ValidateData += new Renvaren.Controls.AdvancedList.ValidateDataEventHandler(this.OnValidateData);

            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.lstAdditionalTaskItems);
            this.Load += new System.EventHandler(this.AdditionalTaskInfoLoad);
            this.Name = "AdditionalTaskInfo"; 
            this.Text = "";          
            
            this.Controls.SetChildIndex(this.lstAdditionalTaskItems, 0);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
