using System.Windows.Forms;
using RalviRio.Controls;

namespace RalviRio.Client.AdminTools
{
    /// <summary>
    /// Shows whether admin preview of other archives is blocked. Blocking and unblocking, legal
    /// hold, password policy and retention policies need the server's compliance calls.
    /// </summary>
    internal sealed class PageComplianceGeneral : PageBase
    {
        private readonly MSLabel _adminPreview = new MSLabel();

        public PageComplianceGeneral()
        {
            _adminPreview.Padding = new Padding(8);
            AddContent(_adminPreview);
        }

        public override void Initialize(object[] args)
        {
            HeadingText = MasterTree.SR.NodeComplianceGeneral;
            _adminPreview.Text = ClientSession.Current.Intf.StoreGetGlobalProperty("compliance.adminPreviewBlocked") == "1"
                ? SRCompliance.AdminPreviewBlocked
                : SRCompliance.AdminPreviewNotBlocked;
        }
    }
}
