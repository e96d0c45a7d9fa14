using System.Drawing;
using System.Windows.Forms;
using RalviRio.Controls;

namespace RalviRio.Client.ProfileWizards
{
    /// <summary>
    /// A wizard dialog that asks for one path, typed or browsed for.
    /// </summary>
    internal abstract class PathWizardDialog : MSForm
    {
        protected readonly MSTextBox txtPath = new MSTextBox();

        protected PathWizardDialog(string title, string label)
        {
            InitializeFixedDialog(title, new Size(420, 110));

            Controls.Add(new MSLabel { Text = label, Location = new Point(12, 22), AutoSize = true });
            txtPath.Location = new Point(70, 19);
            txtPath.Size = new Size(252, 20);
            Controls.Add(txtPath);
            MSButton btnBrowse = new MSButton { Text = "Browse...", Location = new Point(328, 17), Size = new Size(80, 23) };
            btnBrowse.Click += delegate
            {
                string path = Browse(txtPath.Text);
                if (path != null)
                    txtPath.Text = path;
            };
            Controls.Add(btnBrowse);

            AddOkCancelButtons();
        }

        /// <summary>
        /// The path the user browsed to from the current one, or null.
        /// </summary>
        protected abstract string Browse(string current);
    }
}
