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
        // The state is one of two labels, shown in turn, rather than one whose link is taken
        // away: Mono's LinkLabel fails when the focus leaves it after its link is gone.
        private readonly MSLinkLabel _indexNeedsRebuild = new MSLinkLabel { Dock = DockStyle.Top, AutoSize = true, Text = SR.HomeGeneralIndexNeedsRebuild };
        private readonly MSLabel _indexOK = new MSLabel { Dock = DockStyle.Top, AutoSize = true, Text = SR.HomeGeneralIndexOK };

        public PageHomeGeneral()
        {
            _indexNeedsRebuild.LinkClicked += delegate
            {
                HomeApplication.CheckSearchIndex(FindForm());
                ShowIndexState();
            };
            Panel panel = new Panel { Padding = new Padding(8) };
            panel.Controls.Add(_indexNeedsRebuild);
            panel.Controls.Add(_indexOK);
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
            _indexNeedsRebuild.Visible = needsRebuild;
            _indexOK.Visible = !needsRebuild;
        }
    }
}
