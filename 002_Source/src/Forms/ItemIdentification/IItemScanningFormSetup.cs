/*
 * Defines what an item-scanning form must offer the scanning logic. It covers message prompts that
 * return a bool, workflow back and next steps, and adding and highlighting item rows. It also
 * covers reading the item and quantity entry fields, a quantity-editing mode and a pause flag.
 * Because it extends IProgressReporter, any implementing form can be passed wherever a progress
 * reporter is expected.
 */
using System;
using System.Windows.Forms;
using Evvinia.Controls;

namespace Evvinia.CEApp.Processes.ItemIdentification {
	internal interface IItemScanningForm : IProgressReporter {
		bool Say(string warningName, string defaultText, params object[] args);
		bool Say(MessageBoxIcon icon, string warningName, string defaultText, params object[] args);
		bool Ask(string warningName, string defaultText, params object[] args);
		bool Ask(MessageBoxIcon icon, string warningName, string defaultText, params object[] args);
		bool Confirm(string warningName, string defaultText, params object[] args);
		void WorkFlowBack();
        void WorkFlowNext(int resultCode);
		void AddNewItem(IdentifiableItem itemToAdd);
		void MoveHighlightToNext();
        void InitialiseItemEntryField();
        String GetItemEntryFieldValue();
        String QuantityEntryFieldValue { get; set; }
		void StartQuantityEditing(int line, string statusText);
		void EndQuantityEditing();
		bool AutoCalculateQty { get; }
		bool PrePopulatePendingQty { get; }
		IdentifiableItem GetSelectedItem();
		int ActiveRowIndex { get; set; }
		MNTextBoxEvent LatestScanningEvent { get; }
		bool Paused { get; set; }
	}
}
