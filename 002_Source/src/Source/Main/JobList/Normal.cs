/*
 * Builds the job list row templates. Normal lays out one 55-pixel job row as two bordered panels
 * covered with text cells, and each text cell reads a LocalDataSource column named in its
 * CellSource. Selected calls Normal.GenerateTemplate first, which is virtual for that reason. It
 * then edits the already scaled result, looking cells up by their Name strings, to give the
 * highlighted version of the row.
 */
namespace Evvinia.CEApp.Templates.JobList
{
    using Evvinia.Controls.Cells;
    using Evvinia.Controls;
    using Evvinia.Utils;
    using Renvaren.Controls.AdvancedList;
    using System.Drawing;
    using System.Windows.Forms;

    public class Normal : ITemplate
    {
        public virtual RowTemplate GenerateTemplate(TemplateParameters parameters)
        {
            // Height 55 holds the border cells, which run from y 2 to 2 + 52 = 54, leaving one
            // pixel below them.
            RowTemplate rtJobListNormal = new RowTemplate { Name = "JobList.Normal", Height = 55, BackColor = Program.ThemeColours.ThemeStandardTransparent };

            // The two border cells split the row into a left panel from x 2 to 180 and a right
            // panel from 180 to 233. Only the left panel gets a BackColor, and Selected replaces
            // it by looking up the name BorderCellOverlayLeft.
            rtJobListNormal.CellTemplates.Add(
                new CustomBorderCell
                    {
                        Bounds = new Rectangle(2, 2, 178, 52),
                        Name = "BorderCellOverlayLeft",
                        ForeColor = Program.ThemeColours.JobListRowBorder,
                        BackColor = Program.ThemeColours.JobListRowBG
                    });
            // CustomizeCell is set on this panel and on the RequiredTime, JobSummary,
            // JobStatusDisplay and TimeStamp cells. This panel has no BackColor of its own.
            rtJobListNormal.CellTemplates.Add(
                new CustomBorderCell
                    {
                        Bounds = new Rectangle(180, 2, 53, 52),
                        Name = "BorderCellOverlayRight",
                        ForeColor = Program.ThemeColours.JobListRowBorder,
                        CustomizeCell = true
                    });

            // The left strip stacks four 13-pixel text lines at y 3, 16, 28 and 40, inside x 3 to
            // 71. Only this top line sets its own font, 12-point Tahoma.
            rtJobListNormal.CellTemplates.Add(
                new TextCell
                    {
                        Alignment = Alignment.Center,
                        ForeColor = Program.ThemeColours.JobListDisplayedJobSequenceText,
                        Bounds = new Rectangle(3, 3, 68, 13),
                        Name = "DisplayedJobSequence",
                        TextFont = new Font("Tahoma", 12F, FontStyle.Regular),
                        CellSource = { SourceType = CellSourceType.LocalDataSource, ColumnName = "DisplayedJobSequence" }
                    });

            rtJobListNormal.CellTemplates.Add(
                new TextCell
                    {
                        Alignment = Alignment.Center,
                        ForeColor = Program.ThemeColours.JobListJobTypeText,
                        Bounds = new Rectangle(3, 16, 68, 13),
                        Name = "FullJobType",
                        CellSource = { SourceType = CellSourceType.LocalDataSource, ColumnName = "FullJobType" }
                    });

            rtJobListNormal.CellTemplates.Add(
                new TextCell
                    {
                        Alignment = Alignment.Center,
                        ForeColor = Program.ThemeColours.JobListDisplayedJobIDText,
                        Bounds = new Rectangle(3, 28, 68, 13),
                        Name = "DisplayedJobID",
                        CellSource = { SourceType = CellSourceType.LocalDataSource, ColumnName = "DisplayedJobID" }
                    });

            // RequiredTime is 70 wide rather than 68, so it reaches x 73, one pixel short of the
            // address column at 74.
            rtJobListNormal.CellTemplates.Add(
                new TextCell
                    {
                        Alignment = Alignment.Center,
                        Bounds = new Rectangle(3, 40, 70, 13),
                        Name = "RequiredTime",
                        ForeColor = Program.ThemeColours.JobListJobTimeWindowText,
                        CustomizeCell = true,
                        CellSource = { SourceType = CellSourceType.LocalDataSource, ColumnName = "RequiredTime" }
                    });

            // The address block spans x 74 to 180 and y 2 to 44, so its bottom 4 pixels share
            // space with the postcode line that starts at y 40.
            rtJobListNormal.CellTemplates.Add(
                new TextCell
                    {
                        Alignment = Alignment.TopLeft,
                        Bounds = new Rectangle(74, 2, 106, 42),
                        Name = "FullAddress",
                        ForeColor = Program.ThemeColours.JobListFullAddressText,
                        CellSource = { SourceType = CellSourceType.LocalDataSource, ColumnName = "FullAddress" }
                    });

            // The cell is named PostCode but binds the column Postcode. Selected looks cells up by
            // Name, so it must use PostCode.
            rtJobListNormal.CellTemplates.Add(
                new TextCell
                    {
                        Alignment = Alignment.Center,
                        Bounds = new Rectangle(74, 40, 106, 12),
                        Name = "PostCode",
                        ForeColor = Program.ThemeColours.JobListPostCodeText,
                        CellSource = { SourceType = CellSourceType.LocalDataSource, ColumnName = "Postcode" }
                    });

            // The right panel's three lines sit at y 5, 21 and 36, starting at x 180. Each is 54
            // wide, one pixel wider than the 53-pixel border cell behind them.
            rtJobListNormal.CellTemplates.Add(
                new TextCell
                    {
                        Alignment = Alignment.MiddleLeft,
                        Bounds = new Rectangle(180, 5, 54, 13),
                        Name = "JobSummary",
                        CustomizeCell = true,
                        CellSource = { SourceType = CellSourceType.LocalDataSource, ColumnName = "ReadableSummary" }
                    });

            rtJobListNormal.CellTemplates.Add(
                new TextCell
                    {
                        Alignment = Alignment.Left,
                        Bounds = new Rectangle(180, 21, 54, 13),
                        Name = "JobStatusDisplay",
                        CustomizeCell = true,
                        CellSource = { SourceType = CellSourceType.LocalDataSource, ColumnName = "JobStatusDisplay" }
                    });

            rtJobListNormal.CellTemplates.Add(
                new TextCell
                    {
                        Alignment = Alignment.Left,
                        Bounds = new Rectangle(180, 36, 54, 13),
                        Name = "TimeStamp",
                        CustomizeCell = true,
                        CellSource = { SourceType = CellSourceType.LocalDataSource, ColumnName = "StatusTimeStampDisplay" }
                    });


            // Scaling happens here, so Selected receives an already scaled template and adjusts it
            // in place instead of building its own.
            return rtJobListNormal.ScaleTemplate();
        }

    }

