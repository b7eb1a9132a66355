/*
 * Builds the row template for job search results: one 28-pixel row with three centred text cells
 * for job type, postcode and address. Each cell is bound to a LocalDataSource column, and all
 * three sit in a single 16-pixel line at the top of the row. The parameters are not used, and the
 * template is returned after ScaleTemplate.
 */
namespace Evvinia.CEApp.Templates.JobSearch
{
    using Evvinia.Controls;
    using Renvaren.Controls.AdvancedList;

    public class SearchResults : ITemplate
    {
        public RowTemplate GenerateTemplate(TemplateParameters parameters)
        {
            // The row gets a transparent back colour plus a gradient colour. Its text colour is
            // also set again on every cell.
            RowTemplate rtDVCellTemplateSearchResults = new RowTemplate
                                                            {
                                                                BackColor = Program.ThemeColours.ThemeStandardTransparent,
                                                                ForeColor = Program.ThemeColours.ListItemText,
                                                                GradientBackColor = Program.ThemeColours.JobListItemNormalGradient,
                                                                Name = "JobSearch.SearchResults",
                                                                Height = 28
                                                            };

            // The cells fill only y 0 to 16, leaving the lower 12 pixels of the 28-pixel row
            // empty. Columns leave 3-pixel gaps: job type covers x 0 to 67, postcode 70 to 127,
            // and the address starts at 130.
            rtDVCellTemplateSearchResults.CellTemplates.Add(
                new TextCell
                    {
                        Alignment = Alignment.Center,
                        ForeColor = Program.ThemeColours.ListItemText,
                        Bounds = new System.Drawing.Rectangle(0, 0, 67, 16),
                        Name = "FullJobType",
                        CellSource = { SourceType = CellSourceType.LocalDataSource, ColumnName = "FullJobType" }
                    });

            // The cell Name PostCode and the ColumnName Postcode differ in case, the same pairing
            // the job list row uses.
            rtDVCellTemplateSearchResults.CellTemplates.Add(
                new TextCell
                    {
                        Alignment = Alignment.Center,
                        ForeColor = Program.ThemeColours.ListItemText,
                        Bounds = new System.Drawing.Rectangle(70, 0, 57, 16),
                        Name = "PostCode",
                        CellSource = { SourceType = CellSourceType.LocalDataSource, ColumnName = "Postcode" }
                    });

            // As in the job list header, the last column is given width -1 instead of a fixed
            // width.
            rtDVCellTemplateSearchResults.CellTemplates.Add(
                new TextCell
                    {
                        Alignment = Alignment.Center,
                        ForeColor = Program.ThemeColours.ListItemText,
                        Bounds = new System.Drawing.Rectangle(130, 0, -1, 16),
                        Name = "FullAddress",
                        CellSource = { SourceType = CellSourceType.LocalDataSource, ColumnName = "FullAddress" }
                    });


            return rtDVCellTemplateSearchResults.ScaleTemplate();
        }
    }
}
