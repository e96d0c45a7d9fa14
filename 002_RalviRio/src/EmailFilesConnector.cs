using RalviRio.Client.Profiles;

internal sealed class EmailFilesConnector : ConnectorInstance
{
    public override string Name
    {
        get { return "EmailFiles"; }
    }

    public override string GetDisplayName()
    {
        return "E-mail Files";
    }

    public override string GetImageKey()
    {
        return "FileSystem";
    }

    /// <summary>
    /// Its archive profiles are FileSystemImportProfiles.
    /// </summary>
    public override ArchiveProfile CreateProfile(ProfileContext context, char type)
    {
        if (type == 'I')
        {
            return new FileSystemImportProfile(context);
        }
        return base.CreateProfile(context, type);
    }
}
