namespace RalviRio.Client.AdminTools
{
    /// <summary>
    /// Heading only: the session list needs the server's session calls.
    /// </summary>
    internal sealed class PageActiveSessions : PageBase
    {
        public override void Initialize(object[] args)
        {
            HeadingText = MasterTree.SR.NodeActiveSessions;
        }
    }
}
