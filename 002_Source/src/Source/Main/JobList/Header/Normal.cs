/*
 * Builds the column header row for the job list: a themed row holding three left-aligned,
 * thick-bordered text cells for the job, address and status columns, placed side by side in one
 * 16-pixel strip. GenerateTemplate ignores its parameters. It returns the template after passing
 * it through ScaleTemplate, so callers get that result rather than the raw pixel layout written
 * here.
 */
namespace Evvinia.CEApp.Templates.JobList.Header
{
    using Evvinia.Controls;
    using Renvaren.Controls.AdvancedList;

    public class Normal : ITemplate
    {
        public RowTemplate GenerateTemplate(TemplateParameters parameters)
        {
            // Colours are read from Program.ThemeColours when the template is built, and the
            // header text colour is set both on the row and again on each cell.
            RowTemplate rtJobListHeaderNormal = new RowTemplate
                                                    {
                                                        BackColor = Program.ThemeColours.StandardListHeaderBG,
                                                        ForeColor = Program.ThemeColours.StandardListHeaderText,
                                                        GradientBackColor = Program.ThemeColours.StandardListHeaderGradient,
                                                        Name = "JobList.Header.Normal"
                                                    };

            // Unlike the job list data rows, these cells set no CellSource, so nothing here binds
            // their text to a data column.
            rtJobListHeaderNormal.CellTemplates.Add(
                new TextCell
                    {
                        Alignment = Alignment.Left,
                        Border = BorderType.Thick,
                        ForeColor = Program.ThemeColours.StandardListHeaderText,
                        DesignName = "txtHdrJob",
                        Bounds = new System.Drawing.Rectangle(0, 0, 66, 16),
                        Name = "txtHdrJob"
                    });

            // Each column starts where the previous one ends: the job column runs from 0 to 66,
            // and this one from 66 to 66 + 108 = 174.
            rtJobListHeaderNormal.CellTemplates.Add(
                new TextCell
                    {
                        Alignment = Alignment.Left,
                        Border = BorderType.Thick,
                        ForeColor = Program.ThemeColours.StandardListHeaderText,
                        DesignName = "txtHdrAddress",
                        Bounds = new System.Drawing.Rectangle(66, 0, 108, 16),
                        Name = "txtHdrAddress"
                    });

            // The status column starts at 174. It is the only header cell given a width of -1
            // instead of a fixed pixel width.
            rtJobListHeaderNormal.CellTemplates.Add(
                new TextCell
                    {
                        Alignment = Alignment.Left,
                        Border = BorderType.Thick,
                        ForeColor = Program.ThemeColours.StandardListHeaderText,
                        DesignName = "txtHdrStatus",
                        Bounds = new System.Drawing.Rectangle(174, 0, -1, 16),
                        Name = "txtHdrStatus"
                    });

            return rtJobListHeaderNormal.ScaleTemplate();
        }
    }
}
