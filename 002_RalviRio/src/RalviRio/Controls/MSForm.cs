using System.Drawing;
using System.Windows.Forms;

namespace RalviRio.Controls
{
    /// <summary>
    /// Base of the application's forms. Public, because the public MainForm derives from it.
    /// </summary>
    public class MSForm : Form
    {
        /// <summary>
        /// For a dialog built in code: fixed size, no icon or task bar button, centred on its owner.
        /// </summary>
        protected void InitializeFixedDialog(string title, Size clientSize)
        {
            Text = title;
            ClientSize = clientSize;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
        }

        /// <summary>
        /// OK and Cancel at the bottom right of a dialog built in code, added after its other
        /// controls so that they come last in the tab order.
        /// </summary>
        protected void AddOkCancelButtons()
        {
            MSButton btnOK = new MSButton { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(ClientSize.Width - 178, ClientSize.Height - 35), Size = new Size(80, 23) };
            MSButton btnCancel = new MSButton { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(ClientSize.Width - 92, ClientSize.Height - 35), Size = new Size(80, 23) };
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        /// <summary>
        /// Close at the bottom right of a dialog built in code; Enter and Esc close it too.
        /// </summary>
        protected void AddCloseButton()
        {
            MSButton btnClose = new MSButton { Text = "Close", DialogResult = DialogResult.Cancel, Location = new Point(ClientSize.Width - 92, ClientSize.Height - 35), Size = new Size(80, 23), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            Controls.Add(btnClose);
            AcceptButton = btnClose;
            CancelButton = btnClose;
        }
    }
}
