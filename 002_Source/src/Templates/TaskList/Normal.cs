/*
 * Builds the standard task-list row from the two base cells, then task size and actual end on the
 * y 20 line and the summary at y 40. Selected reuses it with the selection gradient.
 */
using System.Windows.Forms;

using Renvaren.Controls.AdvancedList;

using Evvinia.Utils;
using TImages=Evvinia.Resources.Images;

using BraneRio;
using Evvinia.Controls;
using Renvaren.Controls.AdvancedComboBox;
using EntitySpaces.Interfaces;

namespace Evvinia.CEApp.Templates.TaskList {
	public class Normal : TaskTemplateBase {
		public override RowTemplate GenerateTemplate(TemplateParameters parameters) {
			return MakeTemplate(parameters,
				 TaskSizeDisplayCell(20) ,
				 ReadableSummaryCell(40) ,
				 TaskActualEndDisplay(20)
			);
		}
	}

	public class Selected : Normal {
		protected override bool IsSelected { get { return true; } }
	}
}
