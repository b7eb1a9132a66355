/*
 * Describes a row that shows a single attribute value: one borderless, top-left-aligned 9-point
 * text cell, filled from the "AttributeValue" input column. AutoHeight is set, so the cell's
 * height follows its text, and the layout passes through ScaleTemplate before it is returned.
 */
using Evvinia.Controls;

using Renvaren.Controls.AdvancedList;

namespace Evvinia.CEApp.Templates.JobSummary
{
	public	class ValueOnly: ITemplate
	{
		public RowTemplate GenerateTemplate(TemplateParameters parameters)
		{
			RowTemplate result =
				new RowTemplate()
				{
					Name = "JobSummary.ValueOnly",
					Height = 20,
					BackColor = Program.ThemeColours.ThemeStandardTransparent,
					CellTemplates =
					{
						new TextCell()
						{
							Alignment = Renvaren.Controls.AdvancedList.Alignment.TopLeft,
							Border = BorderType.None,
							ForeColor = Program.ThemeColours.ThemeStandardText,
							Bounds = new System.Drawing.Rectangle(10, 10, 220, -1),
							TextFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular),
							AutoHeight = true,
							Name = "AttributeValue",
							CellSource =
							{
								SourceType = CellSourceType.InputColumn,
								ColumnName = "AttributeValue",
							}
						},
					},
				};

			return result.ScaleTemplate();
		}
	}
}
