/// <summary>
/// Stored as "ExchangeServer"; ConnectorFactory matches names exactly, so it is never confused with
/// "Exchange".
/// </summary>
internal sealed class ExchangeServerConnector : ConnectorInstance
{
    public override string Name
    {
        get { return "ExchangeServer"; }
    }

    public override string GetDisplayName()
    {
        return "Microsoft Exchange Server";
    }

    public override string GetImageKey()
    {
        return "Exchange";
    }
}
