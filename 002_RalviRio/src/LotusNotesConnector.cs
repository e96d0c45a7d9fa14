/// <summary>
/// Names the Lotus Notes connector, with "LotusNotes" as both its name and image key.
/// </summary>
internal sealed class LotusNotesConnector : ConnectorInstance
{
    public override string Name
    {
        get { return "LotusNotes"; }
    }

    public override string GetDisplayName()
    {
        return "Lotus Notes";
    }

    public override string GetImageKey()
    {
        return "LotusNotes";
    }
}
