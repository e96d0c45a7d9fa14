/// <summary>
/// Names the Outlook PST file connector, which shares the "Outlook" image key.
/// </summary>
internal sealed class OutlookPstConnector : ConnectorInstance
{
    public override string Name
    {
        get { return "OutlookPst"; }
    }

    public override string GetDisplayName()
    {
        return "Outlook PST File";
    }

    public override string GetImageKey()
    {
        return "Outlook";
    }
}
