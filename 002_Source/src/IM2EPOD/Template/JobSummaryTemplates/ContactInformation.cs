/*
 * Builds the contact-details summary row. GetJobSummary copies a job's contact name and two phone
 * numbers into a SummaryElement, and GenerateTemplate builds the row layout that displays them.
 * Both use the string "JobSummary.ContactInformation". Each text cell's ColumnName matches a
 * property set on the element (ContactName, PhoneNumber1, PhoneNumber2), so renaming a property on
 * one side means renaming the ColumnName on the other.
 */
using Evvinia.Controls;
namespace Evvinia.CEApp.Templates.JobSummary
{
    public class ContactInformation : ITemplate 
    {
        /// <summary>
        /// Returns null when the job reports no contact data at all, so a caller must check for a
        /// missing element before using it.
        /// </summary>
        public static CEApp.Forms.SummaryElement GetJobSummary(IJobInfo jobInfo)
        {
            if (jobInfo.HasAnyContactData)
            {
                // ElementsVisible is set from HotKeys.Key here. GenerateTemplate separately reads
                // parameters.ElementsVisible to show or hide its "2" key-cue cell.
                return new CEApp.Forms.SummaryElement("JobSummary.ContactInformation")
                {
                    ContactName = jobInfo.ContactName,
                    PhoneNumber1 = jobInfo.PhoneNumber1,
                    PhoneNumber2 = jobInfo.PhoneNumber2,
                    ElementsVisible = HotKeys.Key("Phone", "PhoneHotKeyEnabled")
                };
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Lays out a 65-high row with a 32x32 image at (13,10) on the left. Three text lines sit
        /// at x 52 to its right. A bold constant "2" key cue at (8,8) sits over the image's
        /// top-left corner.
        /// </summary>
        public Renvaren.Controls.AdvancedList.RowTemplate GenerateTemplate(TemplateParameters parameters)
        {
            // Index into parameters.TemplateImages for the image drawn by the ContactImage cell,
            // so that list must contain an entry at this index.
            int iconIndex = 1;
            Renvaren.Controls.AdvancedList.RowTemplate _template = new Renvaren.Controls.AdvancedList.RowTemplate
            {
                Name = "JobSummary.ContactInformation",
                Height = 65,
                BackColor = Program.ThemeColours.ThemeStandardTransparent,
                CellTemplates = 
                { 
                    new Renvaren.Controls.AdvancedList.TextCell 
                    { 
                        // The three text cells are each 18 high and start at y 10, 26 and 40. The
                        // name line therefore ends at 28, and each phone line starts 16 and then
                        // 14 pixels below the one before.
                        Alignment = Renvaren.Controls.AdvancedList.Alignment.TopCenter,
                        ForeColor = Program.ThemeColours.ThemeStandardText,
                        Name = "ContactName", 
                        TextFont = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold), 
                        Bounds = new System.Drawing.Rectangle(52, 10, -1, 18), 
                        CellSource = { SourceType = Renvaren.Controls.AdvancedList.CellSourceType.RowData, ColumnName = "ContactName" } 
                    },
                    new Renvaren.Controls.AdvancedList.TextCell 
                    { 
                        Alignment = Renvaren.Controls.AdvancedList.Alignment.TopCenter,
                        ForeColor = Program.ThemeColours.ThemeStandardText,
                        Name = "PhoneNumber1", 
                        TextFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular), 
                        Bounds = new System.Drawing.Rectangle(52, 26, -1, 18), 
                        CellSource = { SourceType = Renvaren.Controls.AdvancedList.CellSourceType.RowData, ColumnName = "PhoneNumber1" } 
                    }, 
                    new Renvaren.Controls.AdvancedList.TextCell 
                    { 
                        Alignment = Renvaren.Controls.AdvancedList.Alignment.TopCenter,
                        ForeColor = Program.ThemeColours.ThemeStandardText,
                        Name = "PhoneNumber2", 
                        TextFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular), 
                        Bounds = new System.Drawing.Rectangle(52, 40, -1, 18), 
                        CellSource = { SourceType = Renvaren.Controls.AdvancedList.CellSourceType.RowData, ColumnName = "PhoneNumber2" } 
                    }, 
                    new Renvaren.Controls.AdvancedList.ImageCell 
                    {  
                        AutoHeight = true, 
                        AutoResize = true, 
                        AutoTransparent = true, 
                        ImageList = parameters.TemplateImages, 
                        ImageIndex = iconIndex, 
                        Bounds = new System.Drawing.Rectangle(13, 10, 32, 32), 
                        Name = "ContactImage" 
                    },                 
                    new Renvaren.Controls.AdvancedList.TextCell 
                    { 
                        ForeColor =  Program.ThemeColours.MenuItemNumberText,
                        Alignment = Renvaren.Controls.AdvancedList.Alignment.TopLeft,
                        Name = "KeyCue2", 
                        TextFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold), 
                        Bounds = new System.Drawing.Rectangle(8, 8, 16, 16), 
                        CellSource = { SourceType = Renvaren.Controls.AdvancedList.CellSourceType.Constant, ConstantData = "2" }, 
                        Visible = parameters.ElementsVisible
                    }
                }
            };

            // The coordinates above are given before ScaleTemplate runs. The caller receives the
            // result of ScaleTemplate, not _template itself.
            return _template.ScaleTemplate();
        }
    }
}
