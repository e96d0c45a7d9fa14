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
                return RunShowingMessages(dialog, owner, action, text => dialog.lblMessage.Text = text, error => dialog.Close());
        }

        /// <summary>
        /// Shows the dialog and runs the operation on a new terminal on a thread of its own; each
        /// message of the terminal goes to showMessage until the thread has ended, then ended is
        /// called with the operation's error (or null), which is thrown again once the dialog closes.
        /// </summary>
        internal static object RunShowingMessages(Form dialog, IWin32Window owner, TerminalAction action, Action<string> showMessage, Action<Exception> ended)
        {
            Guid terminalID = ClientSession.Current.Intf.TerminalCreate();
            object result = null;
            Exception error = null;
            try
            {
                Thread thread = new Thread(delegate ()
                {
                    try
                    {
                        result = action(terminalID);
                    }
                    catch (Exception ex)
                    {
                        ExceptionHelper.PreserveStackTraceBeforeRethrow(ex);
                        error = ex;
                    }
                }) { IsBackground = true };
                dialog.Shown += delegate
                {
                    thread.Start();
                    while (thread.IsAlive)
                    {
                        foreach (TerminalMessage message in ClientSession.Current.Intf.TerminalReadMessages(terminalID, 100, true))
                        {
                            if (!(message is TerminalCompletedMessage) && message.ToString() != null)
                                showMessage(message.ToString());
                        }
                        Application.DoEvents();
                    }
                    ended(error);
                };
                dialog.ShowDialog(owner);
            }
            finally
            {
                ClientSession.Current.Intf.TerminalClose(terminalID);
            }
            if (error != null)
                throw error;
            return result;
        }
    }
}
