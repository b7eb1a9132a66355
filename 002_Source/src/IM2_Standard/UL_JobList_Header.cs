/*
 * Builds the header row template shown above the job list: three bordered text cells identified by
 * name, using the header theme colours, and returned after ScaleTemplate like the job row
 * templates. The parameters argument is not read.
 */
using Evvinia.Controls;
using Renvaren.Controls.AdvancedList;
using Renvaren.Controls.AdvancedList.EventArguments;

namespace Evvinia.CEApp.Templates.JobList.Header
{
    /// <summary>
    /// Template for header for job list
    /// </summary>
    public class Condensed : Evvinia.Controls.ITemplate
    {
        /// <summary>
        /// Generate template
        /// </summary>
        /// <param name="parameters">Ignored, just needed to make it fit with other code</param>
        /// <returns></returns>
        public Renvaren.Controls.AdvancedList.RowTemplate GenerateTemplate(TemplateParameters parameters)
        {
            // Colours come from the shared StandardListHeader theme entries, not the job list
            // ones, and no Height is set here, unlike the 16-pixel job row.
            Renvaren.Controls.AdvancedList.RowTemplate generateTemplate = new Renvaren.Controls.AdvancedList.RowTemplate()
            {
                BackColor = Program.ThemeColours.StandardListHeaderBG,
                ForeColor = Program.ThemeColours.StandardListHeaderText,
                GradientBackColor = Program.ThemeColours.StandardListHeaderGradient,
                Name = "JobList.Header.Condensed",
                CellTemplates =
                {
                    new TextCell()
                    {
                        // Header columns start at x 0, 66 and 174 with widths 66 and 108, while
                        // the job row cells start at 0, 67 and 177. The two layouts are set
                        // independently, so widening a column means changing both files. These
                        // cells set no CellSource, so their text is not bound to a data column.
                        Alignment = Alignment.TopLeft, Border = Renvaren.Controls.AdvancedList.BorderType.SingleRight,
                        ForeColor = Program.ThemeColours.StandardListHeaderText,
                        DesignName = "txtHdrJob", Bounds = new System.Drawing.Rectangle(0, 0, 66, 16),
                        Name = "txtHdrJob",
                    },
                    new TextCell()
                    {
                        Alignment = Alignment.TopLeft, Border = Renvaren.Controls.AdvancedList.BorderType.SingleRight,
                        ForeColor = Program.ThemeColours.StandardListHeaderText,
                        DesignName = "txtHdrAddress",
                        Bounds = new System.Drawing.Rectangle(66, 0, 108, 16), Name = "txtHdrAddress"
                    },
                    new TextCell()
                    {
                        Alignment = Alignment.TopLeft, Border = Renvaren.Controls.AdvancedList.BorderType.SingleRight,
                        ForeColor = Program.ThemeColours.StandardListHeaderText,
                        DesignName = "txtHdrStatus",
                        Bounds = new System.Drawing.Rectangle(174, 0, -1, 16), Name = "txtHdrStatus"
                    }
                }
            };

            return generateTemplate.ScaleTemplate();
        }
    }
}
