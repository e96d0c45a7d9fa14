namespace RalviRio.Client.AdminTools
{
    /// <summary>
    /// Heading only: the storage locations need the server's file group calls.
    /// </summary>
    internal sealed class PageStorageLocations : PageBase
    {
        public override void Initialize(object[] args)
        {
            HeadingText = MasterTree.SR.NodeStorageLocations;
        }
    }
}
