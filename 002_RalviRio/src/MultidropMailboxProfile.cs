/// <summary>
/// An archive profile of one mailbox that collects the mail of several users on a mail server, reached over IMAP; SubType names the server.
/// </summary>
internal sealed class MultidropMailboxProfile : ArchiveProfile
{
    public enum MultidropMailboxProfileSubType
    {
        Imap,
        MDaemon
    }

    public MultidropMailboxProfile(ProfileContext context)
        : base(context, new ImapServerConnector(), 'I')
    {
    }

    public MultidropMailboxProfileSubType SubType { get; set; }
}
