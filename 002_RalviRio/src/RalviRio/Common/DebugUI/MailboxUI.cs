using System.Drawing;
using System.Windows.Forms;
using RalviRio.Common.Types;

namespace RalviRio.Common.DebugUI
{
    /// <summary>
    /// Diagnostic window: the folder tree of every archive the logged-on user sees, as the server
    /// returns it.
    /// </summary>
    internal sealed class MailboxUI : Form
    {
        public MailboxUI()
        {
            Text = "Mailbox folders";
            Size = new Size(480, 560);
            TreeView tree = new TreeView { Dock = DockStyle.Fill };
            Controls.Add(tree);
            FolderTreeNode root = ClientSession.Current.Intf.FolderGetChildFolders(null, int.MaxValue, false);
            AddChildren(tree.Nodes, root);
            tree.ExpandAll();
        }

        private static void AddChildren(TreeNodeCollection nodes, FolderTreeNode folder)
        {
            foreach (FolderTreeNode child in folder.ChildFolders)
                AddChildren(nodes.Add(child.FullName, child.Name).Nodes, child);
        }
    }
}
