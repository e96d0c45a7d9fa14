namespace RalviRio.Client.Profiles
{
    /// <summary>
    /// Exports what a saved search folder, given by its name, finds.
    /// </summary>
    public sealed class SearchExportScope : ExportScope
    {
        internal SearchExportScope(ProfileContext context, string searchFolderName)
            : base(context, searchFolderName)
        {
        }
    }
}
