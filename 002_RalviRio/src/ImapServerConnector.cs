/// <summary>
/// Names the IMAP server connector, with "Imap" as both its name and image key.
/// </summary>
internal sealed class ImapServerConnector : ConnectorInstance
{
    public override string Name
    {
        get { return "Imap"; }
    }

    public override string GetDisplayName()
    {
        return "IMAP Server";
    }

    public override string GetImageKey()
    {
        return "Imap";
    }
}
