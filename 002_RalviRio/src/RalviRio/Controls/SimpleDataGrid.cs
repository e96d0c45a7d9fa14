/*
 * Wraps a details-view ListView so that callers build rows as plain data in Rows, then call
 * Populate to turn them into list items, each carrying its row's Key in Tag. Setting Text rebuilds
 * the columns from its ';' separated headers, taking the width and alignment at the same index
 * from ColumnWidths and ColumnTextAligns, so those two must be set before Text. SelectedKey reads
 * and sets the selection through the keys, and SelectedKeyChanged follows the list's own selection
 * event.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace RalviRio.Controls
{
    /// <summary>
    /// A list of rows with one key each, in columns whose headers are the control's Text, one per
    /// column separated by ';' (as are ColumnWidths and ColumnTextAligns, L, C or R). Rows are
    /// shown once Populate is called.
    /// </summary>
    internal class SimpleDataGrid : ListView, ISupportInitialize
    {
        internal sealed class Row
        {
            public object Key;
            public int ImageIndex;
            public int StateImageIndex;
            public string[] Cells;
        }

        internal sealed class RowCollection : List<Row>
        {
            public void Add(object key, int imageIndex, int stateImageIndex, string[] cells)
            {
                Add(new Row { Key = key, ImageIndex = imageIndex, StateImageIndex = stateImageIndex, Cells = cells });
            }
        }

        /// <summary>
        /// Backs the overridden Text, which holds the column headers rather than a caption.
        /// </summary>
        private string columnHeaders = "";

        public SimpleDataGrid()
        {
            View = View.Details;
            FullRowSelect = true;
            MultiSelect = false;
            HideSelection = false;
            Rows = new RowCollection();
            SelectedIndexChanged += delegate { SelectedKeyChanged?.Invoke(this, EventArgs.Empty); };
        }

        public event EventHandler SelectedKeyChanged;

        public RowCollection Rows { get; private set; }

        public bool ColumnAutoSize { get; set; }

        public bool ColumnsClickable
        {
            get { return HeaderStyle == ColumnHeaderStyle.Clickable; }
            set { HeaderStyle = value ? ColumnHeaderStyle.Clickable : ColumnHeaderStyle.Nonclickable; }
        }

        public string ColumnTextAligns { get; set; } = "";

        public string ColumnWidths { get; set; } = "";

        public override string Text
        {
            get { return columnHeaders; }
            set
            {
                columnHeaders = value ?? "";
                Columns.Clear();
                string[] widths = ColumnWidths.Split(';');
                string[] aligns = ColumnTextAligns.Split(';');
                string[] names = columnHeaders.Split(';');
                for (int i = 0; i < names.Length; i++)
                {
                    // A missing or empty width means 100: widths "50;;" with headers "A;B;C;D"
                    // give 50, 100, 100, 100. A width that is not a number makes int.Parse throw.
                    ColumnHeader column = Columns.Add(names[i], i < widths.Length && widths[i].Length > 0 ? int.Parse(widths[i]) : 100);
                    // A missing alignment is Left, and so is any value other than "R" or "C".
                    string align = i < aligns.Length ? aligns[i] : "L";
                    column.TextAlign = align == "R" ? HorizontalAlignment.Right : align == "C" ? HorizontalAlignment.Center : HorizontalAlignment.Left;
                }
            }
        }

        /// <summary>
        /// The key of the selected row, or null.
        /// </summary>
        public object SelectedKey
        {
            get { return SelectedItems.Count == 0 ? null : SelectedItems[0].Tag; }
            set
            {
                // Only the item whose Tag equals value is selected and every other item is
                // cleared; null clears them all, and keys are compared with Equals.
                foreach (ListViewItem item in Items)
                    item.Selected = value != null && value.Equals(item.Tag);
            }
        }

        /// <summary>
        /// Shows the rows.
        /// </summary>
        public void Populate()
        {
            // Every item is rebuilt from Rows, so changes to Rows show only after the next
            // Populate. BeginUpdate and EndUpdate hold off redrawing while the list fills.
            BeginUpdate();
            Items.Clear();
            foreach (Row row in Rows)
                Items.Add(new ListViewItem(row.Cells) { Tag = row.Key, ImageIndex = row.ImageIndex, StateImageIndex = row.StateImageIndex });
            if (ColumnAutoSize)
                AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
            EndUpdate();
        }

        /// <summary>
        /// Does nothing, because no setting waits for initialization to end.
        /// </summary>
        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }
}
