namespace RalviRio.Client.AdminTools
{
    /// <summary>
    /// Heading only: the Home edition's settings and the search index state need the server's
    /// index calls.
    /// </summary>
    internal sealed class PageHomeGeneral : PageBase
    {
        public override void Initialize(object[] args)
        {
            HeadingText = MasterTree.SR.NodeHomeGeneral;
        }
    }
}
