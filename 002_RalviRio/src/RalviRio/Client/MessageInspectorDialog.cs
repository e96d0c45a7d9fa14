/*
 * Fetches one message's details from the server, then shows them read-only as property and value
 * rows in a fixed dialog. If the fetch fails, the error is shown to the user and no dialog opens.
 */
using System.Drawing;
using System.Windows.Forms;
using RalviRio.Common;
using RalviRio.Common.Types;
using RalviRio.Controls;

namespace RalviRio.Client
{
    /// <summary>
    /// Shows what the archive holds about one message, found by its store and message ID.
    /// </summary>
    internal sealed class MessageInspectorDialog : MSForm
    {
        private MessageInspectorDialog(MessageInfo message)
        {
            InitializeFixedDialog("Message " + message.MessageStore + ":" + message.MessageID, new Size(520, 260));
            ListView list = new ListView { Location = new Point(12, 12), Size = new Size(496, 201), View = View.Details, FullRowSelect = true };
            list.Columns.Add("Property", 140);
            list.Columns.Add("Value", 340);
            // The folder's full name is split into its path parts and shown joined with slashes.
            list.Items.Add(new ListViewItem(new[] { "Folder", string.Join("/", PathHelper.ToPath(message.FolderFullName)) }));
            list.Items.Add(new ListViewItem(new[] { "Subject", message.Subject }));
            list.Items.Add(new ListViewItem(new[] { "From", message.Sender }));
            // A message without a received time gets an empty cell instead of a formatted date.
            list.Items.Add(new ListViewItem(new[] { "Received", message.Received.HasValue ? message.Received.Value.ToString("g") : "" }));
            // N0 adds the culture's group separators and no decimals, e.g. 1234567 shows as
            // 1,234,567 in an English culture.
            list.Items.Add(new ListViewItem(new[] { "Size", message.Size.ToString("N0") + " bytes" }));
            Controls.Add(list);
            AddCloseButton();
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
                // The fetch happens before the dialog is built, so a failure ends the call here
                // with nothing to dispose.
                ConfirmationBox.Exception(owner, ex);
                return;
            }
            // A form shown modally is not disposed when it closes, so the using block disposes it.
            using (MessageInspectorDialog dialog = new MessageInspectorDialog(message))
                dialog.ShowDialog(owner);
        }
    }
}
