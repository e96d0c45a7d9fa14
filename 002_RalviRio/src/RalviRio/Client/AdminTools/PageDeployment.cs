namespace RalviRio.Client.AdminTools
{
    /// <summary>
    /// Heading only: the deployment settings need the server's calls for them.
    /// </summary>
    internal sealed class PageDeployment : PageBase
    {
        public override void Initialize(object[] args)
        {
            HeadingText = MasterTree.SR.NodeDeployment;
        }
    }
}
