namespace RalviRio.Client.AdminTools
{
    /// <summary>
    /// Heading only: an update check needs the server's update call.
    /// </summary>
    internal sealed class PageProductUpdates : PageBase
    {
        public override void Initialize(object[] args)
        {
            HeadingText = MasterTree.SR.NodeProductUpdates;
        }
    }
}
