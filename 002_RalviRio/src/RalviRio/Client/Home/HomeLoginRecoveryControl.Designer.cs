namespace RalviRio.Client.Home
{
    partial class HomeLoginRecoveryControl
    {
        #region Component Designer generated code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblMessage = new RalviRio.Controls.MSLabel();
            this.lblIdentifier = new RalviRio.Controls.MSLabel();
            this.lblPassphraseId = new RalviRio.Controls.MSLabel();
            this.localizer = new ResourceLocalizer(this.components);
            this.msLabel1 = new RalviRio.Controls.MSLabel();
            this.edtPassphrase = new RalviRio.Controls.MSTextBox();
            ((System.ComponentModel.ISupportInitialize)(this.localizer)).BeginInit();
            this.SuspendLayout();
            // 
            // lblMessage
            // 
            this.lblMessage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblMessage.Location = new System.Drawing.Point(0, 0);
            this.lblMessage.Name = "lblMessage";
            this.localizer.SetPropertyName(this.lblMessage, "");
            this.localizer.SetResourceName(this.lblMessage, "Message");
            this.lblMessage.Size = new System.Drawing.Size(386, 37);
            this.lblMessage.TabIndex = 2;
            // 
            // lblIdentifier
            // 
            this.lblIdentifier.AutoSize = true;
            this.lblIdentifier.Location = new System.Drawing.Point(0, 38);
            this.lblIdentifier.Name = "lblIdentifier";
            this.localizer.SetPropertyName(this.lblIdentifier, "");
            this.localizer.SetResourceName(this.lblIdentifier, "Identifier");
            this.lblIdentifier.Size = new System.Drawing.Size(67, 13);
            this.lblIdentifier.TabIndex = 3;
            // 
            // lblPassphraseId
            // 
            this.lblPassphraseId.AutoSize = true;
            this.lblPassphraseId.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPassphraseId.Location = new System.Drawing.Point(146, 38);
            this.lblPassphraseId.Name = "lblPassphraseId";
            this.localizer.SetPropertyName(this.lblPassphraseId, "");
            this.localizer.SetResourceName(this.lblPassphraseId, "");
            this.lblPassphraseId.Size = new System.Drawing.Size(215, 13);
            this.lblPassphraseId.TabIndex = 1;
            this.lblPassphraseId.Text = "00000000-0000-0000-0000-000000000000";
            // 
            // localizer
            // 
            this.localizer.ResourcePrefix = "HomeLoginRecoveryControl_";
            this.localizer.ResourceSource = "RalviRio.Client.Home.UI";
            // 
            // msLabel1
            // 
            this.msLabel1.AutoSize = true;
            this.msLabel1.Location = new System.Drawing.Point(0, 62);
            this.msLabel1.Name = "msLabel1";
            this.localizer.SetPropertyName(this.msLabel1, "");
            this.localizer.SetResourceName(this.msLabel1, "Passphrase");
            this.msLabel1.Size = new System.Drawing.Size(78, 13);
            this.msLabel1.TabIndex = 4;
            // 
            // edtPassphrase
            // 
            this.edtPassphrase.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.edtPassphrase.CharacterCasing = System.Windows.Forms.CharacterCasing.Lower;
            this.edtPassphrase.Location = new System.Drawing.Point(149, 59);
            this.edtPassphrase.Name = "edtPassphrase";
            this.localizer.SetPropertyName(this.edtPassphrase, "");
            this.localizer.SetResourceName(this.edtPassphrase, "");
            this.edtPassphrase.Size = new System.Drawing.Size(237, 21);
            this.edtPassphrase.TabIndex = 0;
            this.edtPassphrase.TextChanged += new System.EventHandler(this.edtPassphrase_TextChanged);
            // 
            // HomeLoginRecoveryControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.edtPassphrase);
            this.Controls.Add(this.msLabel1);
            this.Controls.Add(this.lblPassphraseId);
            this.Controls.Add(this.lblIdentifier);
            this.Controls.Add(this.lblMessage);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "HomeLoginRecoveryControl";
            this.localizer.SetPropertyName(this, "");
            this.localizer.SetResourceName(this, "");
            this.Size = new System.Drawing.Size(386, 85);
            ((System.ComponentModel.ISupportInitialize)(this.localizer)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private RalviRio.Controls.MSLabel lblMessage;
        private RalviRio.Controls.MSLabel lblIdentifier;
        private RalviRio.Controls.MSLabel lblPassphraseId;
        private ResourceLocalizer localizer;
        private Controls.MSLabel msLabel1;
        private Controls.MSTextBox edtPassphrase;
    }
}