    /// <summary>
    /// Selected changes only the row name, the left panel background and six text colours.
    /// Positions, bindings and the right-panel cells keep the values Normal set.
    /// </summary>
    public class Selected : Normal
    {
        public override RowTemplate GenerateTemplate(TemplateParameters parameters)
        {
            RowTemplate rtJobListNormal = base.GenerateTemplate(parameters);

            rtJobListNormal.Name = "JobList.Selected";
            rtJobListNormal.CellTemplates["BorderCellOverlayLeft"].BackColor = Program.ThemeColours.JobListRowSelectedBG;
            // Each new colour is Invert applied to the colour Normal just assigned, so changing a
            // theme colour in Normal also changes the selected colour. The string keys must match
            // the Name values set in Normal.
            rtJobListNormal.CellTemplates["DisplayedJobSequence"].ForeColor = rtJobListNormal.CellTemplates["DisplayedJobSequence"].ForeColor.Invert();
            rtJobListNormal.CellTemplates["FullJobType"].ForeColor = rtJobListNormal.CellTemplates["FullJobType"].ForeColor.Invert();
            rtJobListNormal.CellTemplates["DisplayedJobID"].ForeColor = rtJobListNormal.CellTemplates["DisplayedJobID"].ForeColor.Invert();
            // JobSummary, JobStatusDisplay and TimeStamp set no ForeColor in Normal, and they are
            // not inverted here.
            rtJobListNormal.CellTemplates["RequiredTime"].ForeColor = rtJobListNormal.CellTemplates["RequiredTime"].ForeColor.Invert();
            rtJobListNormal.CellTemplates["FullAddress"].ForeColor = rtJobListNormal.CellTemplates["FullAddress"].ForeColor.Invert();
            rtJobListNormal.CellTemplates["PostCode"].ForeColor = rtJobListNormal.CellTemplates["PostCode"].ForeColor.Invert();

            return rtJobListNormal;
        }
    }

}
