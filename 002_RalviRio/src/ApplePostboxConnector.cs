/// <summary>
/// Connector stored as "ApplePostbox"; without its own Run, a client run of its profile throws
/// NotSupportedException.
/// </summary>
internal sealed class ApplePostboxConnector : ConnectorInstance
{
    public override string Name
    {
        get { return "ApplePostbox"; }
    }

    public override string GetDisplayName()
    {
        return "Apple Mail / Postbox";
    }

    public override string GetImageKey()
    {
        return "ApplePostbox";
    }
}
