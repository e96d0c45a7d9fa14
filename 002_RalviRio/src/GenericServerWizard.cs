using System.Windows.Forms;
using RalviRio.Client.ProfileWizards;

/// <summary>
/// Archives any mail server that serves IMAP; the profile editor collects the settings.
/// </summary>
internal sealed class GenericServerWizard : ExportWizard
{
    private readonly ConnectorInstance _connector = new ImapServerConnector();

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
        return SR.WizardGenericServer;
    }
}
