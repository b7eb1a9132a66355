/*
 * Describes a schedule row that shows a job's required time and estimated arrival side by side.
 * GetJobSummary fills the element's RequiredTime and EstimatedArrivalTime, and the two same-named
 * cells of the template from GenerateTemplate read them by column name.
 */
using Renvaren.Controls.AdvancedList;

using Evvinia.CEApp.Forms;
using Evvinia.Controls;

namespace Evvinia.CEApp.Templates.JobSummary
{
	public class ScheduleInformation: ITemplate
	{
		public static SummaryElement GetJobSummary(IJobInfo jobInfo)
		{
			string requiredTime = null;
			string estimatedArrivalTime = null;

			// An empty RequiredTime is turned into null, so either missing value reaches the
			// element as null.
			if (!string.IsNullOrEmpty(jobInfo.RequiredTime))
			{
				requiredTime = jobInfo.RequiredTime;
			}

			// The arrival time is prefixed with the "ETA" text from the JobSummaryForm translator;
			// if that text is "ETA" and JobETA is "14:30", the value is "ETA 14:30".
			if (!string.IsNullOrEmpty(jobInfo.JobETA))
			{
				estimatedArrivalTime
					= string.Format("{0} {1}", TranslatorFactory.ForName("JobSummaryForm").Text("ETA"), jobInfo.JobETA);
			}

			return new SummaryElement("JobSummary.ScheduleInformation")
			{
				RequiredTime = requiredTime,
				EstimatedArrivalTime = estimatedArrivalTime
			};
		}

		public RowTemplate GenerateTemplate(TemplateParameters parameters)
		{
			// The required time is right-aligned across x 12 to 122 and the ETA is left-aligned
			// from x 116, so the two meet near the middle of the row.
			RowTemplate result =
				new RowTemplate()
				{
					Name = "JobSummary.ScheduleInformation",
					Height = 27,
					BackColor = Program.ThemeColours.ThemeStandardTransparent,
					CellTemplates =
					{
						new TextCell()
						{
							Alignment = Alignment.MiddleRight,
							ForeColor = Program.ThemeColours.JSScheduleJobTimeText,
							Bounds = new System.Drawing.Rectangle(12, 0, 110, 27),
							TextFont = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold),
							Name = "RequiredTime",
							CellSource =
							{
								SourceType = CellSourceType.InputColumn,
								ColumnName = "RequiredTime",
							}
						},
						new TextCell()
						{
							Alignment = Alignment.MiddleLeft,
							ForeColor = Program.ThemeColours.JSScheduleJobETAText,
							Bounds = new System.Drawing.Rectangle(116, 0, 110, 27),
							TextFont = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold),
							Name = "EstimatedArrivalTime",
							CellSource =
							{
								SourceType = CellSourceType.InputColumn,
								ColumnName = "EstimatedArrivalTime",
							}
						},
					},
				};

			return result.ScaleTemplate();
		}
	}
}
