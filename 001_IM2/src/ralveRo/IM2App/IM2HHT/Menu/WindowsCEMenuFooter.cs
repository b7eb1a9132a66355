/*
 * Builds the row template for a menu footer strip: a 15-high row of six cells. The top band is 4
 * high and is white from x 2 to 159, between 2-wide edges in the form background colour. The lower
 * band starts at y 4 and is white only from x 2 to 80, with background colour on either side. The
 * layout is given in unscaled units, and ScaleTemplate adjusts it before it is returned.
 */
namespace Evvinia.CEApp.ProcessControl.Layouts
{
	using System.Drawing;
	using Renvaren.Controls.AdvancedList;
	using Evvinia.Controls;
	using Evvinia.CEApp.ProcessControl;
	
	public class WindowsCEMenuFooter : ITemplate
	{
		public RowTemplate GenerateTemplate(TemplateParameters parameters)
		{
			RowTemplate tmpl = new RowTemplate();
			tmpl.Height = 15;
			
			var outerleft1 = new Cell() {Bounds = new Rectangle(0, 0, 2, 4), BackColor = Program.ThemeColours.BaseFormBackColor};
			var outermiddle1 = new Cell() {Bounds = new Rectangle(2, 0, 157, 4), BackColor = Color.White};
			var outerright1 = new Cell() {Bounds = new Rectangle(159, 0, 2, 4), BackColor = Program.ThemeColours.BaseFormBackColor};
			var outerleft2 = new Cell() {Bounds = new Rectangle(0, 4, 2, 12), BackColor = Program.ThemeColours.BaseFormBackColor};
			var outerleft3 = new Cell() {Bounds = new Rectangle(2, 4, 78, 12), BackColor = Color.White};
			var outerright2 = new Cell() {Bounds = new Rectangle(80, 4, 81, 12), BackColor = Program.ThemeColours.BaseFormBackColor};
			
			tmpl.CellTemplates.Add(outerleft1);
			tmpl.CellTemplates.Add(outermiddle1);
			tmpl.CellTemplates.Add(outerright1);
			tmpl.CellTemplates.Add(outerleft2);
			tmpl.CellTemplates.Add(outerleft3);
			tmpl.CellTemplates.Add(outerright2);
			
			return tmpl.ScaleTemplate();
		}
	}
}
