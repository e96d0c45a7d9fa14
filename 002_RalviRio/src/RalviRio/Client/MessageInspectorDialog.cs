using System.Drawing;
using System.Windows.Forms;
using RalviRio.Common;
using RalviRio.Common.Types;

namespace RalviRio.Client
{
    /// <summary>
    /// Shows what the archive holds about one message, found by its store and message ID.
    /// </summary>
    internal sealed class MessageInspectorDialog : Form
    {
        private MessageInspectorDialog(MessageInfo message)
        {
            Text = "Message " + message.MessageStore + ":" + message.MessageID;
            Size = new Size(520, 260);
            StartPosition = FormStartPosition.CenterParent;
            ListView list = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };
            list.Columns.Add("Property", 140);
            list.Columns.Add("Value", 340);
            list.Items.Add(new ListViewItem(new[] { "Folder", string.Join("/", PathHelper.ToPath(message.FolderFullName)) }));
            list.Items.Add(new ListViewItem(new[] { "Subject", message.Subject }));
            list.Items.Add(new ListViewItem(new[] { "From", message.Sender }));
            list.Items.Add(new ListViewItem(new[] { "Received", message.Received.HasValue ? message.Received.Value.ToString("g") : "" }));
            list.Items.Add(new ListViewItem(new[] { "Size", message.Size.ToString("N0") + " bytes" }));
            Controls.Add(list);
        }

        public static void ShowDialog(IWin32Window owner, IMainFormHost host, int messageStore, long messageID)
        {
            MessageInfo message;
            try
            {
                message = ClientSession.Current.Intf.MessageGetInfo(messageStore, messageID);
            }
            catch (System.Exception ex)
            {
                ConfirmationBox.Exception(owner, ex);
                return;
            }
            using (MessageInspectorDialog dialog = new MessageInspectorDialog(message))
                dialog.ShowDialog(owner);
        }
    }
}
