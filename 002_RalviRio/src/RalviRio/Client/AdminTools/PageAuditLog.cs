namespace RalviRio.Client.AdminTools
{
    /// <summary>
    /// Heading only: the log entries need the server's audit log calls.
    /// </summary>
    internal sealed class PageAuditLog : PageBase
    {
        public override void Initialize(object[] args)
        {
            HeadingText = MasterTree.SR.NodeAuditLog;
        }
    }
}
