/// <summary>
/// An archive profile of one mailbox on a mail server, reached over IMAP; SubType names the server.
/// </summary>
internal sealed class SingleMailboxProfile : ArchiveProfile
{
    public enum SingleMailboxProfileSubType
    {
        Imap,
        MDaemon
    }

    public SingleMailboxProfile(ProfileContext context)
        : base(context, new ImapServerConnector(), 'I')
    {
    }

    public SingleMailboxProfileSubType SubType { get; set; }
}
