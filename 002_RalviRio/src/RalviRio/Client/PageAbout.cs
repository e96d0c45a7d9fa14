/*
 * Shows the product name in the heading and its full name with version in a padded label below it.
 */
using System.Windows.Forms;
using RalviRio.Core;
using RalviRio.Controls;

namespace RalviRio.Client
{
    /// <summary>
    /// Names the product and its version.
    /// </summary>
    internal sealed class PageAbout : PageBase
    {
        private readonly MSLabel _version = new MSLabel();

        public PageAbout()
        {
            _version.Padding = new Padding(8);
            AddContent(_version);
        }

        public override void Initialize(object[] args)
        {
            // The arguments are ignored, so the page shows the same text whatever opened it.
            HeadingText = MasterTree.SR.NodeAbout(ProductInfo.GetFullAppName(false));
            _version.Text = ProductInfo.GetFullAppName(true);
        }
    }
}
