using System;
using System.Drawing;
using System.Windows.Forms;
using RalviRio.Client.Profiles;
using RalviRio.Controls;

namespace RalviRio.Client.ProfileWizards
{
    /// <summary>
    /// Asks for the folder whose e-mail files are archived.
    /// </summary>
    internal sealed class EmailFilesProfileWizardDialog : MSForm
    {
        private readonly MSTextBox txtFolder = new MSTextBox();

        private EmailFilesProfileWizardDialog()
        {
            Text = SR.WizardEmailFiles;
            ClientSize = new Size(420, 110);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;

            Controls.Add(new MSLabel { Text = "Folder:", Location = new Point(12, 22), AutoSize = true });
            txtFolder.Location = new Point(70, 19);
            txtFolder.Size = new Size(252, 20);
            Controls.Add(txtFolder);
            MSButton btnBrowse = new MSButton { Text = "Browse...", Location = new Point(328, 17), Size = new Size(80, 23) };
            btnBrowse.Click += btnBrowse_Click;
            Controls.Add(btnBrowse);

            MSButton btnOK = new MSButton { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(242, 75), Size = new Size(80, 23) };
            MSButton btnCancel = new MSButton { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(328, 75), Size = new Size(80, 23) };
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        /// <summary>
        /// A new, unsaved profile for the chosen folder, or null on Cancel.
        /// </summary>
        public static ArchiveProfile ShowDialogEx(IWin32Window owner)
        {
            using (EmailFilesProfileWizardDialog dialog = new EmailFilesProfileWizardDialog())
            {
                if (dialog.ShowDialog(owner) != DialogResult.OK)
                {
                    return null;
                }

                FileSystemImportProfile profile = new FileSystemImportProfile(new ProfileContext(ClientSession.Current));
                profile.Settings["Folder"] = dialog.txtFolder.Text;
                return profile;
            }
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog browser = new FolderBrowserDialog())
            {
                browser.SelectedPath = txtFolder.Text;
                if (browser.ShowDialog(this) == DialogResult.OK)
                {
                    txtFolder.Text = browser.SelectedPath;
                }
            }
        }
    }
}
