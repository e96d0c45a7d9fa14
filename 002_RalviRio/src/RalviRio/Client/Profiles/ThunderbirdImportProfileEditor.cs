/*
 * Supplies the editor panel for a Thunderbird import profile, made of a combo box of profile names
 * and a folder-browse button. The constructor lists the names from ThunderbirdProfileLocator in
 * sorted order. ReadFromProfile and WriteToProfile copy the combo text to and from the profile.
 * Loading a profile or changing the selection refreshes the suggested profile name.
 */
namespace RalviRio.Client.Profiles
{
    using RalviRio.Controls;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;

    [JobTab("arch_mailclients")]
    internal sealed class ThunderbirdImportProfileEditor : ProfileEditorBase
    {
        private IContainer components = null;
        private MSComboBox cmbProfile;
        private MSLabel lblProfile;
        private ResourceLocalizer localizer;
        private MSButton btnBrowse;

        public ThunderbirdImportProfileEditor()
        {
            this.InitializeComponent();
            this.localizer.Execute(this.GetType().Assembly);
            this.cmbProfile.Items.Clear();
            // Any failure during the lookup is swallowed, so the editor still opens with an empty
            // list. A null result also leaves the list empty.
            try
            {
                var profileNames = new List<string>();
                var profiles = ThunderbirdProfileLocator.GetThunderbirdProfiles();
                if (profiles != null)
                {
                    profileNames.AddRange(profiles.Keys);
                    profileNames.Sort();
                }
                this.cmbProfile.Items.AddRange(profileNames.ToArray());
            }
            catch { }
        }

        public override void ReadFromProfile(ArchiveProfile profile)
        {
            base.ReadFromProfile(profile);
            var thunderbirdProfile = (ThunderbirdImportProfile)profile;
            this.cmbProfile.Text = thunderbirdProfile.ThunderbirdProfile;
            // When no value is stored, the first listed name is picked. This only happens when at
            // least one name exists.
            if (string.IsNullOrEmpty(this.cmbProfile.Text) && (this.cmbProfile.Items.Count > 0))
            {
                this.cmbProfile.SelectedIndex = 0;
            }
            this.DoSuggestProfileName();
        }

        public override void WriteToProfile(ArchiveProfile profile)
        {
            base.WriteToProfile(profile);
            var tprofile = (ThunderbirdImportProfile)profile;
            tprofile.ThunderbirdProfile = this.cmbProfile.Text;
            // If the check fails, the combo box is the control flagged to the user.
            this.Validate(tprofile.ThunderbirdProfile != null, new Control[] { this.cmbProfile });
        }

        private void DoSuggestProfileName()
        {
            var profilename = NormStr(this.cmbProfile.Text);
            // A null from NormStr means there is no usable profile text, so only the connector's
            // display name is suggested. Otherwise the display name and the profile are joined by
            // a space, so a profile named default yields the display name followed by " default".
            if (profilename == null)
            {
                this.SuggestProfileName(new ThunderbirdConnector().GetDisplayName());
            }
            else
            {
                this.SuggestProfileName(new ThunderbirdConnector().GetDisplayName() + " " + profilename);
            }
        }

        /// <summary>
        /// A folder picked here replaces the combo text, so a directory path can be stored instead
        /// of a listed name.
        /// </summary>
        private void btnBrowse_Click(object sender, EventArgs e)
        {
            using (var dlg = new FolderBrowserDialog())
            {
                dlg.ShowNewFolderButton = false;
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    this.cmbProfile.Text = dlg.SelectedPath;
                }
            }
        }

        private void cmbProfile_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.DoSuggestProfileName();
        }

        /// <summary>
        /// The container created in InitializeComponent owns the localizer and the design
        /// component, so disposing it releases both.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.cmbProfile = new RalviRio.Controls.MSComboBox();
            this.lblProfile = new RalviRio.Controls.MSLabel();
            this.localizer = new ResourceLocalizer(this.components);
            this.btnBrowse = new RalviRio.Controls.MSButton();
            DesignComponent designComponent = new DesignComponent(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.localizer)).BeginInit();
            this.SuspendLayout();
            // 
            // cmbProfile
            // 
            this.cmbProfile.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.cmbProfile.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystemDirectories;
            this.cmbProfile.DropDownWidth = 206;
            this.cmbProfile.Location = new System.Drawing.Point(85, 1);
            this.cmbProfile.Name = "cmbProfile";
            this.localizer.SetPropertyName(this.cmbProfile, "");
            this.localizer.SetResourceName(this.cmbProfile, "");
            this.cmbProfile.Size = new System.Drawing.Size(206, 21);
            this.cmbProfile.TabIndex = 0;
            this.cmbProfile.SelectedIndexChanged += new System.EventHandler(this.cmbProfile_SelectedIndexChanged);
            // 
            // lblProfile
            // 
            this.lblProfile.AutoSize = true;
            this.lblProfile.Location = new System.Drawing.Point(0, 4);
            this.lblProfile.Name = "lblProfile";
            this.localizer.SetPropertyName(this.lblProfile, "");
            this.localizer.SetResourceName(this.lblProfile, "Profile");
            this.lblProfile.Size = new System.Drawing.Size(53, 13);
            this.lblProfile.TabIndex = 26;
            // 
            // localizer
            // 
            this.localizer.ResourcePrefix = "ThunderbirdImportProfileEditor_";
            this.localizer.ResourceSource = "RalviRio.Client.Profiles.UI";
            // 
            // btnBrowse
            // 
            this.btnBrowse.BackColor = System.Drawing.SystemColors.Control;
            this.btnBrowse.Location = new System.Drawing.Point(300, 0);
            this.btnBrowse.Name = "btnBrowse";
            this.localizer.SetPropertyName(this.btnBrowse, "");
            this.localizer.SetResourceName(this.btnBrowse, "Browse");
            this.btnBrowse.Size = new System.Drawing.Size(80, 23);
            this.btnBrowse.TabIndex = 1;
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // designComponent
            // 
            this.localizer.SetPropertyName(designComponent, "");
            this.localizer.SetResourceName(designComponent, "");
            // 
            // ThunderbirdImportProfileEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.lblProfile);
            this.Controls.Add(this.cmbProfile);
            this.Name = "ThunderbirdImportProfileEditor";
            this.localizer.SetPropertyName(this, "");
            this.localizer.SetResourceName(this, "");
            this.Size = new System.Drawing.Size(380, 30);
            ((System.ComponentModel.ISupportInitialize)(this.localizer)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
