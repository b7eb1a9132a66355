/*
 * Read-only list page of a job's additional information. On load, outside design time, it sets the
 * footer help text, tells ProcessObserver it is loading, binds the list to the rows from
 * FormatAdditionalInformation and registers a plain back. The list raises ValidateData for each
 * bound row, and the handler picks that row's template from its SummaryElement.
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
    /// The additional information page of the job (beside the job summary and the task list): the lines of the
    /// job's additional information, reached from the job menu.
    /// </summary>
    public class AdditionalDataForm : AdditionalInformationFormBase
    {
        private IContainer components;
        private AdvancedList lstAdditionalDataItems;

        public AdditionalDataForm()
        {
            InitializeComponent();
            components = new Container();
        }

        private void AdditionalDataFormLoad(object sender, EventArgs e)
        {
            // Skipped in the designer, so none of the process or theme setup runs there.
            if (!Evvinia.NativeMethods.Environment.DesignTime)
            {
                Cursor.Current = Cursors.WaitCursor;
                LayoutManager.GetScreenFooter(this).HelpText = Translator.Text("HelpText");

                ProcessObserver.Loading(this);

                lstAdditionalDataItems.GradientBackColor = Program.ThemeColours.JSScreensBGGradient;
                lstAdditionalDataItems.DataSource = FormatAdditionalInformation();

                RegisterSimpleBack();
                Cursor.Current = Cursors.Default;
            }
        }

        private void OnValidateData(object sender, ValidateDataArgs e)
        {
            SummaryElement thisItem = (e.DataRow as BoundRow).Data as SummaryElement;
            // Both template indexes get the one value the helper picks for the row's element.
            e.DataRow.ActiveTemplateIndex = e.DataRow.TemplateIndex = MNAdvancedListEx.GetTemplateIndex(lstAdditionalDataItems, thisItem, null);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            // The data source is detached on dispose so the list lets go of the bound rows.
            if (disposing && lstAdditionalDataItems != null && lstAdditionalDataItems.DataSource != null)
            {
                lstAdditionalDataItems.DataSource = null;
            }

            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.lstAdditionalDataItems = new Renvaren.Controls.AdvancedList.AdvancedList();
            this.SuspendLayout();
            // 
            // lstAdditionalDataItems
            // 
            this.lstAdditionalDataItems.DataRows.Clear();
            this.lstAdditionalDataItems.FocusOnClick = true;
            this.lstAdditionalDataItems.GradientBackColor = new Renvaren.Controls.AdvancedList.GradientColor(System.Drawing.Color.White, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.SystemColors.Highlight, Renvaren.Controls.AdvancedList.FillDirection.TopToBottom);
            this.lstAdditionalDataItems.GridColor = System.Drawing.Color.Transparent;
            this.lstAdditionalDataItems.GridLines = false;
            this.lstAdditionalDataItems.KeyNavigation = true;
            this.lstAdditionalDataItems.Location = new System.Drawing.Point(2, 29);
            this.lstAdditionalDataItems.Name = "lstAdditionalDataItems";
            this.lstAdditionalDataItems.ShowScrollbar = false;
            this.lstAdditionalDataItems.Size = new System.Drawing.Size(236, 218);
            this.lstAdditionalDataItems.TabIndex = 1;
            this.lstAdditionalDataItems.TouchScrolling = true;
            this.lstAdditionalDataItems.ValidateData += new Renvaren.Controls.AdvancedList.ValidateDataEventHandler(this.OnValidateData);
            // 
            // AdditionalDataForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.lstAdditionalDataItems);
            this.Name = "AdditionalDataForm";
            this.Text = "";
            this.Load += new System.EventHandler(this.AdditionalDataFormLoad);
            this.Controls.SetChildIndex(this.lstAdditionalDataItems, 0);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
