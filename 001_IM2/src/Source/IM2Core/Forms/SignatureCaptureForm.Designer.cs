using System;

using System.Drawing;
using System.Windows.Forms;


namespace Evvinia.CEApp.Forms
{
    partial class SignatureCaptureForm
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
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Renvaren.Controls.OutlookControls.GradientColor gradientColor1 = new Renvaren.Controls.OutlookControls.GradientColor();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SignatureCaptureForm));
            this.panelLayout = new System.Windows.Forms.Panel();
            this.listChangePanelInstructions = new Evvinia.CEApp.Forms.UpsideDownList();
            this.panelInstructionsRow = new Renvaren.Controls.AdvancedList.RowTemplate();
            this.cellPanelInstructions = new Renvaren.Controls.AdvancedList.TextCell();
            this.panelInstructionsRowBold = new Renvaren.Controls.AdvancedList.RowTemplate();
            this.cellPanelInstructionsBold = new Renvaren.Controls.AdvancedList.TextCell();
            this.pnlLine = new System.Windows.Forms.Panel();
            this.lblDisputed = new System.Windows.Forms.Label();
            this.listSignatureInstructions = new Evvinia.CEApp.Forms.UpsideDownList();
            this.signatureInstructionsRow = new Renvaren.Controls.AdvancedList.RowTemplate();
            this.cellSignatureInstructions = new Renvaren.Controls.AdvancedList.TextCell();
            this.im2Ink = new Evvinia.CEApp.Forms.IM2Ink();
            this.listSummaryItemList = new Evvinia.CEApp.Forms.UpsideDownList();
            this.RowData = new Renvaren.Controls.AdvancedList.RowTemplate();
            this.cellData = new Renvaren.Controls.AdvancedList.TextCell();
            this.RowHeader = new Renvaren.Controls.AdvancedList.RowTemplate();
            this.cellHeader = new Renvaren.Controls.AdvancedList.TextCell();
            this.btnListUp = new Renvaren.Controls.OutlookControls.ImageButton();
            this.btnListDown = new Renvaren.Controls.OutlookControls.ImageButton();
            this.btnChangePanel = new Renvaren.Controls.OutlookControls.ImageButton();
            this.imgSigButton = new System.Windows.Forms.ImageList();
            this.timerRotate = new System.Windows.Forms.Timer();
            this.imgUSDSigButton = new System.Windows.Forms.ImageList();
            this.panelDetailedItemList = new System.Windows.Forms.Panel();
            this.panelSignature = new System.Windows.Forms.Panel();
            this.panelName = new System.Windows.Forms.Panel();
            this.panelLayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnListUp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnListDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnChangePanel)).BeginInit();
            this.panelDetailedItemList.SuspendLayout();
            this.panelSignature.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelLayout
            // 
            this.panelLayout.BackColor = System.Drawing.Color.White;
            this.panelLayout.Controls.Add(this.listChangePanelInstructions);
            this.panelLayout.Controls.Add(this.lblDisputed);
            this.panelLayout.Controls.Add(this.panelDetailedItemList);
            this.panelLayout.Controls.Add(this.panelSignature);
            this.panelLayout.Controls.Add(this.panelName);
            this.panelLayout.Controls.Add(this.listSummaryItemList);
            this.panelLayout.Controls.Add(this.btnChangePanel);
            this.panelLayout.Location = new System.Drawing.Point(2, 28);
            this.panelLayout.Name = "panelLayout";
            this.panelLayout.Size = new System.Drawing.Size(236, 239);
            this.panelLayout.Controls.SetChildIndex(this.btnChangePanel, 0);
            this.panelLayout.Controls.SetChildIndex(this.listSummaryItemList, 0);
            this.panelLayout.Controls.SetChildIndex(this.lblDisputed, 0);
            this.panelLayout.Controls.SetChildIndex(this.listChangePanelInstructions, 0);
            this.panelLayout.Controls.SetChildIndex(this.panelDetailedItemList, 0);
            this.panelLayout.Controls.SetChildIndex(this.panelSignature, 0);
            this.panelLayout.Controls.SetChildIndex(this.panelName, 0);
            // 
            // listChangePanelInstructions
            // 
            this.listChangePanelInstructions.AutoSelectRow = false;
            this.listChangePanelInstructions.BackColor = System.Drawing.Color.White;
            this.listChangePanelInstructions.BackgroundImage = null;
            this.listChangePanelInstructions.DataSource = null;
            this.listChangePanelInstructions.GridLines = false;
            this.listChangePanelInstructions.Location = new System.Drawing.Point(172, 8);
            this.listChangePanelInstructions.Name = "listChangePanelInstructions";
            this.listChangePanelInstructions.ScrollbarSmallChange = 16;
            this.listChangePanelInstructions.Size = new System.Drawing.Size(59, 32);
            this.listChangePanelInstructions.TabIndex = 0;
            this.listChangePanelInstructions.Templates.Add(this.panelInstructionsRow);
            this.listChangePanelInstructions.Templates.Add(this.panelInstructionsRowBold);
            this.listChangePanelInstructions.ToolTipAllCell = false;
            this.listChangePanelInstructions.TooltipBackColor = System.Drawing.SystemColors.Info;
            this.listChangePanelInstructions.TooltipForeColor = System.Drawing.SystemColors.InfoText;
            this.listChangePanelInstructions.UpSideDown = false;
            this.listChangePanelInstructions.Visible = true;
            this.listChangePanelInstructions.Click += new System.EventHandler(this.btnChangePanel_Click);
            // 
            // panelInstructionsRow
            // 
            this.panelInstructionsRow.CellTemplates.Add(this.cellPanelInstructions);
            this.panelInstructionsRow.Name = "panelInstructionsRow";
            // 
            // cellPanelInstructions
            // 
            this.cellPanelInstructions.AutoHeight = true;
            this.cellPanelInstructions.DesignName = "cellPanelInstructions";
            this.cellPanelInstructions.ForeColor = System.Drawing.Color.Red;
            this.cellPanelInstructions.Location = new System.Drawing.Point(0, 0);
            this.cellPanelInstructions.SelectedTextCompareOptions = System.Globalization.CompareOptions.IgnoreCase;
            this.cellPanelInstructions.Size = new System.Drawing.Size(-1, 16);
            this.cellPanelInstructions.TextFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            // 
            // panelInstructionsRowBold
            // 
            this.panelInstructionsRowBold.CellTemplates.Add(this.cellPanelInstructionsBold);
            this.panelInstructionsRowBold.Height = 32;
            this.panelInstructionsRowBold.Name = "panelInstructionsRowBold";
            // 
            // cellPanelInstructionsBold
            // 
            this.cellPanelInstructionsBold.Alignment = Renvaren.Controls.AdvancedList.Alignment.TopRight;
            this.cellPanelInstructionsBold.DesignName = "cellPanelInstructionsBold";
            this.cellPanelInstructionsBold.ForeColor = System.Drawing.Color.Red;
            this.cellPanelInstructionsBold.Location = new System.Drawing.Point(0, 0);
            this.cellPanelInstructionsBold.SelectedTextCompareOptions = System.Globalization.CompareOptions.IgnoreCase;
            this.cellPanelInstructionsBold.Size = new System.Drawing.Size(-1, 27);
            this.cellPanelInstructionsBold.TextFont = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            // 
            // pnlLine
            // 
            this.pnlLine.BackColor = System.Drawing.Color.FromArgb(0, 45, 86);
            this.pnlLine.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlLine.Location = new System.Drawing.Point(0, 1);
            this.pnlLine.Name = "pnlLine";
            this.pnlLine.Size = new System.Drawing.Size(236, 2);
            this.pnlLine.Visible = true;
            // 
            // lblDisputed
            // 
            this.lblDisputed.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lblDisputed.ForeColor = System.Drawing.Color.Red;
            this.lblDisputed.Location = new System.Drawing.Point(126, 7);
            this.lblDisputed.Name = "lblDisputed";
            this.lblDisputed.Size = new System.Drawing.Size(106, 20);
            this.lblDisputed.Text = "";
            this.lblDisputed.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.lblDisputed.Visible = false;
            // 
            // listSignatureInstructions
            // 
            this.listSignatureInstructions.AutoSelectRow = false;
            this.listSignatureInstructions.BackColor = System.Drawing.Color.Transparent;
            this.listSignatureInstructions.BackgroundImage = null;
            this.listSignatureInstructions.DataSource = null;
            this.listSignatureInstructions.GridLines = false;
            this.listSignatureInstructions.Location = new System.Drawing.Point(5, 1);
            this.listSignatureInstructions.Name = "listSignatureInstructions";
            this.listSignatureInstructions.ScrollbarSmallChange = 16;
            this.listSignatureInstructions.Size = new System.Drawing.Size(226, 38);
            this.listSignatureInstructions.TabIndex = 0;
            this.listSignatureInstructions.Templates.Add(this.signatureInstructionsRow);
            this.listSignatureInstructions.ToolTipAllCell = false;
            this.listSignatureInstructions.TooltipBackColor = System.Drawing.SystemColors.Info;
            this.listSignatureInstructions.TooltipForeColor = System.Drawing.SystemColors.InfoText;
            this.listSignatureInstructions.UpSideDown = false;
            this.listSignatureInstructions.Visible = true;
            // 
            // signatureInstructionsRow
            // 
            this.signatureInstructionsRow.CellTemplates.Add(this.cellSignatureInstructions);
            this.signatureInstructionsRow.Height = 38;
            this.signatureInstructionsRow.Name = "signatureInstructionsRow";
            // 
            // cellSignatureInstructions
            // 
            this.cellSignatureInstructions.Alignment = Renvaren.Controls.AdvancedList.Alignment.MiddleCenter;
            this.cellSignatureInstructions.AutoHeight = true;
            this.cellSignatureInstructions.DesignName = "cellSignatureInstructions";
            this.cellSignatureInstructions.ForeColor = System.Drawing.Color.Black;
            this.cellSignatureInstructions.Location = new System.Drawing.Point(0, 0);
            this.cellSignatureInstructions.SelectedTextCompareOptions = System.Globalization.CompareOptions.IgnoreCase;
            this.cellSignatureInstructions.Size = new System.Drawing.Size(-1, 38);
            this.cellSignatureInstructions.TextFont = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            // 
            // im2Ink
            // 
            this.im2Ink.BackColor = System.Drawing.Color.White;
            this.im2Ink.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.im2Ink.ForeColor = System.Drawing.Color.Black;
            this.im2Ink.GradientBackColor = gradientColor1;
            this.im2Ink.ImageSize = new System.Drawing.Size(228, 134);
            this.im2Ink.Location = new System.Drawing.Point(4, 40);
            this.im2Ink.Name = "im2Ink";
            this.im2Ink.PenWidth = 2F;
            this.im2Ink.ScrollBarHeight = 13;
            this.im2Ink.ScrollBarWidth = 13;
            this.im2Ink.ShowBackground = true;
            this.im2Ink.Size = new System.Drawing.Size(228, 134);
            this.im2Ink.TabIndex = 12;
            this.im2Ink.UpSideDown = false;
            // 
            // listSummaryItemList
            // 
            this.listSummaryItemList.AutoSelectRow = true;
            this.listSummaryItemList.BackColor = System.Drawing.Color.White;
            this.listSummaryItemList.BackgroundImage = null;
            this.listSummaryItemList.DataSource = null;
            this.listSummaryItemList.GridColor = System.Drawing.Color.Transparent;
            this.listSummaryItemList.GridLines = false;
            this.listSummaryItemList.Location = new System.Drawing.Point(2, 6);
            this.listSummaryItemList.Name = "listSummaryItemList";
            this.listSummaryItemList.ScrollbarSmallChange = 16;
            this.listSummaryItemList.ShowFooter = false;
            this.listSummaryItemList.ShowScrollbar = false;
            this.listSummaryItemList.Size = new System.Drawing.Size(138, 34);
            this.listSummaryItemList.TabIndex = 11;
            this.listSummaryItemList.Templates.Add(this.RowData);
            this.listSummaryItemList.Templates.Add(this.RowHeader);
            this.listSummaryItemList.ToolTipAllCell = false;
            this.listSummaryItemList.TooltipBackColor = System.Drawing.SystemColors.Info;
            this.listSummaryItemList.TooltipForeColor = System.Drawing.SystemColors.InfoText;
            this.listSummaryItemList.UpSideDown = false;
            // 
            // RowData
            // 
            this.RowData.CellTemplates.Add(this.cellData);
            this.RowData.Name = "RowData";
            // 
            // cellData
            // 
            this.cellData.DesignName = "cellData";
            this.cellData.ForeColor = System.Drawing.Color.Red;
            this.cellData.Location = new System.Drawing.Point(0, 0);
            this.cellData.SelectedTextCompareOptions = System.Globalization.CompareOptions.IgnoreCase;
            this.cellData.Size = new System.Drawing.Size(-1, 14);
            this.cellData.TextFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            // 
            // RowHeader
            // 
            this.RowHeader.CellTemplates.Add(this.cellHeader);
            this.RowHeader.Height = 30;
            this.RowHeader.Name = "RowHeader";
            // 
            // cellHeader
            // 
            this.cellHeader.Alignment = Renvaren.Controls.AdvancedList.Alignment.TopRight;
            this.cellHeader.DesignName = "cellHeader";
            this.cellHeader.ForeColor = System.Drawing.Color.Red;
            this.cellHeader.Location = new System.Drawing.Point(0, 0);
            this.cellHeader.SelectedBackColor = System.Drawing.Color.Transparent;
            this.cellHeader.SelectedForeColor = System.Drawing.Color.Red;
            this.cellHeader.SelectedTextCompareOptions = System.Globalization.CompareOptions.IgnoreCase;
            this.cellHeader.Size = new System.Drawing.Size(-1, 30);
            this.cellHeader.TextFont = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            // 
            // btnListUp
            // 
            this.btnListUp.AutoFocus = false;
            this.btnListUp.BackColor = System.Drawing.Color.Transparent;
            this.btnListUp.Checked = false;
            this.btnListUp.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnListUp.Enabled = true;
            this.btnListUp.ImageDefault = ((System.Drawing.Image)(resources.GetObject("btnListUp.ImageDefault")));
            this.btnListUp.ImagePressed = ((System.Drawing.Image)(resources.GetObject("btnListUp.ImagePressed")));
            this.btnListUp.ImageVgaDefault = ((System.Drawing.Image)(resources.GetObject("btnListUp.ImageVgaDefault")));
            this.btnListUp.ImageVgaPressed = ((System.Drawing.Image)(resources.GetObject("btnListUp.ImageVgaPressed")));
            this.btnListUp.Location = new System.Drawing.Point(0, 43);
            this.btnListUp.MaxStretchImageSize = new System.Drawing.Size(-1, -1);
            this.btnListUp.Name = "ImageButton";
            this.btnListUp.Size = new System.Drawing.Size(240, 11);
            this.btnListUp.TabIndex = 0;
            this.btnListUp.Visible = true;
            this.btnListUp.VistaButtonInflate = new System.Drawing.Size(0, 0);
            this.btnListUp.Click += new System.EventHandler(this.btnListUp_Click);
            // 
            // btnListDown
            // 
            this.btnListDown.AutoFocus = false;
            this.btnListDown.BackColor = System.Drawing.Color.Transparent;
            this.btnListDown.Checked = false;
            this.btnListDown.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.btnListDown.Enabled = true;
            this.btnListDown.ImageDefault = ((System.Drawing.Image)(resources.GetObject("btnListDown.ImageDefault")));
            this.btnListDown.ImagePressed = ((System.Drawing.Image)(resources.GetObject("btnListDown.ImagePressed")));
            this.btnListDown.ImageVgaDefault = ((System.Drawing.Image)(resources.GetObject("btnListDown.ImageVgaDefault")));
            this.btnListDown.ImageVgaPressed = ((System.Drawing.Image)(resources.GetObject("btnListDown.ImageVgaPressed")));
            this.btnListDown.Location = new System.Drawing.Point(0, 207);
            this.btnListDown.MaxStretchImageSize = new System.Drawing.Size(-1, -1);
            this.btnListDown.Name = "ImageButton";
            this.btnListDown.Size = new System.Drawing.Size(240, 11);
            this.btnListDown.TabIndex = 0;
            this.btnListDown.Visible = true;
            this.btnListDown.VistaButtonInflate = new System.Drawing.Size(0, 0);
            this.btnListDown.Click += new System.EventHandler(this.btnListDown_Click);
            // 
            // btnChangePanel
            // 
            this.btnChangePanel.AutoFocus = false;
            this.btnChangePanel.BackColor = System.Drawing.Color.Transparent;
            this.btnChangePanel.Checked = false;
            this.btnChangePanel.Enabled = true;
            this.btnChangePanel.ImageDefault = ((System.Drawing.Image)(resources.GetObject("btnChangePanel.ImageDefault")));
            this.btnChangePanel.ImageIndexDefault = 0;
            this.btnChangePanel.ImageIndexPressed = 0;
            this.btnChangePanel.ImageList = this.imgSigButton;
            this.btnChangePanel.ImagePressed = ((System.Drawing.Image)(resources.GetObject("btnChangePanel.ImagePressed")));
            this.btnChangePanel.Location = new System.Drawing.Point(140, 5);
            this.btnChangePanel.MaxStretchImageSize = new System.Drawing.Size(-1, -1);
            this.btnChangePanel.Name = "ImageButton";
            this.btnChangePanel.Size = new System.Drawing.Size(29, 32);
            this.btnChangePanel.StretchImage = true;
            this.btnChangePanel.TabIndex = 0;
            this.btnChangePanel.Visible = true;
            this.btnChangePanel.VistaButtonInflate = new System.Drawing.Size(0, 0);
            this.btnChangePanel.Click += new System.EventHandler(this.btnChangePanel_Click);
            // 
            // imgSigButton
            // 
            this.imgSigButton.ImageSize = new System.Drawing.Size(58, 64);
            this.imgSigButton.Images.Clear();
            this.imgSigButton.Images.Add(((System.Drawing.Image)(resources.GetObject("resource"))));
            this.imgSigButton.Images.Add(((System.Drawing.Image)(resources.GetObject("resource1"))));
            // 
            // imgUSDSigButton
            // 
            this.imgUSDSigButton.ImageSize = new System.Drawing.Size(58, 64);
            this.imgUSDSigButton.Images.Clear();
            this.imgUSDSigButton.Images.Add(((System.Drawing.Image)(resources.GetObject("resource2"))));
            this.imgUSDSigButton.Images.Add(((System.Drawing.Image)(resources.GetObject("resource3"))));
            // 
            // panelDetailedItemList
            // 
            this.panelDetailedItemList.BackColor = System.Drawing.Color.Transparent;
            this.panelDetailedItemList.Controls.Add(this.pnlLine);
            this.panelDetailedItemList.Controls.Add(this.btnListUp);
            this.panelDetailedItemList.Controls.Add(this.btnListDown);
            this.panelDetailedItemList.Location = new System.Drawing.Point(0, 40);
            this.panelDetailedItemList.Name = "panelDetailedItemList";
            this.panelDetailedItemList.Size = new System.Drawing.Size(236, 177);
            this.panelDetailedItemList.Controls.SetChildIndex(this.pnlLine, 0);
            this.panelDetailedItemList.Controls.SetChildIndex(this.btnListDown, 0);
            this.panelDetailedItemList.Controls.SetChildIndex(this.btnListUp, 0);
            this.panelDetailedItemList.Visible = false;
            // 
            // panelSignature
            // 
            this.panelSignature.BackColor = System.Drawing.Color.Transparent;
            this.panelSignature.Controls.Add(this.listSignatureInstructions);
            this.panelSignature.Controls.Add(this.im2Ink);
            this.panelSignature.Location = new System.Drawing.Point(0, 40);
            this.panelSignature.Name = "panelSignature";
            this.panelSignature.Size = new System.Drawing.Size(236, 177);
            this.panelSignature.Controls.SetChildIndex(this.im2Ink, 0);
            this.panelSignature.Controls.SetChildIndex(this.listSignatureInstructions, 0);
            this.panelSignature.Visible = false;
            // 
            // panelName
            // 
            this.panelName.BackColor = System.Drawing.Color.PaleGreen;
            this.panelName.Location = new System.Drawing.Point(0, 40);
            this.panelName.Name = "panelName";
            this.panelName.Size = new System.Drawing.Size(236, 177);
            this.panelName.Visible = false;
            // 
            // SignatureCaptureForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackKeyIsEnabled = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.panelLayout);
            this.Name = "SignatureCaptureForm";
            this.PhoneKeyIsEnabled = true;
            this.Load += new System.EventHandler(this.SignatureCaptureForm_Load);
            this.Controls.SetChildIndex(this.panelLayout, 0);
            this.panelLayout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.btnListUp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnListDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnChangePanel)).EndInit();
            this.panelDetailedItemList.ResumeLayout(false);
            this.panelSignature.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        UpsideDownList listSummaryItemList;// Listbox simulated by a USDownList
        // MAINFORM Contents
        private System.Windows.Forms.Panel panelLayout;


        private System.Windows.Forms.Timer timerRotate;
        private IM2Ink im2Ink;
        private System.Windows.Forms.Label lblDisputed;
        private UpsideDownList listSignatureInstructions;
        private Renvaren.Controls.AdvancedList.RowTemplate signatureInstructionsRow;
        private Renvaren.Controls.AdvancedList.TextCell cellSignatureInstructions;
        private Renvaren.Controls.AdvancedList.RowTemplate RowData;
        private Renvaren.Controls.AdvancedList.TextCell cellData;
        private Renvaren.Controls.OutlookControls.ImageButton btnChangePanel;
        private ImageList imgSigButton;
        private Panel pnlLine;
        private Renvaren.Controls.AdvancedList.RowTemplate RowHeader;
        private Renvaren.Controls.AdvancedList.TextCell cellHeader;
        private ImageList imgUSDSigButton;
        private UpsideDownList listChangePanelInstructions;
        private Renvaren.Controls.AdvancedList.RowTemplate panelInstructionsRow;
        private Renvaren.Controls.AdvancedList.RowTemplate panelInstructionsRowBold;
        private Renvaren.Controls.AdvancedList.TextCell cellPanelInstructions;
        private Renvaren.Controls.AdvancedList.TextCell cellPanelInstructionsBold;
        private Renvaren.Controls.OutlookControls.ImageButton btnListUp;
        private Renvaren.Controls.OutlookControls.ImageButton btnListDown;
        private Panel panelDetailedItemList;
        private Panel panelSignature;
        private Panel panelName;
    }
}
