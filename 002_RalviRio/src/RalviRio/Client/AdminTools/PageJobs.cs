namespace RalviRio.Client.AdminTools
{
    /// <summary>
    /// Heading only: the job list needs the server's job calls.
    /// </summary>
    internal sealed class PageJobs : PageBase
    {
        public override void Initialize(object[] args)
        {
            HeadingText = MasterTree.SR.NodeJobs;
        }
    }
}
