namespace RalviRio.Client.AdminTools
{
    /// <summary>
    /// Heading only: running commands needs the server's shell calls.
    /// </summary>
    internal sealed class PageManagementShell : PageBase
    {
        public override void Initialize(object[] args)
        {
            HeadingText = MasterTree.SR.NodeManagementShell;
        }
    }
}
