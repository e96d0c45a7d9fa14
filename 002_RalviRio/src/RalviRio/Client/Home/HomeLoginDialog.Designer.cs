namespace RalviRio.Client.Home
{
    partial class HomeLoginDialog
    {
        #region Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.btnHelp = new RalviRio.Controls.MSButton();
            this.btnOK = new RalviRio.Controls.MSButton();
            this.btnCancel = new RalviRio.Controls.MSButton();
            this.localizer = new ResourceLocalizer(this.components);
            this.lblForgottenPassword = new RalviRio.Controls.MSLinkLabel();
            this.edtPassword = new RalviRio.Controls.MSTextBox();
            this.lblPassword = new RalviRio.Controls.MSLabel();
            this.lblLoginMessage = new RalviRio.Controls.MSLabel();
            this.picLoginDialogHeader = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.localizer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picLoginDialogHeader)).BeginInit();
            this.SuspendLayout();
            // 
            // btnHelp
            // 
            this.btnHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnHelp.Location = new System.Drawing.Point(319, 198);
            this.btnHelp.Name = "btnHelp";
            this.localizer.SetPropertyName(this.btnHelp, "");
            this.localizer.SetResourceName(this.btnHelp, "Help");
            this.btnHelp.Size = new System.Drawing.Size(80, 23);
            this.btnHelp.TabIndex = 6;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(147, 198);
            this.btnOK.Name = "btnOK";
            this.localizer.SetPropertyName(this.btnOK, "");
            this.localizer.SetResourceName(this.btnOK, "OK");
            this.btnOK.Size = new System.Drawing.Size(80, 23);
            this.btnOK.TabIndex = 4;
            this.btnOK.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(233, 198);
            this.btnCancel.Name = "btnCancel";
            this.localizer.SetPropertyName(this.btnCancel, "");
            this.localizer.SetResourceName(this.btnCancel, "Cancel");
            this.btnCancel.Size = new System.Drawing.Size(80, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // localizer
            // 
            this.localizer.ResourcePrefix = "HomeLoginDialog_";
            this.localizer.ResourceSource = "RalviRio.Client.Home.UI";
            // 
            // lblForgottenPassword
            // 
            this.lblForgottenPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblForgottenPassword.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Underline);
            this.lblForgottenPassword.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.lblForgottenPassword.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.lblForgottenPassword.Location = new System.Drawing.Point(16, 160);
            this.lblForgottenPassword.Name = "lblForgottenPassword";
            this.localizer.SetPropertyName(this.lblForgottenPassword, "");
            this.localizer.SetResourceName(this.lblForgottenPassword, "ForgottenPassword");
            this.lblForgottenPassword.Size = new System.Drawing.Size(386, 20);
            this.lblForgottenPassword.TabIndex = 3;
            this.lblForgottenPassword.TabStop = true;
            this.lblForgottenPassword.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.lblForgottenPassword.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblForgottenPassword_LinkClicked);
            // 
            // edtPassword
            // 
            this.edtPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.edtPassword.Location = new System.Drawing.Point(147, 131);
            this.edtPassword.Margin = new System.Windows.Forms.Padding(3, 3, 3, 8);
            this.edtPassword.Name = "edtPassword";
            this.localizer.SetPropertyName(this.edtPassword, "");
            this.localizer.SetResourceName(this.edtPassword, "");
            this.edtPassword.Size = new System.Drawing.Size(251, 21);
            this.edtPassword.TabIndex = 2;
            this.edtPassword.UseSystemPasswordChar = true;
            this.edtPassword.TextChanged += new System.EventHandler(this.edtPassword_TextChanged);
            // 
            // lblPassword
            // 
            this.lblPassword.AutoSize = true;
            this.lblPassword.Location = new System.Drawing.Point(12, 134);
            this.lblPassword.Name = "lblPassword";
            this.localizer.SetPropertyName(this.lblPassword, "");
            this.localizer.SetResourceName(this.lblPassword, "Password");
            this.lblPassword.Size = new System.Drawing.Size(69, 13);
            this.lblPassword.TabIndex = 1;
            // 
            // lblLoginMessage
            // 
            this.lblLoginMessage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblLoginMessage.Location = new System.Drawing.Point(12, 96);
            this.lblLoginMessage.Name = "lblLoginMessage";
            this.localizer.SetPropertyName(this.lblLoginMessage, "");
            this.localizer.SetResourceName(this.lblLoginMessage, "LoginMessage");
            this.lblLoginMessage.Size = new System.Drawing.Size(386, 32);
            this.lblLoginMessage.TabIndex = 0;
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
            // HomeLoginDialog
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(410, 233);
            this.Controls.Add(this.lblForgottenPassword);
            this.Controls.Add(this.edtPassword);
            this.Controls.Add(this.lblPassword);
            this.Controls.Add(this.lblLoginMessage);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.picLoginDialogHeader);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "HomeLoginDialog";
            this.localizer.SetPropertyName(this, "");
            this.localizer.SetResourceName(this, "Title");
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            ((System.ComponentModel.ISupportInitialize)(this.localizer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picLoginDialogHeader)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
