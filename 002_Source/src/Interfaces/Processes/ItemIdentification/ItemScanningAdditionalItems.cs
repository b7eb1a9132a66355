/*
 * Sets when additional items are prompted for; Optionally is the same value as IfNoItems.
 */
namespace Evvinia.CEApp.Processes.ItemIdentification {
	public enum AdditionalItemPromptType { Never, Always, IfNoItems, Optionally = IfNoItems }
}
