using System;
using System.Windows.Forms;
using RalviRio.Common.Types;
using RalviRio.Controls;

namespace RalviRio.Client
{
    /// <summary>
    /// Shows an archive folder (FolderTreeNode) with its subfolders, or a search folder
    /// (SearchFolder, or the MessageSearchCriteria of the search result) with its criteria.
    /// </summary>
    internal sealed class PageFolderView : PageBase, INotifiedPage
    {
        private readonly MSLabel _description = new MSLabel();
        private readonly ListView _subfolders = new ListView();
        private FolderTreeNode _folder;
        private string _currentSelectionIdentifier;

        public PageFolderView()
        {
            _description.Dock = DockStyle.Top;
            _description.AutoSize = true;
            _description.Padding = new Padding(8);
            _subfolders.View = View.Details;
            _subfolders.FullRowSelect = true;
            _subfolders.MultiSelect = false;
            _subfolders.HeaderStyle = ColumnHeaderStyle.None;
            _subfolders.Columns.Add("", -2);
            _subfolders.ItemActivate += new EventHandler(subfolders_ItemActivate);
            Panel panel = new Panel();
            panel.Controls.Add(_subfolders);
            _subfolders.Dock = DockStyle.Fill;
            panel.Controls.Add(_description);
            AddContent(panel);
        }

        /// <summary>
        /// Folder after folder is shown in the same page.
        /// </summary>
        public override PageOptions Options
        {
            get { return PageOptions.Recyclable; }
        }

        public override void Initialize(object[] args)
        {
            _folder = null;
            _subfolders.Items.Clear();
            // A new page content is a new selection: drags begun on the previous one no longer
            // match.
            _currentSelectionIdentifier = Guid.NewGuid().ToString();

            MessageSearchCriteria criteria = null;
            if (args[0] is FolderTreeNode)
            {
                _folder = (FolderTreeNode)args[0];
                HeadingText = _folder.Name;
                _description.Text = _folder.FullName;
                LoadSubfolders();
                return;
            }
            if (args[0] is SearchFolder)
            {
                SearchFolder searchFolder = (SearchFolder)args[0];
                if (searchFolder.Name != null)
                {
                    HeadingText = searchFolder.Name;
                    criteria = SearchFolderActions.Load(searchFolder, true);
                }
                else
                {
                    HeadingText = MasterTree.SR.NodeSearchResult;
                    criteria = Host.SearchResultFolderCriteria;
                }
            }
            else
            {
                HeadingText = MasterTree.SR.NodeSearchResult;
                criteria = (MessageSearchCriteria)args[0];
            }
            _description.Text = criteria == null ? null : criteria.Query + Environment.NewLine + criteria.Folder;
        }

        private void LoadSubfolders()
        {
            _subfolders.Items.Clear();
            FolderTreeNode folder = ClientSession.Current.Intf.FolderGetChildFolders(_folder.FullName, 1, true);
            foreach (FolderTreeNode child in folder.ChildFolders)
            {
                ListViewItem item = new ListViewItem(child.Name);
                item.Tag = child;
                _subfolders.Items.Add(item);
            }
        }

        private void subfolders_ItemActivate(object sender, EventArgs e)
        {
            Host.SelectFolder(((FolderTreeNode)_subfolders.SelectedItems[0].Tag).FullName);
        }

        /// <summary>
        /// A finished worker may have added folders.
        /// </summary>
        public void Notify(PageNotification notificationType, object argument)
        {
            if (notificationType == PageNotification.WorkerCompleted && _folder != null)
            {
                LoadSubfolders();
            }
        }

        /// <summary>
        /// Names the page's current selection of messages; a drag carries it so that the main
        /// window accepts only drops of this page's selection.
        /// </summary>
        public string CurrentSelectionIdentifier
        {
            get { return _currentSelectionIdentifier; }
        }

        /// <summary>
        /// Moves the selected messages to the folder (FolderTreeNode.FullName). The page lists no
        /// messages yet: that needs the server's message calls.
        /// </summary>
        public void MoveCurrentSelectionTo(string folderFullName)
        {
            throw new NotImplementedException("Listing and moving messages needs server calls that IServerInterface does not have yet.");
        }
    }
}
