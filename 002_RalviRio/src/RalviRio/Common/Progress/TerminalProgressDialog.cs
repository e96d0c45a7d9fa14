using System;
using System.Drawing;
using System.Windows.Forms;
using RalviRio.Core;

namespace RalviRio.Common.Progress
{
    /// <summary>
    /// Runs a server operation on a terminal while a dialog lists every message of the terminal;
    /// the dialog stays open for reading until the user closes it, and the operation's error is
    /// thrown again then. name names the window. As with TerminalSimpleProgressDialog, the server
    /// offers no way to cancel, so cancellable shows no Cancel button.
    /// </summary>
    internal sealed class TerminalProgressDialog : Form
    {
        private readonly TextBox edtMessages = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Dock = DockStyle.Fill };
        private readonly ProgressBar progress = new ProgressBar { Style = ProgressBarStyle.Marquee, Dock = DockStyle.Bottom };
        private readonly Button btnClose = new Button { Text = "Close", Dock = DockStyle.Bottom, Enabled = false, DialogResult = DialogResult.OK };

        private TerminalProgressDialog(string name, bool cancellable)
        {
            Name = name;
            Text = ProductInfo.GetFullAppName(false);
            StartPosition = FormStartPosition.CenterParent;
            ControlBox = false;
            Size = new Size(560, 360);
            Controls.Add(edtMessages);
            Controls.Add(progress);
            Controls.Add(btnClose);
        }

        public static object Run(IWin32Window owner, TerminalAction action, string name, bool cancellable)
        {
            using (TerminalProgressDialog dialog = new TerminalProgressDialog(name, cancellable))
                return TerminalSimpleProgressDialog.RunShowingMessages(dialog, owner, action, text => dialog.edtMessages.AppendText(text + Environment.NewLine), dialog.Ended);
        }

        /// <summary>
        /// The operation has ended: the user may read the messages and close the dialog.
        /// </summary>
        private void Ended(Exception error)
        {
            if (error != null)
                edtMessages.AppendText(error.Message + Environment.NewLine);
            progress.Style = ProgressBarStyle.Continuous;
            progress.Value = progress.Maximum;
            btnClose.Enabled = true;
            ControlBox = true;
        }
    }
}
