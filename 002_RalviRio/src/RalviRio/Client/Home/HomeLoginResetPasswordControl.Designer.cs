namespace RalviRio.Client.Home
{
    partial class HomeLoginResetPasswordControl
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
            this.localizer = new ResourceLocalizer(this.components);
            this.newPasswordControl = new RalviRio.Controls.NewPasswordControl();
            this.lblDescription = new RalviRio.Controls.MSLabel();
            ((System.ComponentModel.ISupportInitialize)(this.localizer)).BeginInit();
            this.SuspendLayout();
            // 
            // localizer
            // 
            this.localizer.ResourcePrefix = "HomeLoginResetPasswordControl";
            this.localizer.ResourceSource = "RalviRio.Client.Home.UI";
            // 
            // newPasswordControl
            // 
            this.newPasswordControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.newPasswordControl.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.newPasswordControl.Location = new System.Drawing.Point(0, 33);
            this.newPasswordControl.Name = "newPasswordControl";
            this.localizer.SetPropertyName(this.newPasswordControl, "");
            this.localizer.SetResourceName(this.newPasswordControl, "");
            this.newPasswordControl.Size = new System.Drawing.Size(386, 51);
            this.newPasswordControl.TabIndex = 3;
            this.newPasswordControl.NewPasswordChanged += new System.EventHandler(this.newPasswordControl_NewPasswordTextChanged);
            // 
            // lblDescription
            // 
            this.lblDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblDescription.Location = new System.Drawing.Point(0, 0);
            this.lblDescription.Margin = new System.Windows.Forms.Padding(0);
            this.lblDescription.Name = "lblDescription";
            this.localizer.SetPropertyName(this.lblDescription, "");
            this.localizer.SetResourceName(this.lblDescription, "Description");
            this.lblDescription.Size = new System.Drawing.Size(386, 30);
            this.lblDescription.TabIndex = 2;
            // 
            // HomeLoginResetPasswordControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.newPasswordControl);
            this.Controls.Add(this.lblDescription);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "HomeLoginResetPasswordControl";
            this.localizer.SetPropertyName(this, "");
            this.localizer.SetResourceName(this, "");
            this.Size = new System.Drawing.Size(386, 85);
            ((System.ComponentModel.ISupportInitialize)(this.localizer)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private ResourceLocalizer localizer;
        private RalviRio.Controls.NewPasswordControl newPasswordControl;
        private RalviRio.Controls.MSLabel lblDescription;
    }
}
