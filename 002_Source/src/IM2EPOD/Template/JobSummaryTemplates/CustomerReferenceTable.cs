/*
 * Builds a three-column reference table row, with a header row "Job No.", "C Ref 1" and "C Ref 2"
 * above the job's displayed ID and its two customer references. The header captions travel as row
 * data on the SummaryElement, not as constants in the template. Each of the six cells binds by
 * ColumnName to a matching Col1Header to Col3Value property set in GetJobSummary. The styling
 * matches the cells produced by NColumnTableBase, but the column widths here are fixed and uneven
 * rather than computed.
 */
using Evvinia.Controls;

namespace Evvinia.CEApp.Templates.JobSummary
{
    public class CustomerReferenceTable : ITemplate
    {
        /// <summary>
        /// Always returns an element, with no check for empty references, so the table is shown
        /// even when both customer references are blank.
        /// </summary>
        public static CEApp.Forms.SummaryElement GetJobSummary(IJobInfo jobInfo)
        {
            return new CEApp.Forms.SummaryElement("JobSummary.CustomerReferenceTable")
            {
                Col1Header = "Job No.",
                Col2Header = "C Ref 1",
                Col3Header = "C Ref 2",
                Col1Value = jobInfo.DisplayedJobID,
                Col2Value = jobInfo.CustomerReference1,
                Col3Value = jobInfo.CustomerReference2
            };
        }

        /// <summary>
        /// Headers sit at y 4 and values at y 20, each 16 high, in a 35-high row. Columns run from
        /// x 4 to 102 (width 98), 102 to 166 (64) and 166 to 230 (64), so each value cell sits
        /// directly under its header.
        /// </summary>
        public Renvaren.Controls.AdvancedList.RowTemplate GenerateTemplate(TemplateParameters parameters)
        {
            // This name must stay equal to the string passed to the SummaryElement constructor in
            // GetJobSummary.
            Renvaren.Controls.AdvancedList.RowTemplate _template = new Renvaren.Controls.AdvancedList.RowTemplate
            {
                Name = "JobSummary.CustomerReferenceTable",
                Height = 35,
                BackColor = Program.ThemeColours.ThemeStandardTransparent,
                CellTemplates = 
                { 
                    new Renvaren.Controls.AdvancedList.TextCell 
                    { 
                        // Header cells use the JSQtyBreakdownHeader background and text colours.
                        // The value cells further down use the JSQtyBreakdownValue pair, and that
                        // colour difference is the only thing distinguishing the two rows apart
                        // from position.
                        Border = Renvaren.Controls.AdvancedList.BorderType.SingleLine, 
                        BackColor = Program.ThemeColours.JSQtyBreakdownHeaderBG, 
                        Alignment = Renvaren.Controls.AdvancedList.Alignment.MiddleLeft, 
                        ForeColor = Program.ThemeColours.JSQtyBreakdownHeaderText, 
                        Name = "Col1Header", 
                        TextFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold), 
                        Bounds = new System.Drawing.Rectangle(4, 4, 98, 16), 
                        CellSource = { SourceType = Renvaren.Controls.AdvancedList.CellSourceType.RowData, ColumnName = "Col1Header" } 
                    }, 
                    new Renvaren.Controls.AdvancedList.TextCell 
                    { 
                        Border = Renvaren.Controls.AdvancedList.BorderType.SingleLine, 
                        BackColor = Program.ThemeColours.JSQtyBreakdownHeaderBG, 
                        Alignment = Renvaren.Controls.AdvancedList.Alignment.MiddleLeft, 
                        ForeColor = Program.ThemeColours.JSQtyBreakdownHeaderText, 
                        Name = "Col2Header", 
                        TextFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold), 
                        Bounds = new System.Drawing.Rectangle(102, 4, 64, 16), 
                        CellSource = { SourceType = Renvaren.Controls.AdvancedList.CellSourceType.RowData, ColumnName = "Col2Header" } 
                    }, 
                    new Renvaren.Controls.AdvancedList.TextCell 
                    { 
                        Border = Renvaren.Controls.AdvancedList.BorderType.SingleLine, 
                        BackColor = Program.ThemeColours.JSQtyBreakdownHeaderBG, 
                        Alignment = Renvaren.Controls.AdvancedList.Alignment.MiddleLeft, 
                        ForeColor = Program.ThemeColours.JSQtyBreakdownHeaderText, 
                        Name = "Col3Header", 
                        TextFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold), 
                        Bounds = new System.Drawing.Rectangle(166, 4, 64, 16), 
                        CellSource = { SourceType = Renvaren.Controls.AdvancedList.CellSourceType.RowData, ColumnName = "Col3Header" } 
                    }, 
                    new Renvaren.Controls.AdvancedList.TextCell 
                    { 
                        Border = Renvaren.Controls.AdvancedList.BorderType.SingleLine, 
                        Alignment = Renvaren.Controls.AdvancedList.Alignment.MiddleLeft, 
                        BackColor = Program.ThemeColours.JSQtyBreakdownValueBG, 
                        ForeColor = Program.ThemeColours.JSQtyBreakdownValueText, 
                        Name = "Col1Value", 
                        TextFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold), 
                        Bounds = new System.Drawing.Rectangle(4, 20, 98, 16), 
                        CellSource = { SourceType = Renvaren.Controls.AdvancedList.CellSourceType.RowData, ColumnName = "Col1Value" } 
                    }, 
                    new Renvaren.Controls.AdvancedList.TextCell 
                    { 
                        Border = Renvaren.Controls.AdvancedList.BorderType.SingleLine, 
                        Alignment = Renvaren.Controls.AdvancedList.Alignment.MiddleLeft, 
                        BackColor = Program.ThemeColours.JSQtyBreakdownValueBG, 
                        ForeColor = Program.ThemeColours.JSQtyBreakdownValueText, 
                        Name = "Col2Value", 
                        TextFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold), 
                        Bounds = new System.Drawing.Rectangle(102, 20, 64, 16), 
                        CellSource = { SourceType = Renvaren.Controls.AdvancedList.CellSourceType.RowData, ColumnName = "Col2Value" } 
                    }, 
                    new Renvaren.Controls.AdvancedList.TextCell 
                    { 
                        Border = Renvaren.Controls.AdvancedList.BorderType.SingleLine, 
                        Alignment = Renvaren.Controls.AdvancedList.Alignment.MiddleLeft, 
                        BackColor = Program.ThemeColours.JSQtyBreakdownValueBG, 
                        ForeColor = Program.ThemeColours.JSQtyBreakdownValueText, 
                        Name = "Col3Value", 
                        TextFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold), 
                        Bounds = new System.Drawing.Rectangle(166, 20, 64, 16),
                        CellSource = { SourceType = Renvaren.Controls.AdvancedList.CellSourceType.RowData, ColumnName = "Col3Value" }
                    } 
                }
            };

            // The bounds above are unscaled. Only the ScaleTemplate result is handed back.
            return _template.ScaleTemplate();
        }
    }
}
