/// <summary>
/// Connection settings that know their mail provider and build matching IMAP authentication.
/// </summary>
internal interface IMailboxTypedSettings : IConnectionSettings
{
    MailProviderType MailboxType { get; }

    IImapAuthentication CreateAuthentication();
}
