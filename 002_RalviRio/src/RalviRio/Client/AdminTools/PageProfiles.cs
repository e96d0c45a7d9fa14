namespace RalviRio.Client.AdminTools
{
    /// <summary>
    /// The import ('I') or export ('E') profiles of the user, by the first argument. Heading only:
    /// the profile list needs the server's profile calls.
    /// </summary>
    internal sealed class PageProfiles : PageBase
    {
        public override void Initialize(object[] args)
        {
            HeadingText = (char)args[0] == 'I' ? MasterTree.SR.NodeArchive : MasterTree.SR.NodeExportBackup;
        }
    }
}
