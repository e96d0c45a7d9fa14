using System.Drawing;
using System.Windows.Forms;
using RalviRio.Controls;

namespace RalviRio.Client
{
    /// <summary>
    /// A page of the main window: a heading over the page's own controls.
    /// </summary>
    internal abstract class PageBase : MSUserControl, IExtendedPage
    {
        private readonly MSLabel _heading = new MSLabel();

        protected PageBase()
        {
            _heading.Dock = DockStyle.Top;
            _heading.Height = 36;
            _heading.Padding = new Padding(8, 0, 0, 0);
            _heading.TextAlign = ContentAlignment.MiddleLeft;
            _heading.Font = new Font(this.Font.FontFamily, 12f, FontStyle.Bold);
            this.Controls.Add(_heading);
        }

        protected string HeadingText
        {
            get { return _heading.Text; }
            set { _heading.Text = value; }
        }

        /// <summary>
        /// Fills the space below the heading with the control.
        /// </summary>
        protected void AddContent(Control content)
        {
            content.Dock = DockStyle.Fill;
            this.Controls.Add(content);
            // Docking runs from the last child to the first: the filling control goes first in
            // the list so that it takes what the heading leaves.
            content.BringToFront();
        }

        public IMainFormHost Host { get; set; }

        public virtual PageOptions Options
        {
            get { return PageOptions.None; }
        }

        void IHostedPage.Initialize()
        {
            this.Initialize(new object[0]);
        }

        /// <summary>
        /// Takes the arguments of the page's PageInfo; null when it gives none.
        /// </summary>
        public abstract void Initialize(object[] args);

        public virtual void InitializedAndShown()
        {
        }

        public virtual bool CloseQuery()
        {
            return true;
        }
    }
}
