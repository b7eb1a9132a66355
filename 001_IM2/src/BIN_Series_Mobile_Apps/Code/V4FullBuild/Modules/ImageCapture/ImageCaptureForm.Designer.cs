namespace Evvinia.CEApp.Forms.ImageCapture
{
		partial class ImageCaptureForm
		{
			private System.ComponentModel.IContainer components;
			
			private System.Windows.Forms.Panel panelUpper;
			private System.Windows.Forms.Panel panelImageHost;
			private Renvaren.Controls.CommonControls.TabControl thumbnailViewer;
			private Renvaren.Controls.OutlookControls.ImageButton imgButtonRight;
			private Renvaren.Controls.OutlookControls.ImageButton imgButtonLeft;
			private System.Windows.Forms.PictureBox picLarge;
			private System.Windows.Forms.TextBox textInstructions;
			private System.Windows.Forms.Label endInstructionsLabel;

			#region Windows Form Designer generated code

			/// <summary>
				/// Required method for Designer support - do not modify
				/// the contents of this method with the code editor.
				/// </summary>
			private void InitializeComponent()
			{
					System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImageCaptureForm));
					this.panelUpper = new System.Windows.Forms.Panel();
					this.endInstructionsLabel = new System.Windows.Forms.Label();
					this.textInstructions = new System.Windows.Forms.TextBox();
					this.thumbnailViewer = new Renvaren.Controls.CommonControls.TabControl();
					this.picLarge = new System.Windows.Forms.PictureBox();
					this.imgButtonRight = new Renvaren.Controls.OutlookControls.ImageButton();
					this.imgButtonLeft = new Renvaren.Controls.OutlookControls.ImageButton();
					this.panelImageHost = new System.Windows.Forms.Panel();
					this.panelUpper.SuspendLayout();
					((System.ComponentModel.ISupportInitialize)(this.thumbnailViewer)).BeginInit();
					((System.ComponentModel.ISupportInitialize)(this.imgButtonRight)).BeginInit();
					((System.ComponentModel.ISupportInitialize)(this.imgButtonLeft)).BeginInit();
					this.SuspendLayout();
					// 
					// panelUpper
					// 
					this.panelUpper.BackColor = System.Drawing.Color.White;
					this.panelUpper.Controls.Add(this.endInstructionsLabel);
					this.panelUpper.Controls.Add(this.textInstructions);
					this.panelUpper.Controls.Add(this.thumbnailViewer);
					this.panelUpper.Controls.Add(this.picLarge);
					this.panelUpper.Controls.Add(this.imgButtonRight);
					this.panelUpper.Controls.Add(this.imgButtonLeft);
					this.panelUpper.Controls.Add(this.panelImageHost);
					this.panelUpper.Location = new System.Drawing.Point(2, 28);
					this.panelUpper.Name = "panelUpper";
					this.panelUpper.Size = new System.Drawing.Size(236, 240);
					this.panelUpper.Controls.SetChildIndex(this.panelImageHost, 0);
					this.panelUpper.Controls.SetChildIndex(this.imgButtonLeft, 0);
					this.panelUpper.Controls.SetChildIndex(this.imgButtonRight, 0);
					this.panelUpper.Controls.SetChildIndex(this.picLarge, 0);
					this.panelUpper.Controls.SetChildIndex(this.thumbnailViewer, 0);
					this.panelUpper.Controls.SetChildIndex(this.textInstructions, 0);
					this.panelUpper.Controls.SetChildIndex(this.endInstructionsLabel, 0);
					// 
					// endInstructionsLabel
					// 
					this.endInstructionsLabel.Location = new System.Drawing.Point(4, 9);
					this.endInstructionsLabel.Name = "endInstructionsLabel";
					this.endInstructionsLabel.Size = new System.Drawing.Size(228, 27);
					this.endInstructionsLabel.Text = "endInstructionsLabel";
					this.endInstructionsLabel.Visible = false;
					// 
					// textInstructions
					// 
					this.textInstructions.BorderStyle = System.Windows.Forms.BorderStyle.None;
					this.textInstructions.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
					this.textInstructions.Location = new System.Drawing.Point(64, 3);
					this.textInstructions.Multiline = true;
					this.textInstructions.Name = "textInstructions";
					this.textInstructions.Size = new System.Drawing.Size(100, 21);
					this.textInstructions.TabIndex = 0;
					this.textInstructions.TabStop = false;
					this.textInstructions.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
					this.textInstructions.Visible = false;
					this.textInstructions.GotFocus += new System.EventHandler(this.textInstructions_GotFocus);
					// 
					// thumbnailViewer
					// 
					this.thumbnailViewer.BackColor = System.Drawing.Color.White;
					this.thumbnailViewer.ForeColor = System.Drawing.Color.Transparent;
					this.thumbnailViewer.ItemsAlignment = Renvaren.Controls.CommonControls.Alignment.Beginning;
					this.thumbnailViewer.Location = new System.Drawing.Point(25, 3);
					this.thumbnailViewer.MarginAtBegin = 0;
					this.thumbnailViewer.MarginAtEnd = 0;
					this.thumbnailViewer.Name = "thumbnailViewer";
					this.thumbnailViewer.SelectBeforeScrolling = false;
					this.thumbnailViewer.SelectedIndex = -1;
					this.thumbnailViewer.Size = new System.Drawing.Size(187, 39);
					this.thumbnailViewer.TabIndex = 15;
					this.thumbnailViewer.TabSpacing = 4;
					this.thumbnailViewer.Text = "tabControl1";
					this.thumbnailViewer.ToolbarSize = new System.Drawing.Size(187, 45);
					// 
					// picLarge
					// 
					this.picLarge.Location = new System.Drawing.Point(208, -17);
					this.picLarge.Name = "picLarge";
					this.picLarge.Size = new System.Drawing.Size(26, 29);
					this.picLarge.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
					// 
					// imgButtonRight
					// 
					this.imgButtonRight.AutoFocus = false;
					this.imgButtonRight.BackColor = System.Drawing.Color.Transparent;
					this.imgButtonRight.Checked = false;
					this.imgButtonRight.Enabled = true;
					this.imgButtonRight.FocusedBorderColor = System.Drawing.Color.Transparent;
					this.imgButtonRight.ImageDefault = ((System.Drawing.Image)(resources.GetObject("imgButtonRight.ImageDefault")));
					this.imgButtonRight.Location = new System.Drawing.Point(212, 9);
					this.imgButtonRight.MaxStretchImageSize = new System.Drawing.Size(-1, -1);
					this.imgButtonRight.Name = "imgButtonRight";
					this.imgButtonRight.PressedBackColor = System.Drawing.Color.Transparent;
					this.imgButtonRight.PressedBorderColor = System.Drawing.SystemColors.ActiveCaption;
					this.imgButtonRight.Size = new System.Drawing.Size(22, 29);
					this.imgButtonRight.StretchImage = true;
					this.imgButtonRight.TabIndex = 13;
					this.imgButtonRight.TabStop = false;
					this.imgButtonRight.VistaButtonInflate = new System.Drawing.Size(-4, -4);
					this.imgButtonRight.Click += new System.EventHandler(this.imgButtonRight_Click);
					// 
					// imgButtonLeft
					// 
					this.imgButtonLeft.AutoFocus = false;
					this.imgButtonLeft.BackColor = System.Drawing.Color.Transparent;
					this.imgButtonLeft.Checked = false;
					this.imgButtonLeft.Enabled = true;
					this.imgButtonLeft.FocusedBorderColor = System.Drawing.Color.Transparent;
					this.imgButtonLeft.ImageDefault = ((System.Drawing.Image)(resources.GetObject("imgButtonLeft.ImageDefault")));
					this.imgButtonLeft.Location = new System.Drawing.Point(2, 9);
					this.imgButtonLeft.MaxStretchImageSize = new System.Drawing.Size(-1, -1);
					this.imgButtonLeft.Name = "imgButtonLeft";
					this.imgButtonLeft.PressedBackColor = System.Drawing.Color.Transparent;
					this.imgButtonLeft.PressedBorderColor = System.Drawing.SystemColors.ActiveCaption;
					this.imgButtonLeft.Size = new System.Drawing.Size(22, 29);
					this.imgButtonLeft.StretchImage = true;
					this.imgButtonLeft.TabIndex = 14;
					this.imgButtonLeft.TabStop = false;
					this.imgButtonLeft.VistaButtonInflate = new System.Drawing.Size(-4, -4);
					this.imgButtonLeft.Click += new System.EventHandler(this.imgButtonLeft_Click);
					// 
					// panelImageHost
					// 
					this.panelImageHost.Location = new System.Drawing.Point(4, 45);
					this.panelImageHost.Name = "panelImageHost";
					this.panelImageHost.Size = new System.Drawing.Size(228, 172);
					// 
					// ImageCaptureForm
					// 
					this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
					this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
					this.BackKeyIsEnabled = true;
					this.ClientSize = new System.Drawing.Size(240, 268);
					this.Controls.Add(this.panelUpper);
					this.Name = "ImageCaptureForm";
					this.PhoneKeyIsEnabled = true;
					this.Load += new System.EventHandler(this.ImageCaptureForm_Load);
					this.Closed += new System.EventHandler(this.ImageCaptureForm_Closed);
					this.Closing += new System.ComponentModel.CancelEventHandler(this.ImageCaptureForm_Closing);
					this.Controls.SetChildIndex(this.panelUpper, 0);
					this.panelUpper.ResumeLayout(false);
					((System.ComponentModel.ISupportInitialize)(this.thumbnailViewer)).EndInit();
					((System.ComponentModel.ISupportInitialize)(this.imgButtonRight)).EndInit();
					((System.ComponentModel.ISupportInitialize)(this.imgButtonLeft)).EndInit();
					this.ResumeLayout(false);
			}

			#endregion
		}
}
