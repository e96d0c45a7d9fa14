using System.Drawing;
using System.Windows.Forms;
using RalviRio.Controls;

namespace RalviRio.Client.ProfileWizards
{
    /// <summary>
    /// Confirms archiving the mail that the gateway hands to the archive.
    /// </summary>
    internal sealed class GatewayProfileWizardDialog : MSForm
    {
        private GatewayProfileWizardDialog()
        {
            InitializeFixedDialog(SR.WizardGatewayTitle(ProductInfo.GetGatewayName()), new Size(420, 90));

            Controls.Add(new MSLabel { Text = SR.WizardGatewayMenuText(ProductInfo.GetGatewayName()), Location = new Point(12, 15), AutoSize = true });

            AddOkCancelButtons();
        }

        /// <summary>
        /// A new, unsaved gateway profile, or null on Cancel.
        /// </summary>
        public static ArchiveProfile ShowDialogEx(IWin32Window owner)
        {
            using (GatewayProfileWizardDialog dialog = new GatewayProfileWizardDialog())
            {
                if (dialog.ShowDialog(owner) != DialogResult.OK)
                {
                    return null;
                }

                return new GatewayConnector().CreateProfile(new ProfileContext(ClientSession.Current), 'I');
            }
        }
    }
}
