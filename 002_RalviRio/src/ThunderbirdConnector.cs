internal sealed class ThunderbirdConnector : ConnectorInstance
{
    public override string Name
    {
        get { return "Thunderbird"; }
    }

    public override string GetDisplayName()
    {
        return "Mozilla Thunderbird";
    }

    public override string GetImageKey()
    {
        return "Thunderbird";
    }
}
