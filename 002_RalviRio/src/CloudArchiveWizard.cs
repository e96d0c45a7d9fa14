using System.Windows.Forms;

/// <summary>
/// Archives the mailboxes of a Microsoft 365 organisation; the profile editor collects the settings.
/// </summary>
internal sealed class CloudArchiveWizard : ExportWizard
{
    private readonly ConnectorInstance _connector = new Microsoft365Connector();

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
