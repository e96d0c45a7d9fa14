/*
 * The constructor only lays out two auto-sizing labels stacked top-down with 8 pixels of padding.
 * Initialize sets the page heading and fills the labels with the full product name and the
 * personalization name, so they stay blank until Initialize is called.
 */
using System.Windows.Forms;
using RalviRio.Core;
using RalviRio.Controls;

namespace RalviRio.Client
{
    /// <summary>
    /// The page shown after logon: the product with its version and the user it greets.
    /// </summary>
    internal sealed class StartPage : PageBase
    {
        private readonly MSLabel _appName = new MSLabel();
        private readonly MSLabel _userName = new MSLabel();

        public StartPage()
        {
            FlowLayoutPanel panel = new FlowLayoutPanel();
            panel.FlowDirection = FlowDirection.TopDown;
            panel.Padding = new Padding(8);
            _appName.AutoSize = true;
            _userName.AutoSize = true;
            panel.Controls.Add(_appName);
            panel.Controls.Add(_userName);
            AddContent(panel);
        }

        public override void Initialize(object[] args)
        {
            HeadingText = MasterTree.SR.NodeStartPage;
            _appName.Text = ProductInfo.GetFullAppName(true);
            _userName.Text = PersonalizationName.GetName();
        }
    }
}
