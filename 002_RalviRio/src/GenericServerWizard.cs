using RalviRio.Client.ProfileWizards;

/// <summary>
/// Archives any mail server that serves IMAP; the profile editor collects the settings.
/// </summary>
internal sealed class GenericServerWizard : ConnectorProfileWizard
{
    public GenericServerWizard()
        : base(new ImapServerConnector(), 'I', SR.WizardGenericServer)
    {
    }
}
