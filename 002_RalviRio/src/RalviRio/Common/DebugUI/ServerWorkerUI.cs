/*
 * Lists the server's workers in a five-column list view, one row per worker fetched through the
 * current client session, and fetches the list again whenever F5 is pressed.
 */
using System.Drawing;
using System.Windows.Forms;
using RalviRio.Common.Types;

namespace RalviRio.Common.DebugUI
{
    /// <summary>
    /// Diagnostic window: the workers that run on the server, reloaded with F5.
    /// </summary>
    internal sealed class ServerWorkerUI : Form
    {
        private readonly ListView list = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };

        public ServerWorkerUI()
        {
            Text = "Server workers";
            Size = new Size(640, 360);
            // Lets the form see F5 before the focused list view does, so the reload works wherever
            // the focus is.
            KeyPreview = true;
            foreach (string column in new[] { "Worker", "Description", "User", "Started", "Status" })
                list.Columns.Add(column, 120);
            Controls.Add(list);
            KeyDown += delegate (object sender, KeyEventArgs e)
            {
                if (e.KeyCode == Keys.F5)
                    Reload();
            };
            Reload();
        }

        private void Reload()
        {
            // Cleared first so that each reload replaces the rows instead of adding to them.
            list.Items.Clear();
            foreach (ServerWorkerInfo worker in ClientSession.Current.Intf.ServerWorkerList())
                list.Items.Add(new ListViewItem(new[] { worker.WorkerID.ToString(), worker.Description, worker.UserName, worker.Started.ToString("g"), worker.Status }));
        }
    }
}
