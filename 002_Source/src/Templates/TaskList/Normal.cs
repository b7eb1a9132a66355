using System.Windows.Forms;

using Renvaren.Controls.AdvancedList;

using Evvinia.Host.Common;
using Evvinia.Components.AdvancedList.CF2;
using Evvinia.Utils;
using Evvinia.CeUtils;
using Evvinia.PocketCE;
using Evvinia.Portable;
using TImages=Evvinia.Resources.Images;
using Evvinia.Entity.Data.Interfaces;
using Evvinia.UICore.Interfaces;

using BraneRio;
using Evvinia.UICoreCE.StateControl;
using Evvinia.Controls;
using Renvaren.Controls.AdvancedComboBox;
using Evvinia.Components.AdvancedComboBox.CF2;
using Evvinia.Data.CF2;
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
