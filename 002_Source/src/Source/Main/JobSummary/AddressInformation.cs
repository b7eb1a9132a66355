/*
 * Supplies the address block of the job summary. GetJobSummary copies the addressee, the
 * medium-length address and the postcode from an IJobInfo into a SummaryElement, and
 * GenerateTemplate builds the row layout whose text cells read the Addressee, Address and Postcode
 * columns. Both use the name JobSummary.AddressInformation. The row puts an image from the
 * caller's image list and a constant key cue in a left margin, and all text starts at x 52.
 */
namespace Evvinia.CEApp.Templates.JobSummary
{
    using Evvinia.CEApp;
    using Evvinia.CEApp.Forms;
    using Evvinia.Controls;
    using Renvaren.Controls.AdvancedList;
    using System.Drawing;
    using System.Windows.Forms;

    public class AddressInformation : ITemplate
    {
        /// <summary>
        /// ElementsVisible on the element is set from whether the sat-nav component reports itself
        /// installed. jobInfo must not be null, since its members are read directly.
        /// </summary>
        public static SummaryElement GetJobSummary(IJobInfo jobInfo)
        {
            // The element's Addressee, Address and Postcode property names equal the ColumnName
            // values bound in GenerateTemplate. Address is filled from MediumAddress, not from a
            // full address.
            return new SummaryElement("JobSummary.AddressInformation")
            {
                Addressee = jobInfo.Addressee,
                Address = jobInfo.MediumAddress,
                Postcode = jobInfo.Postcode,
                ElementsVisible = SatNavHAL.SatNav.Instance.IsInstalled
            };
        }

        public RowTemplate GenerateTemplate(TemplateParameters parameters)
        {
            // Index 0 picks the first image in parameters.TemplateImages for the location image.
            int iNavArrowIndex = 0;

            // Height 34 equals the fixed text heights: 18 for the addressee plus 16 for the
            // address.
            RowTemplate rtDVCellTemplateAddressInformation = new RowTemplate { Name = "JobSummary.AddressInformation", Height = 34, BackColor = Program.ThemeColours.ThemeStandardTransparent };

            rtDVCellTemplateAddressInformation.CellTemplates.Add(
                new TextCell
                    {
                        Alignment = Alignment.TopLeft,
                        ForeColor = Program.ThemeColours.JobListAddressText,
                        Bounds = new Rectangle(52, 0, -1, 18),
                        TextFont = new Font("Tahoma", 9.75F, FontStyle.Bold),
                        Name = "Addressee",
                        CellSource = { SourceType = CellSourceType.LocalDataSource, ColumnName = "Addressee" }
                    });

            // The address starts at y 18 with height 16 and AutoHeight, anchored to the top, while
            // the postcode below it is anchored to the bottom.
            rtDVCellTemplateAddressInformation.CellTemplates.Add(
                new TextCell
                    {
                        Alignment = Alignment.TopLeft,
                        ForeColor = Program.ThemeColours.JobListAddressText,
                        Bounds = new Rectangle(52, 18, 180, 16),
                        Anchor = AnchorStyles.Top,
                        AutoHeight = true,
                        TextFont = new Font("Tahoma", 8.25F, FontStyle.Regular),
                        Name = "Address",
                        CellSource = { SourceType = CellSourceType.LocalDataSource, ColumnName = "Address" }
                    });

            // The postcode starts at y 34, the row's bottom edge, with height 0, so any height it
            // shows comes from AutoHeight.
            rtDVCellTemplateAddressInformation.CellTemplates.Add(
                new TextCell
                    {
                        Alignment = Alignment.TopLeft,
                        ForeColor = Program.ThemeColours.JobListPostcodeText,
                        Bounds = new Rectangle(52, 34, 193, 0),
                        AutoHeight = true,
                        Anchor = AnchorStyles.Bottom,
                        TextFont = new Font("Tahoma", 8.25F, FontStyle.Regular),
                        Name = "Postcode",
                        CellSource = { SourceType = CellSourceType.LocalDataSource, ColumnName = "Postcode" }
                    });

            // The 32 by 32 image covers x 13 to 45, which ends before the text column at x 52.
            rtDVCellTemplateAddressInformation.CellTemplates.Add(
                new ImageCell
                {
                    AutoHeight = true,
                    AutoResize = true,
                    AutoTransparent = true,
                    ImageList = parameters.TemplateImages,
                    ImageIndex = iNavArrowIndex,
                    Bounds = new Rectangle(13, 0, 32, 32),
                    Name = "LocationImage"
                });

            // The key cue at x 8 to 24 and y -2 to 14 lies over the image's top-left corner. It
            // shows the constant text "1" rather than bound data, and its visibility is fixed from
            // parameters.ElementsVisible when the template is built.
            rtDVCellTemplateAddressInformation.CellTemplates.Add(
                new TextCell
                    {
                        ForeColor = Program.ThemeColours.MenuItemNumberText,
                        Alignment = Alignment.MiddleLeft,
                        Bounds = new Rectangle(8, -2, 16, 16),
                        TextFont = new Font("Tahoma", 8.25F, FontStyle.Bold),
                        Name = "KeyCue1",
                        CellSource = { SourceType = CellSourceType.ConstantData, ConstantData = "1" },
                        Visible = parameters.ElementsVisible
                    });

            return rtDVCellTemplateAddressInformation.ScaleTemplate();
        }
    }
}
