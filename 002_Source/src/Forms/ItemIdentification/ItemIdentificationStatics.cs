/*
 * Lists the item-identification row template variants, in S_ and N_ families with Selected, Con,
 * Add and Masked combinations.
 */
using Evvinia.CEApp.Processes;

namespace Evvinia.CEApp.Forms.ItemIdentification {
	public enum ItemTemplate {
		S_Normal,
		S_Normal_Selected,
		S_Normal_Con,
		S_Normal_Con_Selected,
		S_Normal_Add_Selected,
		S_Normal_Con_Add_Selected,
		N_Normal,
		N_Normal_Selected,
		N_Normal_Add_Selected,
		N_Normal_Masked_Selected,
		N_Normal_Add_Masked_Selected
	}
}
