namespace Evvinia.CEApp.Forms
{
    partial class PasswordProtect
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.panelPasswordProt = new System.Windows.Forms.Panel();
            this.lblHint = new System.Windows.Forms.Label();
            this.txtPassword = new Evvinia.Controls.BarcodeEnabledMaskedTextBox();
            this.lblPassword = new System.Windows.Forms.Label();
            this.panelPasswordProt.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelPasswordProt
            // 
            this.panelPasswordProt.Controls.Add(this.lblHint);
            this.panelPasswordProt.Controls.Add(this.txtPassword);
            this.panelPasswordProt.Controls.Add(this.lblPassword);
            this.panelPasswordProt.Location = new System.Drawing.Point(3, 41);
            this.panelPasswordProt.Name = "panelPasswordProt";
            this.panelPasswordProt.Size = new System.Drawing.Size(234, 197);
            // 
            // lblHint
            // 
            this.lblHint.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.lblHint.ForeColor = System.Drawing.SystemColors.GrayText;
            this.lblHint.Location = new System.Drawing.Point(20, 79);
            this.lblHint.Name = "lblHint";
            this.lblHint.Size = new System.Drawing.Size(128, 17);
            this.lblHint.Text = "hint";
            // 
            // txtPassword
            // 
            this.txtPassword.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.txtPassword.BarcodeEnabled = false;
            this.txtPassword.DenyFocusChange = false;
            this.txtPassword.Device = null;
            this.txtPassword.ErrorColour = System.Drawing.Color.Empty;
            this.txtPassword.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.txtPassword.HandleEnter = true;
            this.txtPassword.IdentifierTypes = null;
            this.txtPassword.LastInputMethod = default(Evvinia.Utils.HelperUtils.InputMethod);
            this.txtPassword.LastScannedSymbology = "";
            this.txtPassword.Location = new System.Drawing.Point(20, 52);
            this.txtPassword.Manufacturer = null;
            this.txtPassword.MaxFieldLength = 20;
            this.txtPassword.MinFieldLength = 1;
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.ScanValidators = null;
            this.txtPassword.Size = new System.Drawing.Size(200, 24);
            this.txtPassword.TabIndex = 4;
            this.txtPassword.TruncateScannedInput = false;
            this.txtPassword.UpperCase = false;
            this.txtPassword.ValidColour = System.Drawing.Color.Empty;
            this.txtPassword.EnterEvent += new Evvinia.Controls.BarcodeEnabledMaskedTextBox.EnteredEvent(this.OnEnter);
            // 
            // lblPassword
            // 
            this.lblPassword.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.lblPassword.Location = new System.Drawing.Point(20, 29);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(100, 20);
            this.lblPassword.Text = "Password:";
            // 
            // PasswordProtect
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.panelPasswordProt);
            this.Name = "PasswordProtect";
            this.Load += new System.EventHandler(this.PasswordProtect_Load);
            this.Controls.SetChildIndex(this.panelPasswordProt, 0);
            this.panelPasswordProt.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel panelPasswordProt;
        private System.Windows.Forms.Label lblPassword;
        private Evvinia.Controls.BarcodeEnabledMaskedTextBox txtPassword;
        public System.Windows.Forms.Label lblHint;
    }
}
