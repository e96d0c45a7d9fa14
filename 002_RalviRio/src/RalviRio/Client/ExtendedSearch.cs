/*
 * Builds search criteria from a form (query text, folder, subfolder flag and which message parts
 * to search) and hands them to the search result page. Initialize fills the controls from a saved
 * search, or from defaults with an optional preset folder, and keeps the loaded criteria so
 * ReadCriteria writes the form's values back into that object. Search stores the criteria on the
 * host and opens the result page; Save stores them as a search folder and refreshes the folder
 * tree when that succeeds. The page is recyclable, so Initialize resets every control each time it
 * runs.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using RalviRio.Common.Types;
using RalviRio.Controls;

namespace RalviRio.Client
{
    /// <summary>
    /// Search form: the criteria entered here open the search result folder. Opens empty, with a
    /// saved search (SearchFolder) loaded, or with one field preset
    /// (KeyValuePair&lt;MessageSearchCriteria.Field, string&gt;).
    /// </summary>
    internal sealed class ExtendedSearch : PageBase
    {
        private readonly MSTextBox _query = new MSTextBox();
        private readonly MSTextBox _folder = new MSTextBox();
        private readonly MSCheckBox _folderRecurse = new MSCheckBox();
        private readonly MSCheckBox _querySubject = new MSCheckBox();
        private readonly MSCheckBox _queryMessageBody = new MSCheckBox();
        private readonly MSCheckBox _queryFromToCcBcc = new MSCheckBox();
        private readonly MSCheckBox _queryAttachments = new MSCheckBox();
        private readonly MSCheckBox _queryAttachmentContents = new MSCheckBox();
        private readonly MSButton _search = new MSButton();
        private readonly MSButton _save = new MSButton();
        /// <summary>
        /// Null for a new search; for a loaded search, the object the form's values are written
        /// back into.
        /// </summary>
        private MessageSearchCriteria _criteria;

        public ExtendedSearch()
        {
            // Column 0 holds the labels at their own width, column 1 takes the remaining width.
            TableLayoutPanel table = new TableLayoutPanel();
            table.ColumnCount = 2;
            table.Padding = new Padding(8);
            table.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
            // The order of these calls is the order of the rows.
            AddRow(table, "Search for", _query);
            AddRow(table, "Folder", _folder);
            AddRow(table, null, _folderRecurse, "Include subfolders");
            AddRow(table, "Search in", _querySubject, "Subject");
            AddRow(table, null, _queryMessageBody, "Message body");
            AddRow(table, null, _queryFromToCcBcc, "From, To, Cc, Bcc");
            AddRow(table, null, _queryAttachments, "Attachment names");
            AddRow(table, null, _queryAttachmentContents, "Attachment contents");
            _search.Text = "Search";
            _search.AutoSize = true;
            _search.Click += new EventHandler(search_Click);
            AddRow(table, null, _search);
            _save.Text = "Save search...";
            _save.AutoSize = true;
            _save.Click += new EventHandler(save_Click);
            AddRow(table, null, _save);
            AddContent(table);
        }

        /// <summary>
        /// Puts the label in column 0 and the control in column 1 of row RowCount, then moves to
        /// the next row: the first call fills row 0, the second row 1.
        /// </summary>
        private static void AddRow(TableLayoutPanel table, string label, Control control, string text = null)
        {
            if (label != null)
            {
                MSLabel l = new MSLabel();
                l.Text = label;
                l.AutoSize = true;
                l.Anchor = AnchorStyles.Left;
                table.Controls.Add(l, 0, table.RowCount);
            }
            if (text != null)
            {
                // A check box with text sizes itself to that text.
                control.Text = text;
                control.AutoSize = true;
            }
            else if (control is TextBox)
            {
                // A text box fills its cell; buttons keep the AutoSize set before the call.
                control.Dock = DockStyle.Fill;
            }
            table.Controls.Add(control, 1, table.RowCount);
            table.RowCount++;
        }

        /// <summary>
        /// Search opens the result page from this page's own click handler: the page is kept for
        /// reuse rather than disposed under it.
        /// </summary>
        public override PageOptions Options
        {
            get { return PageOptions.Recyclable; }
        }

        public override void Initialize(object[] args)
        {
            HeadingText = MasterTree.SR.NodeSearch;

            // The page is reused, so criteria from an earlier search are dropped first.
            _criteria = null;
            string presetFolder = null;
            // No arguments opens a new search.
            if (args != null && args.Length > 0)
            {
                if (args[0] is SearchFolder)
                {
                    _criteria = SearchFolderActions.Load((SearchFolder)args[0], false);
                }
                else if (args[0] is KeyValuePair<MessageSearchCriteria.Field, string>)
                {
                    KeyValuePair<MessageSearchCriteria.Field, string> field = (KeyValuePair<MessageSearchCriteria.Field, string>)args[0];
                    // Only a Folder field is used; a preset of any other field opens a plain new
                    // search.
                    if (field.Key == MessageSearchCriteria.Field.Folder)
                    {
                        presetFolder = field.Value;
                    }
                }
            }

            if (_criteria != null)
            {
                _query.Text = _criteria.Query;
                _folder.Text = _criteria.Folder;
                _folderRecurse.Checked = _criteria.FolderRecurse;
                _querySubject.Checked = _criteria.QuerySubject;
                _queryMessageBody.Checked = _criteria.QueryMessageBody;
                _queryFromToCcBcc.Checked = _criteria.QueryFromToCcBcc;
                _queryAttachments.Checked = _criteria.QueryAttachments;
                _queryAttachmentContents.Checked = _criteria.QueryAttachmentContents;
            }
            else
            {
                // A new search looks everywhere, as the quick search does.
                _query.Text = null;
                // A null preset clears any folder left from an earlier use of the page.
                _folder.Text = presetFolder;
                _folderRecurse.Checked = true;
                _querySubject.Checked = true;
                _queryMessageBody.Checked = true;
                _queryFromToCcBcc.Checked = true;
                _queryAttachments.Checked = true;
                _queryAttachmentContents.Checked = true;
            }
        }

        public override void InitializedAndShown()
        {
            // Called once the page is shown, since a control that is not visible cannot take the
            // focus.
            _query.Focus();
        }

        /// <summary>
        /// A loaded search keeps the criteria this form does not show.
        /// </summary>
        private MessageSearchCriteria ReadCriteria()
        {
            // With a loaded search the same object is changed and returned on every call, so the
            // result page and a later save share it.
            MessageSearchCriteria criteria = _criteria ?? new MessageSearchCriteria();
            criteria.Query = _query.TextNormalized;
            criteria.Folder = _folder.TextNormalized;
            criteria.FolderRecurse = _folderRecurse.Checked;
            criteria.QuerySubject = _querySubject.Checked;
            criteria.QueryMessageBody = _queryMessageBody.Checked;
            criteria.QueryFromToCcBcc = _queryFromToCcBcc.Checked;
            criteria.QueryAttachments = _queryAttachments.Checked;
            criteria.QueryAttachmentContents = _queryAttachmentContents.Checked;
            return criteria;
        }

        private void search_Click(object sender, EventArgs e)
        {
            MessageSearchCriteria criteria = ReadCriteria();
            // The host keeps the criteria, and the same object is also passed as the result page's
            // argument.
            Host.SearchResultFolderCriteria = criteria;
            Host.OpenPage(PageId.SearchResult, new object[] { criteria });
        }

        /// <summary>
        /// The search is kept as a search folder under Search in the tree.
        /// </summary>
        private void save_Click(object sender, EventArgs e)
        {
            // The folder tree is refreshed only when the save went through.
            if (SearchFolderActions.InteractiveSaveAs(this, ReadCriteria()))
                Host.RefreshFolders();
        }
    }
}
