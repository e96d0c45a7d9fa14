using System.Windows.Forms;

/// <summary>
/// Archives the e-mail files of a file system folder; the profile editor collects the settings.
/// </summary>
internal sealed class FileArchiveWizard : ExportWizard
{
    private readonly ConnectorInstance _connector = new FileSystemConnector();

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
