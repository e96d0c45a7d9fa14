using System;
using System.Drawing;
using System.Windows.Forms;
using RalviRio.Client.Profiles;
using RalviRio.Controls;

namespace RalviRio.Client.ProfileWizards
{
    /// <summary>
    /// Asks for the Outlook PST file that is archived.
    /// </summary>
    internal sealed class OutlookPstProfileWizardDialog : MSForm
    {
        private readonly MSTextBox txtFile = new MSTextBox();

        private OutlookPstProfileWizardDialog()
        {
            Text = SR.WizardOutlookPSTFile;
            ClientSize = new Size(420, 110);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;

            Controls.Add(new MSLabel { Text = "PST file:", Location = new Point(12, 22), AutoSize = true });
            txtFile.Location = new Point(70, 19);
            txtFile.Size = new Size(252, 20);
            Controls.Add(txtFile);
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
        /// A new, unsaved Outlook profile that reads the chosen PST file (OutlookProfile "\"), or
        /// null on Cancel.
        /// </summary>
        public static ArchiveProfile ShowDialogEx(IWin32Window owner)
        {
            using (OutlookPstProfileWizardDialog dialog = new OutlookPstProfileWizardDialog())
            {
                if (dialog.ShowDialog(owner) != DialogResult.OK)
                {
                    return null;
                }

                OutlookImportProfile profile = new OutlookImportProfile(new ProfileContext(ClientSession.Current)) { OutlookProfile = "\\" };
                profile.Settings["PstFile"] = dialog.txtFile.Text;
                return profile;
            }
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog browser = new OpenFileDialog())
            {
                browser.Filter = "Outlook PST files (*.pst)|*.pst";
                browser.FileName = txtFile.Text;
                if (browser.ShowDialog(this) == DialogResult.OK)
                {
                    txtFile.Text = browser.FileName;
                }
            }
        }
    }
}
