namespace RalviRio.Client.AdminTools
{
    /// <summary>
    /// Heading only: the licence details need the server's licence calls.
    /// </summary>
    internal sealed class PageLicenseManager : PageBase
    {
        public override void Initialize(object[] args)
        {
            HeadingText = MasterTree.SR.NodeLicenseManager;
        }
    }
}
