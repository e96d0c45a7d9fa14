/*
 * Shows a modal editor for one profile: its name and either the editor page that
 * ProfileEditorRegistry maps to the profile's exact type, or a grid of raw settings. A page reads
 * the profile when the dialog is built and writes it in OnFormClosing on OK, so ShowDialog then
 * only sets the name. Without a page, ShowDialog rebuilds the settings from the grid. The profile
 * is changed in place.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using RalviRio.Controls;

namespace RalviRio.Client.Profiles
{
    /// <summary>
    /// Edits a profile's name and settings before it is run.
    /// </summary>
    internal sealed class ProfileEditorDialog : MSForm
    {
        private readonly MSTextBox txtName = new MSTextBox();
        private readonly DataGridView gridSettings = new DataGridView();
        private readonly ArchiveProfile profile;
        private readonly ProfileEditorBase editor;
        /// <summary>
        /// The name the dialog itself last put in the name box. A page's suggestion replaces the
        /// box only while it still shows this, so a name the user typed is kept.
        /// </summary>
        private string suggestedName;

        private ProfileEditorDialog(ArchiveProfile profile)
        {
            this.profile = profile;
            InitializeFixedDialog(profile.Connector.GetDisplayName(), new Size(480, 340));

            Controls.Add(new MSLabel { Text = "Name:", Location = new Point(12, 15), AutoSize = true });
            txtName.Location = new Point(100, 12);
            txtName.Size = new Size(368, 20);
            // A new profile is named after its connector until the user or the editor names it.
            suggestedName = profile.Name == null ? profile.Connector.GetDisplayName() : null;
            txtName.Text = profile.Name ?? suggestedName;
            Controls.Add(txtName);

            ExportProfile exportProfile = profile as ExportProfile;
            if (exportProfile != null && exportProfile.OverrideScope != null)
            {
                Controls.Add(new MSLabel { Text = "Exports:", Location = new Point(12, 43), AutoSize = true });
                Controls.Add(new MSLabel { Text = exportProfile.OverrideScope.Name, Location = new Point(100, 43), AutoSize = true });
            }

            Controls.Add(new MSLabel { Text = "Settings:", Location = new Point(12, 70), AutoSize = true });
            // The profile's registered editor page takes the place of the settings grid.
            System.Type editorType;
            if (ProfileEditorRegistry.Table.TryGetValue(profile.GetType(), out editorType))
            {
                // The registered type must derive from ProfileEditorBase and have a public
                // parameterless constructor, or this line throws.
                editor = (ProfileEditorBase)System.Activator.CreateInstance(editorType);
                editor.Location = new Point(12, 88);
                // E.g. a new profile shows the connector's name, and a suggested 'Work' replaces
                // it and becomes the new suggestion. Once the user types 'Mine', later suggestions
                // are ignored.
                editor.ProfileNameSuggested += name =>
                {
                    if (txtName.Text == suggestedName)
                    {
                        txtName.Text = suggestedName = name;
                    }
                };
                // The handler is attached first, so suggestions made while the page reads the
                // profile already reach the name box.
                editor.ReadFromProfile(profile);
                Controls.Add(editor);
                AddOkCancelButtons();
                // Returning here leaves the grid empty and off the form. ShowDialog tells the two
                // cases apart by whether editor is set.
                return;
            }
            gridSettings.Location = new Point(12, 88);
            gridSettings.Size = new Size(456, 204);
            gridSettings.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            gridSettings.RowHeadersVisible = false;
            gridSettings.Columns.Add("Setting", "Setting");
            gridSettings.Columns.Add("Value", "Value");
            foreach (KeyValuePair<string, string> setting in profile.Settings)
            {
                gridSettings.Rows.Add(setting.Key, setting.Value);
            }
            // Names the connector knows but the profile lacks get rows with an empty value to fill
            // in. Names already set are not listed twice.
            foreach (string name in profile.Connector.GetSettingNames(profile))
            {
                if (!profile.Settings.ContainsKey(name))
                {
                    gridSettings.Rows.Add(name, "");
                }
            }
            Controls.Add(gridSettings);

            AddOkCancelButtons();
        }

        /// <summary>
        /// The editor page writes its entries on OK; an entry it refuses keeps the dialog open.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // A page refuses an entry by throwing UserErrorException, e.g. from Validate. Setting
            // e.Cancel keeps the dialog open for correction, and other exceptions are not caught
            // here.
            if (DialogResult == DialogResult.OK && editor != null)
            {
                try
                {
                    editor.WriteToProfile(profile);
                }
                catch (UserErrorException ex)
                {
                    ConfirmationBox.Exception(this, ex);
                    e.Cancel = true;
                }
            }
            base.OnFormClosing(e);
        }

        /// <summary>
        /// The profile with the entered name and settings, or null when cancelled.
        /// </summary>
        public static ArchiveProfile ShowDialog(IWin32Window owner, IMainFormHost host, ArchiveProfile profile)
        {
            using (ProfileEditorDialog dialog = new ProfileEditorDialog(profile))
            {
                if (dialog.ShowDialog(owner) != DialogResult.OK)
                {
                    return null;
                }

                profile.Name = dialog.txtName.Text;
                if (dialog.editor != null)
                {
                    return profile;
                }
                // The settings are rebuilt from the grid, so deleted rows disappear. Rows without
                // a key, like the grid's empty new row, are skipped, and of duplicate keys the
                // later row wins.
                profile.Settings.Clear();
                foreach (DataGridViewRow row in dialog.gridSettings.Rows)
                {
                    string key = row.Cells[0].Value as string;
                    if (!string.IsNullOrEmpty(key))
                    {
                        profile.Settings[key] = row.Cells[1].Value as string;
                    }
                }
                return profile;
            }
        }
    }
}
