/// <summary>
/// Names the Google Workspace connector, with "GoogleWorkspace" as both its name and image key.
/// </summary>
internal sealed class GoogleWorkspaceConnector : ConnectorInstance
{
    public override string Name
    {
        get { return "GoogleWorkspace"; }
    }

    public override string GetDisplayName()
    {
        return "Google Workspace";
    }

    public override string GetImageKey()
    {
        return "GoogleWorkspace";
    }
}
