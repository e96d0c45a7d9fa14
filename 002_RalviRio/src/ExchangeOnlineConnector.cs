/// <summary>
/// Stored in profiles as "ExchangeOnline" with its own image key; a client run of its profiles
/// throws NotSupportedException.
/// </summary>
internal sealed class ExchangeOnlineConnector : ConnectorInstance
{
    public override string Name
    {
        get { return "ExchangeOnline"; }
    }

    public override string GetDisplayName()
    {
        return "Exchange Online";
    }

    public override string GetImageKey()
    {
        return "ExchangeOnline";
    }
}
