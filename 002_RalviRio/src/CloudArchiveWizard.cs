/// <summary>
/// Archives the mailboxes of a Microsoft 365 organisation; the profile editor collects the settings.
/// </summary>
internal sealed class CloudArchiveWizard : ConnectorProfileWizard
{
    public CloudArchiveWizard()
        : base(new Microsoft365Connector(), 'I')
    {
    }
}
