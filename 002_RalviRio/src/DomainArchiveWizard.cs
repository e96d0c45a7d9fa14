/// <summary>
/// Archives the mailboxes of a Google Workspace domain; the profile editor collects the settings.
/// </summary>
internal sealed class DomainArchiveWizard : ConnectorProfileWizard
{
    public DomainArchiveWizard()
        : base(new GoogleWorkspaceConnector(), 'I')
    {
    }
}
