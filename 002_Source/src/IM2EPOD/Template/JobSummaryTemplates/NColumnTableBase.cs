/*
 * Shared layout for header-over-value tables with any number of equal-width columns. A subclass
 * supplies only the column count, the total width and the left offset. GenerateTemplate creates an
 * empty 35-high row named after the runtime subclass, adds every header cell and then every value
 * cell, and scales the result. The cells bind to Col1Header to ColNHeader and Col1Value to
 * ColNValue, so the summary element for a subclass must supply those properties.
 */
using Evvinia.Controls;

namespace Evvinia.CEApp.Templates.JobSummary
{
    public abstract class NColumnTableBase : ITemplate
    {
        /// <summary>
        /// Must be greater than zero. AddHeaders and AddValues divide by it.
        /// </summary>
        protected abstract int Columns { get; }
        protected abstract int FullWidth { get; }
        protected abstract int InitialOffset { get; }

        protected void AddHeaders(Renvaren.Controls.AdvancedList.RowTemplate template)
        {
            // Integer division drops any remainder, which is left unused at the right edge. For
            // example, FullWidth 230, offset 4 and three columns give 226 / 3 = 75, so the last
            // column ends at 229.
            int boxWidth = (FullWidth - InitialOffset) / Columns;
            for (int i = 0; i < Columns; i++)
            {
                // Column names are one-based: i = 0 gives "Col1Header".
                string colName = string.Format("Col{0}Header", i + 1);
                template.CellTemplates.Add(
                        new Renvaren.Controls.AdvancedList.TextCell
                        {
                            Border = Renvaren.Controls.AdvancedList.BorderType.SingleLine,
                            BackColor = Program.ThemeColours.JSQtyBreakdownHeaderBG,
                            Alignment = Renvaren.Controls.AdvancedList.Alignment.MiddleLeft,
                            ForeColor = Program.ThemeColours.JSQtyBreakdownHeaderText,
                            Name = colName,
                            TextFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold),
                            Bounds = new System.Drawing.Rectangle(InitialOffset + (i * boxWidth), 4, boxWidth, 16),
                            CellSource =
                            {
                                SourceType = Renvaren.Controls.AdvancedList.CellSourceType.RowData,
                                ColumnName = colName
                            }
                        });
            }
        }

        protected void AddValues(Renvaren.Controls.AdvancedList.RowTemplate template)
        {
            // Uses the same width formula as AddHeaders so that each value cell at y 20 lines up
            // under its header cell at y 4.
            int boxWidth = (FullWidth - InitialOffset) / Columns;
            for (int i = 0; i < Columns; i++)
            {
                string colName = string.Format("Col{0}Value", i + 1);
                template.CellTemplates.Add(
                        new Renvaren.Controls.AdvancedList.TextCell
                        {
                            Border = Renvaren.Controls.AdvancedList.BorderType.SingleLine,
                            Alignment = Renvaren.Controls.AdvancedList.Alignment.MiddleLeft,
                            BackColor = Program.ThemeColours.JSQtyBreakdownValueBG,
                            ForeColor = Program.ThemeColours.JSQtyBreakdownValueText,
                            Name = colName,
                            TextFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold),
                            Bounds = new System.Drawing.Rectangle(InitialOffset + (i * boxWidth), 20, boxWidth, 16),
                            CellSource =
                            {
                                SourceType = Renvaren.Controls.AdvancedList.CellSourceType.RowData,
                                ColumnName = colName
                            }
                        });
            }


        }

        public Renvaren.Controls.AdvancedList.RowTemplate GenerateTemplate(TemplateParameters parameters)
        {
            // The name comes from the runtime class, so FiveColumnTable yields
            // "JobSummary.FiveColumnTable". Renaming a subclass changes its template name.
            Renvaren.Controls.AdvancedList.RowTemplate _template = new Renvaren.Controls.AdvancedList.RowTemplate
            {
                Name = string.Format("JobSummary.{0}", GetType().Name),
                Height = 35,
                BackColor = Program.ThemeColours.ThemeStandardTransparent,
                CellTemplates = { }
            };

            // Headers are added first, so CellTemplates holds all header cells in column order
            // followed by all value cells.
            AddHeaders(_template);
            AddValues(_template);

            // Bounds computed above are unscaled until ScaleTemplate runs.
            return _template.ScaleTemplate();
        }
    }
}
