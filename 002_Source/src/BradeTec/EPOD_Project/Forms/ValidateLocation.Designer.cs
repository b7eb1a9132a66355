using System.Drawing;
using System.Windows.Forms;
using Evvinia.Controls;
using Evvinia.Utils;

namespace Evvinia.CEApp.Forms
{
   partial class ValidateLocation
   {
      /// <summary>
      /// Required designer variable.
      /// </summary>
      private System.ComponentModel.IContainer components = null;

      /// <summary>
      /// Clean up any resources being used.
      /// </summary>
      /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
      protected override void Dispose(bool disposing)
      {
         if (disposing && (components != null))
         {
            components.Dispose();
         }
         if (txtLocationID != null)
         {
            txtLocationID.Dispose();
         }
         base.Dispose(disposing);
      }

      #region Windows Form Designer generated code

      /// <summary>
      /// Required method for Designer support - do not modify
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ValidateLocation));
         this.pnlContainer = new System.Windows.Forms.Panel();
         this.pnlEnterLocation = new System.Windows.Forms.Panel();
         this.txtLocationID = new Evvinia.Controls.BarcodeEnabledMaskedTextBox();
         this.lnlEntLocID = new System.Windows.Forms.Label();
         this.pnlSimpleConfirm = new System.Windows.Forms.Panel();
         this.advConfirmAddress = new Renvaren.Controls.AdvancedList.AdvancedList();
         this.HeaderRow = new Renvaren.Controls.AdvancedList.RowTemplate();
         this.txtHeader = new Renvaren.Controls.AdvancedList.TextCell();
         this.AddressTemplate = new Renvaren.Controls.AdvancedList.RowTemplate();
         this.txtAddress = new Renvaren.Controls.AdvancedList.TextCell();
         this.PostCode = new Renvaren.Controls.AdvancedList.TextCell();
         this.pnlContainer.SuspendLayout();
         this.pnlEnterLocation.SuspendLayout();
         this.pnlSimpleConfirm.SuspendLayout();
         this.SuspendLayout();
         // 
         // pnlContainer
         // 
         this.pnlContainer.BackColor = System.Drawing.Color.Transparent;
         this.pnlContainer.Controls.Add(this.pnlSimpleConfirm);
         this.pnlContainer.Controls.Add(this.pnlEnterLocation);
         this.pnlContainer.Location = new System.Drawing.Point(3, 35);
         this.pnlContainer.Name = "pnlContainer";
         this.pnlContainer.Size = new System.Drawing.Size(234, 230);
         // 
         // pnlEnterLocation
         // 
         this.pnlEnterLocation.BackColor = System.Drawing.Color.Transparent;
         this.pnlEnterLocation.Controls.Add(this.txtLocationID);
         this.pnlEnterLocation.Controls.Add(this.lnlEntLocID);
         this.pnlEnterLocation.Dock = System.Windows.Forms.DockStyle.Top;
         this.pnlEnterLocation.Location = new System.Drawing.Point(0, 0);
         this.pnlEnterLocation.Name = "pnlEnterLocation";
         this.pnlEnterLocation.Size = new System.Drawing.Size(234, 61);
         // 
         // txtLocationID
         // 
         this.txtLocationID.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this.txtLocationID.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
         this.txtLocationID.BarcodeEnabled = true;
         this.txtLocationID.DenyFocusChange = false;
         this.txtLocationID.ErrorColour = System.Drawing.Color.Red;
         this.txtLocationID.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
         this.txtLocationID.HandleEnter = true;
         this.txtLocationID.IdentifierTypes = new string[] {
        "ValidateLocation"};
         this.txtLocationID.LastInputMethod = Evvinia.Utils.HelperUtils.InputMethod.Keyboard;
         this.txtLocationID.LastScannedSymbology = "";
         this.txtLocationID.Location = new System.Drawing.Point(17, 26);
         this.txtLocationID.MaxFieldLength = 32767;
         this.txtLocationID.MinFieldLength = 1;
         this.txtLocationID.Name = "txtLocationID";
         this.txtLocationID.PreventTextEntryWhenNoKeySymbology = false;
         this.txtLocationID.Size = new System.Drawing.Size(196, 29);
         this.txtLocationID.SuppressScannedText = false;
         this.txtLocationID.TabIndex = 1;
         this.txtLocationID.TruncateScannedInput = false;
         this.txtLocationID.UpperCase = true;
         this.txtLocationID.ValidColour = System.Drawing.Color.Empty;
         this.txtLocationID.OnScanEvent += new Evvinia.Controls.BarcodeEnabledMaskedTextBox.ScanEvent(this.OnScanEvent);
         this.txtLocationID.OnBadScanEvent += new Evvinia.Controls.BarcodeEnabledMaskedTextBox.ScanEvent(this.OnBadScan);
         this.txtLocationID.EnterEvent += new Evvinia.Controls.BarcodeEnabledMaskedTextBox.EnteredEvent(this.OnEnterEvent);
         // 
         // lnlEntLocID
         // 
         this.lnlEntLocID.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this.lnlEntLocID.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
         this.lnlEntLocID.Location = new System.Drawing.Point(17, 3);
         this.lnlEntLocID.Name = "lnlEntLocID";
         this.lnlEntLocID.Size = new System.Drawing.Size(199, 20);
         this.lnlEntLocID.Text = "Enter Location ID:";
         // 
         // pnlSimpleConfirm
         // 
         this.pnlSimpleConfirm.BackColor = System.Drawing.Color.Yellow;
         this.pnlSimpleConfirm.Controls.Add(this.advConfirmAddress);
         this.pnlSimpleConfirm.Dock = System.Windows.Forms.DockStyle.Top;
         this.pnlSimpleConfirm.Location = new System.Drawing.Point(0, 61);
         this.pnlSimpleConfirm.Name = "pnlSimpleConfirm";
         this.pnlSimpleConfirm.Size = new System.Drawing.Size(234, 162);
         // 
         // advConfirmAddress
         // 
         this.advConfirmAddress.BackColor = System.Drawing.Color.Transparent;
         this.advConfirmAddress.DataRows.Clear();
         this.advConfirmAddress.DataRows.Add(new Renvaren.Controls.AdvancedList.Row(1, 0, -1, -1, new string[] {
            resources.GetString("advConfirmAddress.DataRows"),
            resources.GetString("advConfirmAddress.DataRows1")}));
         this.advConfirmAddress.Dock = System.Windows.Forms.DockStyle.Fill;
         this.advConfirmAddress.GridLines = false;
         this.advConfirmAddress.HeaderRow = new Renvaren.Controls.AdvancedList.HeaderRow(0, new string[] {
            resources.GetString("advConfirmAddress.HeaderRow")});
         this.advConfirmAddress.Location = new System.Drawing.Point(0, 0);
         this.advConfirmAddress.Name = "advConfirmAddress";
         this.advConfirmAddress.ShowHeader = true;
         this.advConfirmAddress.ShowScrollbar = false;
         this.advConfirmAddress.Size = new System.Drawing.Size(234, 162);
         this.advConfirmAddress.TabIndex = 1;
         this.advConfirmAddress.Templates.Add(this.HeaderRow);
         this.advConfirmAddress.Templates.Add(this.AddressTemplate);
         this.advConfirmAddress.TouchScrolling = true;
         // 
         // HeaderRow
         // 
         this.HeaderRow.CellTemplates.Add(this.txtHeader);
         this.HeaderRow.Height = 48;
         this.HeaderRow.Name = "HeaderRow";
         // 
         // txtHeader
         // 
         this.txtHeader.AutoHeight = true;
         this.txtHeader.DesignName = "txtHeader";
         this.txtHeader.Location = new System.Drawing.Point(18, 0);
         this.txtHeader.Size = new System.Drawing.Size(215, 56);
         this.txtHeader.TextFont = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
         // 
         // AddressTemplate
         // 
         this.AddressTemplate.CellTemplates.Add(this.txtAddress);
         this.AddressTemplate.CellTemplates.Add(this.PostCode);
         this.AddressTemplate.Name = "AddressTemplate";
         // 
         // txtAddress
         // 
         this.txtAddress.AutoHeight = true;
         this.txtAddress.CellSource.ColumnIndex = 0;
         this.txtAddress.DesignName = "txtAddress";
         this.txtAddress.Location = new System.Drawing.Point(17, 0);
         this.txtAddress.Size = new System.Drawing.Size(-1, 16);
         this.txtAddress.TextFont = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
         // 
         // PostCode
         // 
         this.PostCode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
         this.PostCode.AutoHeight = true;
         this.PostCode.CellSource.ColumnIndex = 1;
         this.PostCode.DesignName = "PostCode";
         this.PostCode.Location = new System.Drawing.Point(17, 16);
         this.PostCode.Size = new System.Drawing.Size(-1, 16);
         this.PostCode.TextFont = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
         // 
         // ValidateLocation
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
         this.ClientSize = new System.Drawing.Size(240, 268);
         this.Controls.Add(this.pnlContainer);
         this.Name = "ValidateLocation";
         this.Load += new System.EventHandler(this.ValidateLocationLoad);
         this.pnlContainer.ResumeLayout(false);
         this.pnlEnterLocation.ResumeLayout(false);
         this.pnlSimpleConfirm.ResumeLayout(false);
         this.ResumeLayout(false);

      }

      #endregion

      private System.Windows.Forms.Panel pnlContainer;
      private System.Windows.Forms.Panel pnlEnterLocation;
      private System.Windows.Forms.Label lnlEntLocID;
      private Evvinia.Controls.BarcodeEnabledMaskedTextBox txtLocationID;
      private System.Windows.Forms.Panel pnlSimpleConfirm;
      private Renvaren.Controls.AdvancedList.AdvancedList advConfirmAddress;
      private Renvaren.Controls.AdvancedList.RowTemplate HeaderRow;
      private Renvaren.Controls.AdvancedList.TextCell txtHeader;
      private Renvaren.Controls.AdvancedList.RowTemplate AddressTemplate;
      private Renvaren.Controls.AdvancedList.TextCell txtAddress;
      private Renvaren.Controls.AdvancedList.TextCell PostCode;
   }
}
