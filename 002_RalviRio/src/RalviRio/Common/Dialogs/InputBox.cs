/*
 * Shows a modal dialog with a prompt, one text box, an optional note and OK and Cancel buttons,
 * and returns the typed text or null when cancelled. Show builds the dialog, and while it is open
 * each text change calls UpdateState, which enables OK and shows or hides the note. The text is
 * read before the dialog is disposed on leaving Show.
 */
using System;
using System.Windows.Forms;
using RalviRio.Core;

namespace RalviRio.Common.Dialogs
{
    /// <summary>
    /// Asks for one line of text, such as a name.
    /// </summary>
    internal sealed class InputBox : Form
    {
        private readonly TextBox edtValue = new TextBox { Width = 320 };
        private readonly Label lblNote = new Label { AutoSize = true, MaximumSize = new System.Drawing.Size(320, 0), Visible = false };
        private readonly Button btnOK = new Button { Text = "OK", DialogResult = DialogResult.OK };
        /// <summary>
        /// Decides from the current text whether the note appears; when it is null the note never
        /// shows.
        /// </summary>
        private readonly Func<string, bool> showNote;
        private readonly bool allowEmpty;

        private InputBox(string prompt, string value, string note, Func<string, bool> showNote, bool allowEmpty)
        {
            this.showNote = showNote;
            this.allowEmpty = allowEmpty;
            Text = ProductInfo.GetFullAppName(false);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;
            ShowInTaskbar = false;
            // AutoSize on the panel and the form lets the dialog grow to fit a long prompt or
            // note, each wrapped at 320 pixels by its MaximumSize.
            FlowLayoutPanel layout = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, WrapContents = false, Dock = DockStyle.Fill, Padding = new Padding(10), AutoSize = true };
            layout.Controls.Add(new Label { Text = prompt, AutoSize = true, MaximumSize = new System.Drawing.Size(320, 0) });
            layout.Controls.Add(edtValue);
            layout.Controls.Add(lblNote);
            Button btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            FlowLayoutPanel buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Width = 320 };
            buttons.Controls.Add(btnCancel);
            buttons.Controls.Add(btnOK);
            layout.Controls.Add(buttons);
            Controls.Add(layout);
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            lblNote.Text = note;
            // A null starting value becomes empty, so UpdateState can read its Length.
            edtValue.Text = value ?? "";
            // Called once before the handler is attached, so OK and the note already match the
            // starting text set just above.
            UpdateState();
            edtValue.TextChanged += delegate { UpdateState(); };
        }

        private void UpdateState()
        {
            // Without allowEmpty, OK waits for some text.
            btnOK.Enabled = allowEmpty || edtValue.Text.Length > 0;
            // The note shows only when it has text, a predicate was given and the predicate
            // accepts the current text; an empty note stays hidden whatever showNote returns.
            lblNote.Visible = lblNote.Text.Length > 0 && showNote != null && showNote(edtValue.Text);
        }

        /// <summary>
        /// The text entered, or null where the box was cancelled.
        /// </summary>
        public static string Show(IWin32Window owner, string prompt, bool allowEmpty)
        {
            // No starting value, note or predicate, so the note label stays hidden.
            return Show(owner, prompt, null, null, null, allowEmpty);
        }

        /// <summary>
        /// The text entered, starting from value, or null where the box was cancelled. The note is
        /// shown below the text while showNote is true for it.
        /// </summary>
        public static string Show(IWin32Window owner, string prompt, string value, string note, Func<string, bool> showNote, bool allowEmpty)
        {
            using (InputBox dialog = new InputBox(prompt, value, note, showNote, allowEmpty))
            {
                // Any result but OK, such as Escape through CancelButton, counts as cancelled.
                if (dialog.ShowDialog(owner) != DialogResult.OK)
                {
                    return null;
                }
                return dialog.edtValue.Text;
            }
        }
    }
}
