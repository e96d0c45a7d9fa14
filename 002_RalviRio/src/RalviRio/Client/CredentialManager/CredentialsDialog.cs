using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using RalviRio.Common.Types;
using RalviRio.Controls;

namespace RalviRio.Client.CredentialManager
{
    /// <summary>
    /// Edits a credential of one type: its description and the settings of its type, one text
    /// box each. OK stores it through the server.
    /// </summary>
    internal abstract class CredentialsDialog : MSForm
    {
        private readonly CredentialType _type;
        private readonly long _credentialId;
        private readonly MSTextBox _description = new MSTextBox();
        private readonly Dictionary<string, MSTextBox> _settings = new Dictionary<string, MSTextBox>();

        /// <summary>
        /// fields: setting name and label, in turn.
        /// </summary>
        protected CredentialsDialog(CredentialType type, string title, CredentialInfo credential, params string[] fields)
        {
            _type = type;
            _credentialId = credential == null ? 0 : credential.CredentialId;
            InitializeFixedDialog(title, new Size(440, 84 + 28 * (fields.Length / 2)));
            AddRow(0, "Description:", _description, credential == null ? "" : credential.Description);
            for (int i = 0; i < fields.Length; i += 2)
            {
                string value = "";
                if (credential != null)
                    credential.Settings.TryGetValue(fields[i], out value);
                _settings[fields[i]] = new MSTextBox();
                AddRow(1 + i / 2, fields[i + 1], _settings[fields[i]], value);
            }
            AddOkCancelButtons();
        }

        private void AddRow(int row, string label, MSTextBox box, string value)
        {
            Controls.Add(new MSLabel { Text = label, Location = new Point(12, 15 + 28 * row), AutoSize = true });
            box.Location = new Point(170, 12 + 28 * row);
            box.Size = new Size(256, 20);
            box.Text = value;
            Controls.Add(box);
        }

        /// <summary>
        /// Shows the dialog and stores the credential on OK; returns it with its ID, or null.
        /// </summary>
        protected static CredentialInfo Run(IWin32Window owner, CredentialsDialog dialog)
        {
            using (dialog)
            {
                if (dialog.ShowDialog(owner) != DialogResult.OK)
                    return null;
                CredentialInfo credential = new CredentialInfo { CredentialId = dialog._credentialId, Type = dialog._type, Description = dialog._description.Text.Trim() };
                foreach (KeyValuePair<string, MSTextBox> setting in dialog._settings)
                    credential.Settings[setting.Key] = setting.Value.Text.Trim();
                credential.CredentialId = ClientSession.Current.Intf.CredentialSave(credential);
                return credential;
            }
        }
    }
}
