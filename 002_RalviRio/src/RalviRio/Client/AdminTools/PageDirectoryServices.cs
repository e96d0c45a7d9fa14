namespace RalviRio.Client.AdminTools
{
    /// <summary>
    /// Heading only: the directory service settings need the server's calls for them.
    /// </summary>
    internal sealed class PageDirectoryServices : PageBase
    {
        /// <summary>
        /// PageHostDialog opens this page without a host.
        /// </summary>
        public override PageOptions Options
        {
            get { return PageOptions.HostOptional; }
        }

        public override void Initialize(object[] args)
        {
            HeadingText = MasterTree.SR.NodeDirectoryServices;
        }
    }
}
