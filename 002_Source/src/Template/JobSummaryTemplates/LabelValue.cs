/*
 * Defines a 20-high label-and-value row. An 80-wide label cell at x 10 is bound to
 * "AttributeLabel", and a 158-wide value cell at x 82 is bound to "AttributeValue". Unlike the
 * other summary templates in this group, it has no GetJobSummary, so whatever feeds this row must
 * supply those two column names.
 */
using Evvinia.Controls;

namespace Evvinia.CEApp.Templates.JobSummary
{
    public class LabelValue : ITemplate
    {
        public Renvaren.Controls.AdvancedList.RowTemplate GenerateTemplate(TemplateParameters parameters)
        {
            Renvaren.Controls.AdvancedList.RowTemplate _template = new Renvaren.Controls.AdvancedList.RowTemplate
            {
                Name = "JobSummary.LabelValue",
                Height = 20,
                BackColor = Program.ThemeColours.ThemeStandardTransparent,
                CellTemplates = 
                { 
                    new Renvaren.Controls.AdvancedList.TextCell 
                    { 
                        // Both cells are 18 high and top-centred in their own bounds. The label
                        // spans x 10 to 90 and the value spans x 82 to 240.
                        Alignment = Renvaren.Controls.AdvancedList.Alignment.TopCenter,
                        ForeColor = Program.ThemeColours.ThemeStandardText,
                        Name = "AttributeLabel", 
                        TextFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular), 
                        Bounds = new System.Drawing.Rectangle(10, 0, 80, 18), 
                        CellSource = { SourceType = Renvaren.Controls.AdvancedList.CellSourceType.RowData, ColumnName = "AttributeLabel" } 
                    },
                    new Renvaren.Controls.AdvancedList.TextCell 
                    { 
                        Alignment = Renvaren.Controls.AdvancedList.Alignment.TopCenter,
                        ForeColor = Program.ThemeColours.ThemeStandardText,
                        Name = "AttributeValue", 
                        TextFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular), 
                        Bounds = new System.Drawing.Rectangle(82, 0, 158, 18), 
                        CellSource = { SourceType = Renvaren.Controls.AdvancedList.CellSourceType.RowData, ColumnName = "AttributeValue" } 
                    }
                }
            };

            // The coordinates above are unscaled. The caller receives the ScaleTemplate result.
            return _template.ScaleTemplate();
        }
    }
}
