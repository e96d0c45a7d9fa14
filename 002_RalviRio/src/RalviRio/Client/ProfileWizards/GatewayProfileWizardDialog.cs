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
            Text = SR.WizardGatewayTitle(ProductInfo.GetGatewayName());
            ClientSize = new Size(420, 90);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;

            Controls.Add(new MSLabel { Text = SR.WizardGatewayMenuText(ProductInfo.GetGatewayName()), Location = new Point(12, 15), AutoSize = true });

            MSButton btnOK = new MSButton { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(242, 55), Size = new Size(80, 23) };
            MSButton btnCancel = new MSButton { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(328, 55), Size = new Size(80, 23) };
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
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
