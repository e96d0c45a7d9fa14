/// <summary>
/// Names the POP3 server connector, with "Pop3" as both its name and image key.
/// </summary>
internal sealed class PopServerConnector : ConnectorInstance
{
    public override string Name
    {
        get { return "Pop3"; }
    }

    public override string GetDisplayName()
    {
        return "POP3 Server";
    }

    public override string GetImageKey()
    {
        return "Pop3";
    }
}
