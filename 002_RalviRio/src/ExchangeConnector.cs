/// <summary>
/// Stored in profiles as "Exchange"; it shares the "Exchange" image key with two other connectors
/// and has no Run of its own.
/// </summary>
internal sealed class ExchangeConnector : ConnectorInstance
{
    public override string Name
    {
        get { return "Exchange"; }
    }

    public override string GetDisplayName()
    {
        return "Microsoft Exchange Mailbox";
    }

    public override string GetImageKey()
    {
        return "Exchange";
    }
}
