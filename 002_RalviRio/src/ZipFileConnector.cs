internal sealed class ZipFileConnector : ConnectorInstance
{
    public override string Name
    {
        get { return "ZipFile"; }
    }

    public override string GetDisplayName()
    {
        return "ZIP File";
    }

    public override string GetImageKey()
    {
        return "ZipFile";
    }
}
