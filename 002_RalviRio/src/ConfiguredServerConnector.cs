/// <summary>
/// Stored in profiles as "ExchangeJournal"; ExchangeArchiveWizard makes its archive profiles, and
/// without its own Run a client run throws NotSupportedException.
/// </summary>
internal sealed class ConfiguredServerConnector : ConnectorInstance
{
    public override string Name
    {
        get { return "ExchangeJournal"; }
    }

    public override string GetDisplayName()
    {
        return "Microsoft Exchange Archiving";
    }

    public override string GetImageKey()
    {
        return "Exchange";
    }
}
