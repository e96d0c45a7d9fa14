using System.Drawing;
using System.Windows.Forms;

namespace RalviRio.Client
{
    /// <summary>
    /// Asks an administrator for the serial number of the licence to install on the server.
    /// </summary>
    internal sealed class InstallLicenseDialog : Form
    {
        private readonly TextBox edtSerial = new TextBox { Dock = DockStyle.Top };

        private InstallLicenseDialog()
        {
            Text = "Install licence";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            Size = new Size(420, 150);
            Button btnOK = new Button { Text = "Install", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            Controls.Add(edtSerial);
            Controls.Add(new Label { Text = "The server has no valid licence. Serial number:", Dock = DockStyle.Top });
            Controls.Add(btnOK);
            AcceptButton = btnOK;
        }

        /// <summary>
        /// The serial number entered, or null when the dialog is cancelled.
        /// </summary>
        public static string ShowDialog_(IWin32Window owner)
        {
            using (InstallLicenseDialog dialog = new InstallLicenseDialog())
                return dialog.ShowDialog(owner) == DialogResult.OK ? PathNormalizer.Normalize(dialog.edtSerial.Text) : null;
        }
    }
}
