/*
 * Builds the row template for warning messages in a select list: a 40-pixel-high row in the
 * theme's standard red with one bold 12-point Tahoma text cell filled from the WarningText column.
 */
using System.Drawing;
using Evvinia.Controls;
using Renvaren.Controls.AdvancedList;

namespace Evvinia.CEApp.Templates.Generic
{
	/// <summary>
	/// Defines the row template used for Warning messages in a select list
	/// </summary>
	public class Warning : ITemplate
	{
		/// <summary>
		/// The parameters argument is not read, so every call returns a fresh template built the
		/// same way.
		/// </summary>
		public RowTemplate GenerateTemplate(TemplateParameters parameters)
		{
			var template = new RowTemplate
				{
					Name = "Warning",
					Height = 40,
					ForeColor = Program.ThemeColours.StandardRed
				};

			var displayCell = new TextCell
				{
					Alignment = Alignment.TopLeft,
					TextFont = new Font("Tahoma", 12, FontStyle.Bold),
					Name = "WarningText",
					Bounds = new Rectangle(0, 7, -1, 30),
					AutoHeight = true,
					CellSource =
						{
							SourceType = CellSourceType.ConstantColumn,
							ColumnName = "WarningText"
						}
				};

			template.CellTemplates.Add(displayCell);

		    return template;
		}
	}
}
