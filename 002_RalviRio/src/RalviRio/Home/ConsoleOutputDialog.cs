using System;
using System.Drawing;
using System.Windows.Forms;

namespace RalviRio.Home
{
    /// <summary>
    /// Shows the output of a tool that runs on another thread: Message above, the written lines
    /// below, and the result once it is known. Close is enabled by MayBeClosed.
    /// </summary>
    internal sealed class ConsoleOutputDialog : Form
    {
        private readonly Label lblMessage = new Label { Dock = DockStyle.Top, Height = 40, TextAlign = ContentAlignment.MiddleLeft };
        private readonly TextBox edtOutput = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Dock = DockStyle.Fill, Font = new Font(FontFamily.GenericMonospace, 9F) };
        private readonly Button btnClose = new Button { Text = "Close", Dock = DockStyle.Bottom, Enabled = false, DialogResult = DialogResult.OK };

        public ConsoleOutputDialog()
        {
            StartPosition = FormStartPosition.CenterScreen;
            Size = new Size(640, 420);
            Controls.Add(edtOutput);
            Controls.Add(lblMessage);
            Controls.Add(btnClose);
        }

        public string Message
        {
            get { return lblMessage.Text; }
            set { lblMessage.Text = value; }
        }

        /// <summary>
        /// Adds a line of output; may be called from any thread once the dialog is shown.
        /// </summary>
        public void WriteLine(string line)
        {
            BeginInvoke((MethodInvoker)delegate { edtOutput.AppendText(line + Environment.NewLine); });
        }

        public void ShowResult(ErrorLevel result, string message)
        {
            lblMessage.Text = message;
            lblMessage.ForeColor = result == ErrorLevel.Succeeded ? Color.DarkGreen : Color.DarkRed;
        }

        public void MayBeClosed()
        {
            btnClose.Enabled = true;
        }
    }
}
