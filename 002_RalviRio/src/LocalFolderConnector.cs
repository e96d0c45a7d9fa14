/// <summary>
/// Names the local folder connector, with "LocalFolder" as both its name and image key.
/// </summary>
internal sealed class LocalFolderConnector : ConnectorInstance
{
    public override string Name
    {
        get { return "LocalFolder"; }
    }

    public override string GetDisplayName()
    {
        return "Local Folder";
    }

    public override string GetImageKey()
    {
        return "LocalFolder";
    }
}
