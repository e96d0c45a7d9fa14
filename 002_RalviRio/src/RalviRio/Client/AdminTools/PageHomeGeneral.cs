using System.Linq;
using System.Windows.Forms;
using RalviRio.Controls;
using RalviRio.Home;

namespace RalviRio.Client.AdminTools
{
    /// <summary>
    /// The search index state; where an index needs a rebuild, the link runs the rebuild that
    /// Home runs after start. The Home edition's other settings need the server's calls for them.
    /// </summary>
    internal sealed class PageHomeGeneral : PageBase
    {
        private readonly MSLinkLabel _indexState = new MSLinkLabel { Dock = DockStyle.Top, AutoSize = true };

        public PageHomeGeneral()
        {
            _indexState.LinkClicked += delegate
            {
                HomeApplication.CheckSearchIndex(FindForm());
                ShowIndexState();
            };
            Panel panel = new Panel { Padding = new Padding(8) };
            panel.Controls.Add(_indexState);
            AddContent(panel);
        }

        public override void Initialize(object[] args)
        {
            HeadingText = MasterTree.SR.NodeHomeGeneral;
            ShowIndexState();
        }

        private void ShowIndexState()
        {
            bool needsRebuild = ClientSession.Current.Intf.IndexList().Any(HomeApplication.IndexNeedsRebuild);
            _indexState.Text = needsRebuild ? SR.HomeGeneralIndexNeedsRebuild : SR.HomeGeneralIndexOK;
            _indexState.LinkArea = new LinkArea(0, needsRebuild ? _indexState.Text.Length : 0);
        }
    }
}
