using System.Drawing;
using System.Windows.Forms;

namespace RalviRio.Controls
{
    /// <summary>
    /// Shows one of a list of pages at a time; GoNext moves to the next page. Before the first
    /// GoNext no page is shown.
    /// </summary>
    internal sealed class WizardPanel : Panel
    {
        private Control[] pages = new Control[0];
        private int index = -1;

        /// <summary>
        /// Sets the pages and returns the size the largest of them needs.
        /// </summary>
        public Size SetPages(Control[] pages)
        {
            this.pages = pages;
            index = -1;
            Controls.Clear();
            Size size = Size.Empty;
            foreach (Control page in pages)
            {
                size = new Size(System.Math.Max(size.Width, page.Width), System.Math.Max(size.Height, page.Height));
            }
            return size;
        }

        public Control CurrentPage
        {
            get { return index >= 0 ? pages[index] : null; }
        }

        public bool IsLastPage
        {
            get { return index == pages.Length - 1; }
        }

        public void GoNext()
        {
            if (index + 1 >= pages.Length)
                return;
            index++;
            Controls.Clear();
            pages[index].Dock = DockStyle.Fill;
            Controls.Add(pages[index]);
        }
    }
}
