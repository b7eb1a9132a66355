/*
 * Reject job page. The caller sets DataCollection before the form loads. Load, outside design
 * time, sets the header and help text, tells ProcessObserver it is loading, binds the list to that
 * collection and registers a plain back. Each bound row gets its template from its SummaryElement
 * in the ValidateData handler. Dispose detaches the list's data source and drops the collection.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Evvinia.CEApp;
using Evvinia.CEApp.ProcessControl;

namespace Evvinia.CEApp.Forms
{
    using Evvinia.Controls;
    using Renvaren.Controls.AdvancedList;

    /// <summary>
    /// The reject job page of the job: shows the reject rows of the job summary; the right soft key (set by the
    /// job process) rejects the job.
    /// </summary>
    public class RejectJobForm : JobProcessForm
    {
        private IContainer components;
        private AdvancedList lstRejectJobItems;

        /// <summary>
        /// Read only in Load, so it must be set before the form loads. When it is null, the list
        /// stays unbound and, with its rows cleared at creation, shows nothing.
        /// </summary>
        public SummaryBindingList DataCollection { get; set; }

        public RejectJobForm()
        {
            InitializeComponent();
            components = new Container();
        }

        private void RejectJobFormLoad(object sender, EventArgs e)
        {
            if (!Evvinia.NativeMethods.Environment.DesignTime)
            {
                Cursor.Current = Cursors.WaitCursor;

                LayoutManager.GetScreenHeader(this).Text = Translator.Translate("ScreenHeader", "REJECT JOB");
                LayoutManager.GetScreenFooter(this).HelpText = Translator.Text("HelpText");

                ProcessObserver.Loading(this);

                lstRejectJobItems.GradientBackColor = Program.ThemeColours.JSScreensBGGradient;

                if (DataCollection != null)
                {
                    lstRejectJobItems.DataSource = DataCollection;
                }

                RegisterSimpleBack();
                Cursor.Current = Cursors.Default;
            }
        }

        private void OnValidateData(object sender, ValidateDataArgs e)
        {
            SummaryElement se = (e.DataRow as BoundRow).Data as SummaryElement;
            // Both template indexes get the one value the helper picks for the row's element.
            e.DataRow.ActiveTemplateIndex = e.DataRow.TemplateIndex = MNAdvancedListEx.GetTemplateIndex(lstRejectJobItems, se, null);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            if (disposing && lstRejectJobItems != null && lstRejectJobItems.DataSource != null)
            {
                lstRejectJobItems.DataSource = null;
            }

            if (disposing)
            {
                // Dropped on dispose so the form keeps no reference to the summary rows
                // afterwards.
                DataCollection = null;
            }

            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.lstRejectJobItems = new Renvaren.Controls.AdvancedList.AdvancedList();
            this.SuspendLayout();
            // 
            // lstRejectJobItems
            // 
            this.lstRejectJobItems.DataRows.Clear();
            this.lstRejectJobItems.FocusOnClick = true;
            this.lstRejectJobItems.GradientBackColor = new Renvaren.Controls.AdvancedList.GradientColor(System.Drawing.Color.White, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.SystemColors.Highlight, Renvaren.Controls.AdvancedList.FillDirection.TopToBottom);
            this.lstRejectJobItems.GridColor = System.Drawing.Color.Transparent;
            this.lstRejectJobItems.GridLines = false;
            this.lstRejectJobItems.KeyNavigation = true;
            this.lstRejectJobItems.Location = new System.Drawing.Point(2, 29);
            this.lstRejectJobItems.Name = "lstRejectJobItems";
            this.lstRejectJobItems.ShowScrollbar = false;
            this.lstRejectJobItems.Size = new System.Drawing.Size(236, 218);
            this.lstRejectJobItems.TabIndex = 1;
            this.lstRejectJobItems.TouchScrolling = true;
            this.lstRejectJobItems.ValidateData += new Renvaren.Controls.AdvancedList.ValidateDataEventHandler(this.OnValidateData);
            // 
            // RejectJobForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.lstRejectJobItems);
            this.Name = "RejectJobForm";
            this.Text = "";
            this.Load += new System.EventHandler(this.RejectJobFormLoad);
            this.Controls.SetChildIndex(this.lstRejectJobItems, 0);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
