/*
 * Asks for a folder and turns it into an e-mail files profile. ShowDialogEx shows the dialog and,
 * on OK, stores the text box's path as the profile's "Folder" setting; the base dialog's Browse
 * button calls Browse and keeps the text when it returns null.
 */
using System.Windows.Forms;
using RalviRio.Client.Profiles;

namespace RalviRio.Client.ProfileWizards
{
    /// <summary>
    /// Asks for the folder whose e-mail files are archived.
    /// </summary>
    internal sealed class EmailFilesProfileWizardDialog : PathWizardDialog
    {
        private EmailFilesProfileWizardDialog() : base(SR.WizardEmailFiles, "Folder:")
        {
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
                // The path is stored as it stands, unchecked, so empty text still yields a
                // profile.
                profile.Settings["Folder"] = dialog.txtPath.Text;
                return profile;
            }
        }

        protected override string Browse(string current)
        {
            using (FolderBrowserDialog browser = new FolderBrowserDialog())
            {
                browser.SelectedPath = current;
                // Cancelling the folder browser returns null, which leaves the typed path
                // unchanged.
                return browser.ShowDialog(this) == DialogResult.OK ? browser.SelectedPath : null;
            }
        }
    }
}
