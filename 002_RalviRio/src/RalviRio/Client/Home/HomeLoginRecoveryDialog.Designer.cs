namespace RalviRio.Client.Home
{
    partial class HomeLoginRecoveryDialog
    {
        #region Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.picLoginDialogHeader = new System.Windows.Forms.PictureBox();
            this.btnHelp = new RalviRio.Controls.MSButton();
            this.btnOK = new RalviRio.Controls.MSButton();
            this.btnCancel = new RalviRio.Controls.MSButton();
            this.localizer = new ResourceLocalizer(this.components);
            this.wizard = new RalviRio.Controls.WizardPanel();
            ((System.ComponentModel.ISupportInitialize)(this.picLoginDialogHeader)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.localizer)).BeginInit();
            this.SuspendLayout();
            // 
            // picLoginDialogHeader
            // 
            this.picLoginDialogHeader.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.picLoginDialogHeader.Image = global::RalviRio.Resources.Images.LoginDialogHeader;
            this.picLoginDialogHeader.Location = new System.Drawing.Point(0, 0);
            this.picLoginDialogHeader.Margin = new System.Windows.Forms.Padding(3, 3, 3, 15);
            this.picLoginDialogHeader.Name = "picLoginDialogHeader";
            this.localizer.SetPropertyName(this.picLoginDialogHeader, "");
            this.localizer.SetResourceName(this.picLoginDialogHeader, "");
            this.picLoginDialogHeader.Size = new System.Drawing.Size(410, 81);
            this.picLoginDialogHeader.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picLoginDialogHeader.TabIndex = 11;
            this.picLoginDialogHeader.TabStop = false;
            // 
            // btnHelp
            // 
            this.btnHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnHelp.Location = new System.Drawing.Point(318, 198);
            this.btnHelp.Name = "btnHelp";
            this.localizer.SetPropertyName(this.btnHelp, "");
            this.localizer.SetResourceName(this.btnHelp, "Help");
            this.btnHelp.Size = new System.Drawing.Size(80, 23);
            this.btnHelp.TabIndex = 3;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(232, 198);
            this.btnOK.Name = "btnOK";
            this.localizer.SetPropertyName(this.btnOK, "");
            this.localizer.SetResourceName(this.btnOK, "");
            this.btnOK.Size = new System.Drawing.Size(80, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "[Next|Finish]";
            this.btnOK.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(12, 198);
            this.btnCancel.Name = "btnCancel";
            this.localizer.SetPropertyName(this.btnCancel, "");
            this.localizer.SetResourceName(this.btnCancel, "Cancel");
            this.btnCancel.Size = new System.Drawing.Size(80, 23);
            this.btnCancel.TabIndex = 2;
            // 
            // localizer
            // 
            this.localizer.ResourcePrefix = "HomeLoginRecoveryDialog_";
            this.localizer.ResourceSource = "RalviRio.Client.Home.UI";
            // 
            // wizard
            // 
            this.wizard.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.wizard.Location = new System.Drawing.Point(12, 99);
            this.wizard.Name = "wizard";
            this.localizer.SetPropertyName(this.wizard, "");
            this.localizer.SetResourceName(this.wizard, "");
            this.wizard.Size = new System.Drawing.Size(386, 93);
            this.wizard.TabIndex = 0;
            // 
            // HomeLoginRecoveryDialog
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(410, 233);
            this.Controls.Add(this.wizard);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.picLoginDialogHeader);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "HomeLoginRecoveryDialog";
            this.localizer.SetPropertyName(this, "");
            this.localizer.SetResourceName(this, "Title");
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            ((System.ComponentModel.ISupportInitialize)(this.picLoginDialogHeader)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.localizer)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
