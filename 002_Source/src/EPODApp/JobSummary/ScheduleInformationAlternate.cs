/*
 * Describes a schedule row that shows only a job's verbose required time, in one right-aligned
 * bold 11-point cell filled from the "RequiredTime" column.
 */
using Renvaren.Controls.AdvancedList;

using Evvinia.CEApp.Forms;
using Evvinia.Controls;

namespace Evvinia.CEApp.Templates.JobSummary
{
	public class ScheduleInformationAlternate: ITemplate
	{
		public static SummaryElement GetJobSummary(IJobInfo jobInfo)
		{
			// A null or empty RequiredTimeVerbose shows as the literal "Unknown", which is not
			// passed through the translator; the single-argument format leaves the chosen string
			// unchanged.
			string requiredTime = jobInfo.RequiredTimeVerbose;

			return new SummaryElement("JobSummary.ScheduleInformationAlternate")
			{
				RequiredTime = string.Format("{0}", (string.IsNullOrEmpty(requiredTime) ? "Unknown" : requiredTime)),
			};
		}

		public RowTemplate GenerateTemplate(TemplateParameters parameters)
		{
			RowTemplate result =
				new RowTemplate()
				{
					Name = "JobSummary.ScheduleInformationAlternate",
					Height = 27,
					BackColor = Program.ThemeColours.ThemeStandardTransparent,
					CellTemplates =
					{
						new TextCell()
						{
							Alignment = Alignment.MiddleRight,
							ForeColor = Program.ThemeColours.JSScheduleJobTimeText,
							Bounds = new System.Drawing.Rectangle(6, 0, -1, 27),
							TextFont = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold),
							Name = "RequiredTime",
							CellSource =
							{
								SourceType = CellSourceType.InputColumn,
								ColumnName = "RequiredTime",
							}
						},
					},
				};

			return result.ScaleTemplate();
		}
	}
}
