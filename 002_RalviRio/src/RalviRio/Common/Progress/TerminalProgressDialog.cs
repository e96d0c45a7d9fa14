using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using RalviRio.Common.WorkerFramework;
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
        private Guid terminalID;
        private Thread thread;
        private object result;
        private Exception error;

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
            {
                dialog.terminalID = ClientSession.Current.Intf.TerminalCreate();
                try
                {
                    dialog.thread = new Thread(delegate ()
                    {
                        try
                        {
                            dialog.result = action(dialog.terminalID);
                        }
                        catch (Exception ex)
                        {
                            ExceptionHelper.PreserveStackTraceBeforeRethrow(ex);
                            dialog.error = ex;
                        }
                    }) { IsBackground = true };
                    dialog.Shown += delegate { dialog.thread.Start(); dialog.Poll(); };
                    dialog.ShowDialog(owner);
                }
                finally
                {
                    ClientSession.Current.Intf.TerminalClose(dialog.terminalID);
                }
                if (dialog.error != null)
                    throw dialog.error;
                return dialog.result;
            }
        }

        /// <summary>
        /// Adds the terminal's messages until the operation's thread has ended, then lets the
        /// user close the dialog.
        /// </summary>
        private void Poll()
        {
            while (thread.IsAlive)
            {
                TerminalMessage[] messages = ClientSession.Current.Intf.TerminalReadMessages(terminalID, 100, true);
                if (messages != null)
                {
                    foreach (TerminalMessage message in messages)
                    {
                        if (!(message is TerminalCompletedMessage) && message.ToString() != null)
                            edtMessages.AppendText(message.ToString() + Environment.NewLine);
                    }
                }
                Application.DoEvents();
            }
            if (error != null)
                edtMessages.AppendText(error.Message + Environment.NewLine);
            progress.Style = ProgressBarStyle.Continuous;
            progress.Value = progress.Maximum;
            btnClose.Enabled = true;
            ControlBox = true;
        }
    }
}
