/*
 * Produces a single-line job description row. GetJobSummary builds the text from the job's short
 * description, adding the job size when one exists. GenerateTemplate shows that text in one bold
 * cell bound to "JobDescription".
 */
using System;
using Evvinia.Controls;

namespace Evvinia.CEApp.Templates.JobSummary
{
    public class Description : ITemplate
    {
        /// <summary>
        /// A null or empty JobSize gives the short description alone. Otherwise the two are joined
        /// with " - ", so "Pallet" with size "L" becomes "Pallet - L".
        /// </summary>
        public static CEApp.Forms.SummaryElement GetJobSummary(IJobInfo jobInfo)
        {
            if (String.IsNullOrEmpty(jobInfo.JobSize))
            {
                return new CEApp.Forms.SummaryElement("JobSummary.Description")
                {
                    JobDescription = jobInfo.JobShortDescription,
                };
            }
            return new CEApp.Forms.SummaryElement("JobSummary.Description")
            {
                JobDescription = String.Format("{0} - {1}", jobInfo.JobShortDescription, jobInfo.JobSize)
            };
        }

        /// <summary>
        /// One 228x27 cell at x 5 fills the full 27-high row, with text vertically centred and left
        /// aligned.
        /// </summary>
        public Renvaren.Controls.AdvancedList.RowTemplate GenerateTemplate(TemplateParameters parameters)
        {
            Renvaren.Controls.AdvancedList.RowTemplate _template = new Renvaren.Controls.AdvancedList.RowTemplate
            {
                Name = "JobSummary.Description",
                Height = 27,
                BackColor = Program.ThemeColours.ThemeStandardTransparent,
                CellTemplates = 
                { 
                    new Renvaren.Controls.AdvancedList.TextCell 
                    { 
                        Alignment = Renvaren.Controls.AdvancedList.Alignment.MiddleLeft,
                        ForeColor = Program.ThemeColours.ThemeStandardText,
                        Name = "JobDescription", 
                        TextFont = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold), 
                        Bounds = new System.Drawing.Rectangle(5, 0, 228, 27), 
                        CellSource = { SourceType = Renvaren.Controls.AdvancedList.CellSourceType.RowData, ColumnName = "JobDescription" } 
                    }
                }
            };          
            // Bounds are unscaled until ScaleTemplate runs.
            return _template.ScaleTemplate();
        }
    }
}
