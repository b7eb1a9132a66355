/*
 * Describes the row template for a reject message: a single bold 10-point centred text cell,
 * filled from the "RejectMessage" input column with AutoHeight set. The cell starts at y 30
 * although the row's Height is 20. The layout passes through ScaleTemplate before it is returned.
 */
using Renvaren.Controls.AdvancedList;

using Evvinia.CEApp.Forms;
using Evvinia.Controls;

namespace Evvinia.CEApp.Templates.JobSummary
{
	public class RejectMessage: ITemplate
	{
		public RowTemplate GenerateTemplate(TemplateParameters parameters)
		{
			RowTemplate result =
				new RowTemplate()
				{
					Name = "JobSummary.RejectMessage",
					Height = 20,
					BackColor = Program.ThemeColours.ThemeStandardTransparent,
					CellTemplates =
					{
						new TextCell()
						{
							Alignment = Renvaren.Controls.AdvancedList.Alignment.MiddleCenter,
							ForeColor = Program.ThemeColours.ThemeStandardText,
							Bounds = new System.Drawing.Rectangle(10, 30, 220, -1),
							TextFont = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold),
							AutoHeight = true,
							Name = "RejectMessage",
							CellSource =
							{
								SourceType = CellSourceType.InputColumn,
								ColumnName = "RejectMessage",
							}
						},
					},
				};

			return result.ScaleTemplate();
		}
	}
}
