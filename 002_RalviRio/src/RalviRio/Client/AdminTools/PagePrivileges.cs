namespace RalviRio.Client.AdminTools
{
    /// <summary>
    /// Heading only: the privileges need the server's user rights calls.
    /// </summary>
    internal sealed class PagePrivileges : PageBase
    {
        public override void Initialize(object[] args)
        {
            HeadingText = MasterTree.SR.NodePrivileges;
        }
    }
}
