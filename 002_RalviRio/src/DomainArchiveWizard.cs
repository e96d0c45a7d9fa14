using System.Windows.Forms;

/// <summary>
/// Archives the mailboxes of a Google Workspace domain; the profile editor collects the settings.
/// </summary>
internal sealed class DomainArchiveWizard : ExportWizard
{
    private readonly ConnectorInstance _connector = new GoogleWorkspaceConnector();

    public override ArchiveProfile Run(IWin32Window owner, out bool showEditor)
    {
        showEditor = true;
        return _connector.CreateProfile(new ProfileContext(ClientSession.Current), 'I');
    }

    public override string GetImageKey()
    {
        return _connector.GetImageKey();
    }

    public override string GetDisplayName()
    {
        return _connector.GetDisplayName();
    }
}
