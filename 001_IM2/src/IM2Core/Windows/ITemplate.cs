/*
 * Builds the single-row "Information" template: one right-aligned, auto-height Tahoma 9 text cell
 * named "InfoText". The cell reads the "InfoText" column of the bound item in a row 16 units high.
 */
using Evvinia.Controls;
using Renvaren.Controls.AdvancedList;
using System.Drawing;

namespace Evvinia.CEApp.Templates.Generic
{
    public class Information : ITemplate
    {
        public RowTemplate GenerateTemplate(TemplateParameters parameters)
        {
            RowTemplate infoTemplate = new RowTemplate() { Name = "Information", Height = 16 };


            infoTemplate.CellTemplates.Add(new TextCell
            {
                Alignment = Alignment.Right,
                TextFont = new Font("Tahoma", 9, FontStyle.Regular),
                Name = "InfoText",
                AutoHeight = true,
                Bounds = new Rectangle(5, 0, -1, 16),
                CellSource = { SourceType = CellSourceType.Orignal, ColumnName = "InfoText" }
            });

            return infoTemplate;
        }

    }
}
