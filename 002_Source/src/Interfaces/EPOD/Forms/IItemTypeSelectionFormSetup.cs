/*
 * Holds an item-type selection screen's choices, item id and texts, and the
 * ItemTypeSelectionForm.StatusListItem the user entered.
 */
using System.Collections.Generic;

namespace Evvinia.CEApp.Forms {
	public interface IItemTypeSelectionParams {
        List<ItemTypeSelectionForm.StatusListItem> StatusList { get; set; }
        string ItemID { get; set; }
		string ScreenTitle { get; set; }
        string StatusText { get; set; }
		ItemTypeSelectionForm.StatusListItem EnteredItem { get; set; }
	}
}
