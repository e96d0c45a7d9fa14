/// <summary>
/// Names the mail gateway connector, with "Gateway" as both its name and image key.
/// </summary>
internal sealed class GatewayConnector : ConnectorInstance
{
    public override string Name
    {
        get { return "Gateway"; }
    }

    public override string GetDisplayName()
    {
        return "Mail Gateway";
    }

    public override string GetImageKey()
    {
        return "Gateway";
    }
}
