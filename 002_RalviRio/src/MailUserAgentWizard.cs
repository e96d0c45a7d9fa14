/// <summary>
/// Archives an e-mail account as a mail program reads it, over IMAP; the profile editor collects the settings.
/// </summary>
internal sealed class MailUserAgentWizard : ConnectorProfileWizard
{
    public MailUserAgentWizard()
        : base(new ImapServerConnector(), 'I', "E-mail account (IMAP)")
    {
    }
}
