/// <summary>
/// Archives the mailboxes of a Microsoft Exchange server; the profile editor collects the settings.
/// </summary>
internal sealed class ServerBackupWizard : ConnectorProfileWizard
{
    public ServerBackupWizard()
        : base(new ExchangeServerConnector(), 'I')
    {
    }
}
