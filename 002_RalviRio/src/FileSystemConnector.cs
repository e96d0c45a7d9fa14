internal sealed class FileSystemConnector : ConnectorInstance
{
    public override string Name
    {
        get { return "FileSystem"; }
    }

    public override string GetDisplayName()
    {
        return "File System Folder";
    }

    public override string GetImageKey()
    {
        return "FileSystem";
    }
}
