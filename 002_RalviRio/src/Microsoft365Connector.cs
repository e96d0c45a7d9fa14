/// <summary>
/// Names the Microsoft 365 connector, with "Microsoft365" as both its name and image key.
/// </summary>
internal sealed class Microsoft365Connector : ConnectorInstance
{
    public override string Name
    {
        get { return "Microsoft365"; }
    }

    public override string GetDisplayName()
    {
        return "Microsoft 365";
    }

    public override string GetImageKey()
    {
        return "Microsoft365";
    }
}
