/*
 * Holds a status selection screen's choices and texts, and returns the
 * StatusSelectionForm.StatusListItem the user entered.
 */
using System.Collections.Generic;

namespace Evvinia.CEApp.Forms {
    public interface IStatusSelectionParams {
        List<StatusSelectionForm.StatusListItem> StatusList { get; set; }
		string ScreenTitle { get; set; }
        string HeaderTitle { get; set; }
        string ExplanatoryText { get; set; }
        StatusSelectionForm.StatusListItem EnteredItem { get; set; }
    }
}
