/*
 * Shows the server's archive folder tree in a dialog and returns the full name of the folder the
 * user picks, with an optional button that creates a subfolder. ShowDialog builds the dialog,
 * loads the tree in one server call and reads the picked name, which each node selection updates
 * from the node's Tag. Creating a folder calls the server and then reloads the whole tree with the
 * new folder selected.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using RalviRio.Common;
using RalviRio.Common.Dialogs;
using RalviRio.Common.Types;

namespace RalviRio.Client
{
    /// <summary>
    /// Lets the user pick an archive folder (and create one under the selected folder where
    /// AllowCreate is given).
    /// </summary>
    internal sealed class ArchiveFolderBrowserDialog : Form
    {
        /// <summary>
        /// Flags, so values can be combined; AllowCreate is the one tested.
        /// </summary>
        [Flags]
        public enum Options
        {
            None = 0,
            AllowCreate = 1
        }

        /// <summary>
        /// HideSelection is off so the picked node stays highlighted while focus is on the buttons.
        /// </summary>
        private readonly TreeView tree = new TreeView { Dock = DockStyle.Fill, HideSelection = false };
        private readonly bool allArchives;
        /// <summary>
        /// Full name of the last selected node; null until one is selected, and a preselected
        /// folder also sets it, since AfterSelect fires for selection set in code.
        /// </summary>
        private string picked;

        private ArchiveFolderBrowserDialog(Options options, bool allArchives, string title)
        {
            this.allArchives = allArchives;
            Text = title ?? "Select a folder";
            Size = new Size(420, 480);
            StartPosition = FormStartPosition.CenterParent;
            // Right-to-left flow puts Cancel at the right edge, OK left of it, and New folder
            // leftmost.
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            Button btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            Button btnOK = new Button { Text = "OK", DialogResult = DialogResult.OK };
            buttons.Controls.Add(btnCancel);
            buttons.Controls.Add(btnOK);
            if ((options & Options.AllowCreate) != 0)
            {
                Button btnCreate = new Button { Text = "New folder", AutoSize = true };
                btnCreate.Click += delegate { CreateFolder(); };
                buttons.Controls.Add(btnCreate);
            }
            tree.AfterSelect += delegate (object sender, TreeViewEventArgs e) { picked = (string)e.Node.Tag; };
            Controls.Add(tree);
            Controls.Add(buttons);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        /// <summary>
        /// allArchives: every archive the user sees, else the user's own. True when a folder has
        /// been picked; folder is its full name.
        /// </summary>
        public static bool ShowDialog(IWin32Window owner, string selectedFolder, Options options, bool allArchives, out string folder, string title)
        {
            folder = null;
            using (ArchiveFolderBrowserDialog dialog = new ArchiveFolderBrowserDialog(options, allArchives, title))
            {
                dialog.LoadTree(selectedFolder);
                // OK with no node selected also returns false.
                if (dialog.ShowDialog(owner) != DialogResult.OK || dialog.picked == null)
                    return false;
                folder = dialog.picked;
                return true;
            }
        }

        private void LoadTree(string selectedFolder)
        {
            tree.Nodes.Clear();
            // The whole tree comes back in one call; its top-level children are the archives.
            FolderTreeNode root = ClientSession.Current.Intf.FolderGetChildFolders(null, int.MaxValue, true);
            foreach (FolderTreeNode archive in root.ChildFolders)
            {
                // Without allArchives, the archive kept is the one whose name equals the user
                // name, ignoring case.
                if (allArchives || string.Equals(archive.Name, ClientSession.Current.UserName, StringComparison.OrdinalIgnoreCase))
                    AddNode(tree.Nodes, archive, selectedFolder);
            }
        }

        private void AddNode(TreeNodeCollection nodes, FolderTreeNode folder, string selectedFolder)
        {
            // Names are shown decoded, while Tag and the comparison with selectedFolder use the
            // full name as the server gives it, compared exactly.
            TreeNode node = nodes.Add(PathHelper.DecodePart(folder.Name));
            node.Tag = folder.FullName;
            if (folder.FullName == selectedFolder)
                tree.SelectedNode = node;
            foreach (FolderTreeNode child in folder.ChildFolders)
                AddNode(node.Nodes, child, selectedFolder);
        }

        private void CreateFolder()
        {
            if (tree.SelectedNode == null)
                return;
            string name = InputBox.Show(this, SR.CreateFolderPrompt, false);
            // Cancelling the prompt gives null and creates nothing.
            if (name == null)
                return;
            // For example a selected "archive/Inbox" and a new name give "archive/Inbox/" followed
            // by the encoded name.
            string fullName = (string)tree.SelectedNode.Tag + "/" + PathHelper.EncodePart(name);
            try
            {
                ClientSession.Current.Intf.FolderCreate(fullName);
            }
            catch (Exception ex)
            {
                // A failed create is shown and the tree is left as it was.
                ConfirmationBox.Exception(this, ex);
                return;
            }
            // Reloading selects the new folder, which through AfterSelect also makes it the picked
            // one.
            LoadTree(fullName);
        }
    }
}
