using System.Windows.Forms;
using RalviRio.Client.Profiles;

namespace RalviRio.Client.ProfileWizards
{
    /// <summary>
    /// Asks for the Outlook PST file that is archived.
    /// </summary>
    internal sealed class OutlookPstProfileWizardDialog : PathWizardDialog
    {
        private OutlookPstProfileWizardDialog() : base(SR.WizardOutlookPSTFile, "PST file:")
        {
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
                profile.Settings["PstFile"] = dialog.txtPath.Text;
                return profile;
            }
        }

        protected override string Browse(string current)
        {
            using (OpenFileDialog browser = new OpenFileDialog())
            {
                browser.Filter = "Outlook PST files (*.pst)|*.pst";
                browser.FileName = current;
                return browser.ShowDialog(this) == DialogResult.OK ? browser.FileName : null;
            }
        }
    }
}
