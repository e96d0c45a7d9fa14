using System;
using System.Linq;
using System.Windows.Forms;
using RalviRio.Common.Types;
using RalviRio.Controls;

namespace RalviRio.Client
{
    /// <summary>
    /// Shows an archive folder (FolderTreeNode) with its subfolders and messages, or a search
    /// folder (SearchFolder, or the MessageSearchCriteria of the search result) with its criteria
    /// and the messages they find. Selected messages are dragged onto a folder of the main window's
    /// tree to move them there.
    /// </summary>
    internal sealed class PageFolderView : PageBase, INotifiedPage
    {
        private readonly MSLabel _description = new MSLabel();
        private readonly ListView _subfolders = new ListView();
        private readonly ListView _messages = new ListView();
        private readonly ColumnHeader _messageFolder = new ColumnHeader();
        private FolderTreeNode _folder;
        private MessageSearchCriteria _criteria;
        private string _currentSelectionIdentifier;
        private ListViewItem[] _selectionAtMouseDown = new ListViewItem[0];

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
            _subfolders.Dock = DockStyle.Top;
            _subfolders.Height = 100;
            _messages.View = View.Details;
            _messages.FullRowSelect = true;
            _messages.MultiSelect = true;
            _messages.Dock = DockStyle.Fill;
            _messages.Columns.Add("Subject", 250);
            _messages.Columns.Add("From", 180);
            _messages.Columns.Add("Received", 120);
            _messages.Columns.Add("Size", 80, HorizontalAlignment.Right);
            _messageFolder.Text = "Folder";
            _messages.Columns.Add(_messageFolder);
            _messages.MouseDown += delegate { _selectionAtMouseDown = _messages.SelectedItems.Cast<ListViewItem>().ToArray(); };
            _messages.ItemDrag += new ItemDragEventHandler(messages_ItemDrag);
            Panel panel = new Panel();
            panel.Controls.Add(_messages);
            panel.Controls.Add(_subfolders);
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

            MessageSearchCriteria criteria = null;
            if (args[0] is FolderTreeNode)
            {
                _folder = (FolderTreeNode)args[0];
                HeadingText = _folder.Name;
                _description.Text = _folder.FullName;
                _messageFolder.Width = 0;
                LoadSubfolders();
                LoadMessages();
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
            _criteria = criteria;
            _subfolders.Visible = false;
            _messageFolder.Width = 150;
            LoadMessages();
        }

        /// <summary>
        /// Lists the folder's messages, or those the criteria find (none without criteria).
        /// </summary>
        private void LoadMessages()
        {
            // A new page content is a new selection: drags begun on the previous one no longer
            // match.
            _currentSelectionIdentifier = Guid.NewGuid().ToString();
            _messages.Items.Clear();
            MessageInfo[] messages;
            try
            {
                messages = _folder != null ? ClientSession.Current.Intf.MessageList(_folder.FullName)
                    : _criteria != null ? ClientSession.Current.Intf.MessageSearch(_criteria) : new MessageInfo[0];
            }
            catch (Exception ex)
            {
                ConfirmationBox.Exception(this, ex);
                return;
            }
            foreach (MessageInfo message in messages)
            {
                ListViewItem item = new ListViewItem(new[] { message.Subject, message.Sender,
                    message.Received.HasValue ? message.Received.Value.ToString("g") : "", message.Size.ToString("N0"), message.FolderFullName });
                item.Tag = message;
                _messages.Items.Add(item);
            }
        }

        /// <summary>
        /// A drag begun on one of several selected messages takes them all, though Mono's list
        /// view keeps only the clicked one selected once the mouse is pressed.
        /// </summary>
        private void messages_ItemDrag(object sender, ItemDragEventArgs e)
        {
            if (Array.IndexOf(_selectionAtMouseDown, e.Item) >= 0)
            {
                foreach (ListViewItem item in _selectionAtMouseDown)
                {
                    item.Selected = true;
                }
            }
            _messages.DoDragDrop(new DataObject("RalviRioDataObject", _currentSelectionIdentifier), DragDropEffects.Move);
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
            _subfolders.Visible = _subfolders.Items.Count > 0;
        }

        private void subfolders_ItemActivate(object sender, EventArgs e)
        {
            Host.SelectFolder(((FolderTreeNode)_subfolders.SelectedItems[0].Tag).FullName);
        }

        /// <summary>
        /// A finished worker may have added folders and messages.
        /// </summary>
        public void Notify(PageNotification notificationType, object argument)
        {
            if (notificationType == PageNotification.WorkerCompleted)
            {
                if (_folder != null)
                {
                    LoadSubfolders();
                }
                LoadMessages();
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
        /// Moves the selected messages to the folder (FolderTreeNode.FullName) and lists the
        /// messages again.
        /// </summary>
        public void MoveCurrentSelectionTo(string folderFullName)
        {
            try
            {
                foreach (IGrouping<int, MessageInfo> store in _messages.SelectedItems.Cast<ListViewItem>().Select(i => (MessageInfo)i.Tag).GroupBy(m => m.MessageStore))
                {
                    ClientSession.Current.Intf.MessageMove(store.Key, store.Select(m => m.MessageID).ToArray(), folderFullName);
                }
            }
            catch (Exception ex)
            {
                ConfirmationBox.Exception(this, ex);
            }
            LoadMessages();
        }
    }
}
