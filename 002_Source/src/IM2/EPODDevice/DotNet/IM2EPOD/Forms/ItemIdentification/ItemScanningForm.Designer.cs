namespace Evvinia.CEApp.Forms.ItemIdentification
{
	using System.Collections.Generic;
	using Evvinia.Controls;
	using Evvinia.CEApp.Processes.ItemIdentification;
	using Evvinia.CEApp.Processes;
	using Evvinia.CEApp.ProcessControl;
	using System.Linq;

    public partial class ItemScanningForm
    {
        private string ScreenTitle
        {
            get
            {
                return this.screenTitle;
            }
            set
            {
                this.screenTitle = value;
            }
        }
        private bool editingQty
        {
            get
            {
                return this.editingQuantity;
            }
            set
            {
                this.editingQuantity = value;
            }
        }
        private IdentifiableItemBoundList DataCollection
        {
            get
            {
                return this.dataCollection;
            }
            set
            {
                this.dataCollection = value;
            }
        }
        private string[] IdentifierTypes
        {
            get
            {
                return this.identifierTypes;
            }
            set
            {
                this.identifierTypes = value;
            }
        }
        private bool ReadOnly
        {
            get
            {
                return this.readOnly;
            }
            set
            {
                this.readOnly = value;
                if (value)
                {
                    this.setStatusEnabled = false;
                    this.setStatusAllEnabled = false;
                    this.restartScanningEnabled = false;
                    this.manualEntryEnabled = false;
                    this.btnShowHideInput.Enabled = false;
                    this.txtItemEntry.Enabled = false;
                    this.doneEnabled = false;
                    this.btnStatus.Enabled = false;
                    this.lblStatus.Enabled = false;
                    this.UpdateKeyLegend(ItemScanningForm.KeyLegendType.ReadOnly);
                }
                else
                {
					setStatusEnabled = true;
					setStatusAllEnabled = DataCollection.Where(i => !i.IsAdditional).Count() >= observer.SetStatusForAllItemsOptions.MinimumItemsRequired;
                    restartScanningEnabled = true;
                    manualEntryEnabled = true;
                    doneEnabled = true;
                }
                LayoutBaseForm.LayoutManager.PositionSoftKeys(this);
            }
        }
		public void SetupProperties(string screenTitle, IdentifiableItemBoundList dataCollection, IEnumerable<string> identifierTypes, bool readOnly)
		{            
			ScreenTitle = screenTitle;
			DataCollection = dataCollection;
			IdentifierTypes = identifierTypes.ToArray();
			ReadOnly = readOnly;
		}
        private int PanelUpperAnchorHeight
        {
            get
            {
                return this.panelUpperAnchorHeight;
            }
            set
            {
                this.panelUpperAnchorHeight = value;
            }
        }
        private string FooterMoveText
        {
            get
            {
                return this.footerMoveText;
            }
            set
            {
                this.footerMoveText = value;
            }
        }
        private System.Collections.Generic.Dictionary<ItemScanningForm.KeyLegendType, string> FooterBundle = new System.Collections.Generic.Dictionary<ItemScanningForm.KeyLegendType, string>();
        private string screenTitle;
        private bool editingQuantity;
        private IdentifiableItemBoundList dataCollection;
        private string[] identifierTypes;
        private int panelUpperAnchorHeight;
        private string footerMoveText;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panelUpper;
        private System.Windows.Forms.Panel panelLower;
        private Renvaren.Controls.OutlookControls.ImageButton btnShowHideInput;
        private System.Windows.Forms.LinkLabel lblStatus;
        private System.Windows.Forms.Timer inputPanelTimer;
        private Renvaren.Controls.AdvancedList.AdvancedList listItems;
        private Evvinia.Controls.BarcodeEnabledMaskedTextBox txtItemEntry;
        private System.Windows.Forms.TextBox txtQtyEntry;
        private Renvaren.Controls.OutlookControls.ImageButton btnStatus;

        public enum KeyLegendType
        {
            Default,
            CanSelectItem,
            CanEditQuantity,
            EditingQuantity,
            ReadOnly,
        }
    }
}
