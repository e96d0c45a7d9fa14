namespace RalviRio.Client.Profiles
{
    /// <summary>
    /// Exports one archive folder, given by its full name.
    /// </summary>
    public sealed class FolderExportScope : ExportScope
    {
        internal FolderExportScope(ProfileContext context, string folderFullName)
            : base(context, folderFullName)
        {
        }
    }
}
