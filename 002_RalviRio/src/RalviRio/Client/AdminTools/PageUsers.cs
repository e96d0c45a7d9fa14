namespace RalviRio.Client.AdminTools
{
    /// <summary>
    /// Heading only: the user list needs the server's user calls.
    /// </summary>
    internal sealed class PageUsers : PageBase
    {
        public override void Initialize(object[] args)
        {
            HeadingText = MasterTree.SR.NodeUsers;
        }
    }
}
