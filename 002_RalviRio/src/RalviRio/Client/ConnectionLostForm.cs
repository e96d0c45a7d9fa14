using System.Drawing;
using System.Windows.Forms;

namespace RalviRio.Client
{
    /// <summary>
    /// Shown over the main window while the server can't be reached; hidden when it can again.
    /// </summary>
    internal sealed class ConnectionLostForm : Form
    {
        private static ConnectionLostForm instance;

        private ConnectionLostForm()
        {
            Text = "Connection lost";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            ControlBox = false;
            TopMost = true;
            Size = new Size(360, 120);
            Controls.Add(new Label { Text = "The connection to the server has been lost. Reconnecting ...", Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter });
        }

        /// <summary>
        /// The events come from the thread of the failed call: the form is shown on the thread of
        /// the main window.
        /// </summary>
        public static void DoShow()
        {
            OnUiThread(delegate
            {
                if (instance == null)
                    instance = new ConnectionLostForm();
                instance.Show();
            });
        }

        public static void DoHide()
        {
            OnUiThread(delegate
            {
                if (instance != null)
                    instance.Hide();
            });
        }

        private static void OnUiThread(MethodInvoker action)
        {
            Form main = Application.OpenForms.Count > 0 ? Application.OpenForms[0] : null;
            if (main != null && main.InvokeRequired)
                main.BeginInvoke(action);
            else
                action();
        }
    }
}
