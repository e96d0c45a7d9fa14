using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using RalviRio.Common.WorkerFramework;

namespace RalviRio.Common.Progress
{
    /// <summary>
    /// Runs a server operation on a terminal while a dialog shows the terminal's last message;
    /// the operation's error is thrown again once the dialog closes. The archive server offers no
    /// way to cancel an operation on a terminal, so cancellable shows no Cancel button.
    /// </summary>
    internal sealed class TerminalSimpleProgressDialog : Form
    {
        private readonly Label lblMessage = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft, AutoEllipsis = true };
        private Guid terminalID;
        private Thread thread;
        private object result;
        private Exception error;

        private TerminalSimpleProgressDialog(string title, bool cancellable)
        {
            Text = title;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ControlBox = false;
            Size = new Size(420, 110);
            Controls.Add(lblMessage);
            Controls.Add(new ProgressBar { Style = ProgressBarStyle.Marquee, Dock = DockStyle.Bottom });
        }

        public static object Run(IWin32Window owner, string title, bool cancellable, TerminalAction action)
        {
            using (TerminalSimpleProgressDialog dialog = new TerminalSimpleProgressDialog(title, cancellable))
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
        /// Shows the terminal's messages until the operation's thread has ended.
        /// </summary>
        private void Poll()
        {
            while (thread.IsAlive)
            {
                TerminalMessage[] messages = ClientSession.Current.Intf.TerminalReadMessages(terminalID, 100, true);
                foreach (TerminalMessage message in messages)
                {
                    if (!(message is TerminalCompletedMessage) && message.ToString() != null)
                        lblMessage.Text = message.ToString();
                }
                Application.DoEvents();
            }
            Close();
        }
    }
}
