/*
 * Builds the row templates an AdvancedList draws for each job: a 16-pixel row of three text cells,
 * each bound by column name to the job's data row. Condensed lays out and themes the cells and
 * returns the scaled result. SelectedCondensed takes that same result from the base call and
 * changes only its name and gradient, so a selected row keeps the exact cell layout of an
 * unselected one.
 */
using Evvinia.Controls;
using Renvaren.Controls.AdvancedList;
using Renvaren.Controls.AdvancedList.EventArguments;

namespace Evvinia.CEApp.Templates.JobList
{
    /// <summary>
    /// Create template for the job list
    /// </summary>
    public class Condensed : Evvinia.Controls.ITemplate
    {
        /// <summary>
        /// Generate template
        /// </summary>
        /// <param name="parameters">Ignored, just needed to make it fit with other code</param>
        /// <returns></returns>
        public virtual Renvaren.Controls.AdvancedList.RowTemplate GenerateTemplate(TemplateParameters parameters)
        {
            // Cells sit side by side with no gap: the type spans x 0 to 67, the address starts at
            // 67 and is 110 wide so it ends at 177, and the status starts at 177; resizing one
            // cell means shifting the x of those after it.
            Renvaren.Controls.AdvancedList.RowTemplate generateTemplate = new Renvaren.Controls.AdvancedList.RowTemplate()
            {
                Name = "JobList.Condensed",
                Height = 16,
                BackColor = Program.ThemeColours.ThemeStandardTransparent,
                GradientBackColor = Program.ThemeColours.JobListCondensedNormalGradient,
                CellTemplates =
                {
                    new TextCell()
                    {
                        // Each cell takes its text from the column named in CellSource, so the
                        // data row must carry FullJobType, FullAddress and JobStatusDisplay; the
                        // status cell's name differs from its column.
                        Name = "FullJobType",
                        Alignment = Alignment.MiddleLeft,
                        Bounds = new System.Drawing.Rectangle( 0, 0, 67, 16),
                        CellSource = { SourceType = CellSourceType.DataRow, ColumnName = "FullJobType" },
                        ForeColor = Program.ThemeColours.JobListCondensedText,
                    },
                    new TextCell()
                    {
                        Name = "FullAddress",
                        Alignment = Alignment.MiddleLeft,
                        Bounds = new System.Drawing.Rectangle( 67, 0, 110, 16),
                        CellSource = { SourceType = CellSourceType.DataRow, ColumnName = "FullAddress" },
                        ForeColor = Program.ThemeColours.JobListAddressText,
                    },
                    new TextCell()
                    {
                        Name = "Status",
                        CustomizeCell = true,
                        Alignment = Alignment.MiddleLeft,
                        Bounds = new System.Drawing.Rectangle( 177, 0, -1, 16),
                        CellSource = { SourceType = CellSourceType.DataRow, ColumnName = "JobStatusDisplay" },
                        ForeColor = Program.ThemeColours.ThemeStandardText
                    }
                }
            };

            // Callers get what ScaleTemplate returns rather than the object built above, so
            // SelectedCondensed's edits land on that returned template.
            return generateTemplate.ScaleTemplate();
        }
    }

    /// <summary>
    /// Generate template
    /// </summary>
    public class SelectedCondensed : Condensed
    {
        /// <summary>
        /// Generate template
        /// </summary>
        /// <param name="parameters">Ignored, just needed to make it fit with other code</param>
        /// <returns></returns>
        public override Renvaren.Controls.AdvancedList.RowTemplate GenerateTemplate(TemplateParameters parameters)
        {
            // Runs Condensed's layout, bindings and scaling, so any change there also changes the
            // selected row.
            Renvaren.Controls.AdvancedList.RowTemplate template = base.GenerateTemplate(parameters);

            template.Name = "JobList.SelectedCondensed";
            // Only the gradient changes; BackColor and every cell colour stay as Condensed set
            // them.
            template.GradientBackColor = Program.ThemeColours.JobListItemHighlightGradient;

            return template;
        }
    }
}
