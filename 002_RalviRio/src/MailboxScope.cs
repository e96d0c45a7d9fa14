/// <summary>
/// Chooses which part of a mailbox is targeted, with None as the zero default.
/// </summary>
internal enum MailboxScope
{
    None,
    PublicFolders,
    ArchiveMailbox
}
