/*
 * A WinForms user control that lets the user pick an existing archive or create a new one, and
 * shows the chosen path in a bold label that Path reads back. Both buttons call into
 * HomeApplication and change the label only when a non-blank path comes back. The localizer fills
 * the captions from resources with the HomeDataDirectoryDialogHome_ prefix.
 */
using System;
using System.Windows.Forms;

namespace RalviRio.Home
{
    public class HomeDataDirectoryUserControl : RalviRio.Controls.MSUserControl, IHomeDataDirectoryUC
    {
        private System.ComponentModel.IContainer components;
        private ResourceLocalizer localizer;
        private RalviRio.Controls.MSLabel lblDirectory;
        private RalviRio.Controls.MSLabel lblArchiveLocation;
        private RalviRio.Controls.MSLabel label1;
        private RalviRio.Controls.MSButton btnCreate;
        private RalviRio.Controls.MSButton btnChoose;

        public HomeDataDirectoryUserControl()
        {
            this.InitializeComponent();
            this.Localize();
        }

        public HomeDataDirectoryUserControl(String path)
        {
            this.InitializeComponent();
            this.Localize();
            // Set after Localize so it is the last write to the label; without a path the label
            // keeps the "None" text from InitializeComponent.
            this.lblDirectory.Text = path;
        }

        private void btnChoose_Click(Object sender, EventArgs e)
        {
            String path = HomeApplication.ChooseArchive();
            // A null, empty or whitespace result leaves the previous path shown.
            if (!String.IsNullOrWhiteSpace(path))
            {
                this.lblDirectory.Text = path;
            }
        }

        private void btnCreate_Click(Object sender, EventArgs e)
        {
            String path = HomeApplication.CreateNewArchive();
            if (!String.IsNullOrWhiteSpace(path))
            {
                this.lblDirectory.Text = path;
            }
        }

        public String Path
        {
            get
            {
                return (this.lblDirectory.Text);
            }
        }
        
        public void Localize()
        {
            this.localizer.Execute(GetType().Assembly);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.localizer = new ResourceLocalizer(this.components);
            this.lblDirectory = new RalviRio.Controls.MSLabel();
            this.lblArchiveLocation = new RalviRio.Controls.MSLabel();
            this.label1 = new RalviRio.Controls.MSLabel();
            this.btnCreate = new RalviRio.Controls.MSButton();
            this.btnChoose = new RalviRio.Controls.MSButton();
            ((System.ComponentModel.ISupportInitialize)(this.localizer)).BeginInit();
            this.SuspendLayout();
            // 
            // localizer
            // 
            this.localizer.ResourcePrefix = "HomeDataDirectoryDialogHome_";
            this.localizer.ResourceSource = "RalviRio.Home.UI";
            // 
            // lblDirectory
            // 
            this.lblDirectory.AutoSize = true;
            this.lblDirectory.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDirectory.Location = new System.Drawing.Point(156, 39);
            this.lblDirectory.Name = "lblDirectory";
            this.localizer.SetPropertyName(this.lblDirectory, "");
            this.localizer.SetResourceName(this.lblDirectory, "");
            this.lblDirectory.Size = new System.Drawing.Size(35, 13);
            this.lblDirectory.TabIndex = 48;
            this.lblDirectory.Text = "None";
            // 
            // lblArchiveLocation
            // 
            this.lblArchiveLocation.AutoSize = true;
            this.lblArchiveLocation.Location = new System.Drawing.Point(55, 39);
            this.lblArchiveLocation.Name = "lblArchiveLocation";
            this.localizer.SetPropertyName(this.lblArchiveLocation, "");
            this.localizer.SetResourceName(this.lblArchiveLocation, "Directory");
            this.lblArchiveLocation.Size = new System.Drawing.Size(67, 13);
            this.lblArchiveLocation.TabIndex = 47;
            // 
            // label1
            // 
            this.label1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.label1.Location = new System.Drawing.Point(55, 0);
            this.label1.Name = "label1";
            this.localizer.SetPropertyName(this.label1, "");
            this.localizer.SetResourceName(this.label1, "Prompt");
            this.label1.Size = new System.Drawing.Size(437, 35);
            this.label1.TabIndex = 46;
            // 
            // btnCreate
            // 
            this.btnCreate.BackColor = System.Drawing.SystemColors.Control;
            this.btnCreate.Location = new System.Drawing.Point(285, 60);
            this.btnCreate.Name = "btnCreate";
            this.localizer.SetPropertyName(this.btnCreate, "");
            this.localizer.SetResourceName(this.btnCreate, "CreateArchive");
            this.btnCreate.Size = new System.Drawing.Size(125, 23);
            this.btnCreate.TabIndex = 45;
            this.btnCreate.UseVisualStyleBackColor = true;
            this.btnCreate.Click += new EventHandler(this.btnCreate_Click);
            // 
            // btnChoose
            // 
            this.btnChoose.BackColor = System.Drawing.SystemColors.Control;
            this.btnChoose.Location = new System.Drawing.Point(155, 60);
            this.btnChoose.Name = "btnChoose";
            this.localizer.SetPropertyName(this.btnChoose, "");
            this.localizer.SetResourceName(this.btnChoose, "ChooseArchive");
            this.btnChoose.Size = new System.Drawing.Size(125, 23);
            this.btnChoose.TabIndex = 44;
            this.btnChoose.UseVisualStyleBackColor = true;
            this.btnChoose.Click += new EventHandler(this.btnChoose_Click);
            // 
            // HomeDataDirectoryUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Controls.Add(this.lblDirectory);
            this.Controls.Add(this.lblArchiveLocation);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnCreate);
            this.Controls.Add(this.btnChoose);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "HomeDataDirectoryUserControl";
            this.localizer.SetPropertyName(this, "");
            this.localizer.SetResourceName(this, "");
            this.Size = new System.Drawing.Size(500, 84);
            ((System.ComponentModel.ISupportInitialize)(this.localizer)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
