/// <summary>
/// Typed mailbox settings with an optional stored credential id and a mailbox name.
/// </summary>
internal interface IStoredMailboxSettings : IMailboxTypedSettings
{
    long? CredentialId { get; }

    string Mailbox { get; }
}
