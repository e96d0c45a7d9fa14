namespace RalviRio.Client.Profiles
{
    /// <summary>
    /// Archives e-mail files (.eml, .msg) from a folder.
    /// </summary>
    internal sealed class FileSystemImportProfile : ConnectorImportProfile
    {
        public FileSystemImportProfile(ProfileContext context)
            : base(context, new EmailFilesConnector())
        {
        }
    }
}
