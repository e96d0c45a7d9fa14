namespace RalviRio.Client.AdminTools
{
    /// <summary>
    /// Heading only: the archive list needs the server's archive calls.
    /// </summary>
    internal sealed class PageArchives : PageBase
    {
        public override void Initialize(object[] args)
        {
            HeadingText = MasterTree.SR.NodeArchiveManagement;
        }
    }
}
