namespace RalviRio.Client.AdminTools
{
    /// <summary>
    /// Heading only: the audited event types need the server's audit calls.
    /// </summary>
    internal sealed class PageAuditing : PageBase
    {
        public override void Initialize(object[] args)
        {
            HeadingText = MasterTree.SR.NodeAuditing;
        }
    }
}
