/*
 * Builds an alternate description row showing the leg number, the service code and the description
 * with its size in brackets, all in 11-point bold centred text. GetJobSummary puts the leg number
 * in Cust1 and the service code in Cust2. GenerateTemplate binds its three cells to Cust1, Cust2
 * and JobDescription.
 */
using System;
using Evvinia.Controls;

namespace Evvinia.CEApp.Templates.JobSummary
{
    public class DescriptionAlternate : ITemplate
    {
        /// <summary>
        /// Unlike Description, there is no JobSize check here. An empty size still produces the
        /// brackets, so "Pallet" with no size becomes "Pallet ()".
        /// </summary>
        public static CEApp.Forms.SummaryElement GetJobSummary(IJobInfo jobInfo)
        {
            return new CEApp.Forms.SummaryElement("JobSummary.DescriptionAlternate")
            {
                Cust1 = jobInfo.LegNumber,
                Cust2 = jobInfo.ServiceCode,
                JobDescription = String.Format("{0} ({1})", jobInfo.JobShortDescription, jobInfo.JobSize)
            };
        }

        /// <summary>
        /// The three cells span x 4 to 54, 41 to 91 and 69 to 232 in a 27-high row. Each centres
        /// its text within its own bounds, and those bounds overlap.
        /// </summary>
        public Renvaren.Controls.AdvancedList.RowTemplate GenerateTemplate(TemplateParameters parameters)
        {
            Renvaren.Controls.AdvancedList.RowTemplate _template = new Renvaren.Controls.AdvancedList.RowTemplate
            {
                Name = "JobSummary.DescriptionAlternate",
                Height = 27,
                BackColor = Program.ThemeColours.ThemeStandardTransparent,
                CellTemplates = 
                { 
                    new Renvaren.Controls.AdvancedList.TextCell 
                    { 
                        // This cell's Name, "Leg No", differs from the column it reads. ColumnName
                        // "Cust1" is what binds it to the leg number set in GetJobSummary.
                        Alignment = Renvaren.Controls.AdvancedList.Alignment.MiddleCenter,
                        ForeColor = Program.ThemeColours.ThemeStandardText,
                        Name = "Leg No", 
                        TextFont = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold), 
                        Bounds = new System.Drawing.Rectangle(4, 0, 50, 27), 
                        CellSource = { SourceType = Renvaren.Controls.AdvancedList.CellSourceType.RowData, ColumnName = "Cust1" } 
                    },
                     new Renvaren.Controls.AdvancedList.TextCell 
                    { 
                        Alignment = Renvaren.Controls.AdvancedList.Alignment.MiddleCenter,
                        ForeColor = Program.ThemeColours.ThemeStandardText,
                        Name = "ServiceCode", 
                        TextFont = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold), 
                        Bounds = new System.Drawing.Rectangle(41, 0, 50, 27), 
                        CellSource = { SourceType = Renvaren.Controls.AdvancedList.CellSourceType.RowData, ColumnName = "Cust2" } 
                    },
                    new Renvaren.Controls.AdvancedList.TextCell 
                    { 
                        Alignment = Renvaren.Controls.AdvancedList.Alignment.MiddleCenter,
                        ForeColor = Program.ThemeColours.ThemeStandardText,
                        Name = "JobDescription", 
                        TextFont = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold), 
                        Bounds = new System.Drawing.Rectangle(69, 0, 163, 27), 
                        CellSource = { SourceType = Renvaren.Controls.AdvancedList.CellSourceType.RowData, ColumnName = "JobDescription" } 
                    }
                }
            };
            // The result of ScaleTemplate is returned, not the unscaled _template.
            return _template.ScaleTemplate();
        }
    }
}
