namespace RalviRio.Client.AdminTools
{
    /// <summary>
    /// Heading only: the index state needs the server's index calls.
    /// </summary>
    internal sealed class PageFullTextSearch : PageBase
    {
        public override void Initialize(object[] args)
        {
            HeadingText = MasterTree.SR.NodeFullTextSearch;
        }
    }
}
