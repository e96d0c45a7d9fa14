/// <summary>
/// An archive profile of several users' mailboxes on a mail server, reached over IMAP; SubType names the server.
/// </summary>
internal sealed class MultiMailboxProfile : ArchiveProfile
{
    public enum MultiMailboxProfileSubType
    {
        Imap,
        MDaemon
    }

    public MultiMailboxProfile(ProfileContext context)
        : base(context, new ImapServerConnector(), 'I')
    {
    }

    public MultiMailboxProfileSubType SubType { get; set; }
}
