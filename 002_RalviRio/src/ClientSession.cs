using RalviRio.Common;
using RalviRio.Common.Interfaces;
using RalviRio.Common.Types;

/// <summary>
/// The logged-on session with the archive: remote (ServerConnection) or in-process
/// (ClientInterface). Current is the one the client works with.
/// </summary>
internal abstract class ClientSession
{
    public static ClientSession Current;

    private GlobalProperties globalProperties;

    public abstract IServerInterface Intf { get; }

    public abstract string UserName { get; }

    public abstract ServerEnvironmentInfo ServerEnvironmentInfo { get; }

    public GlobalProperties GlobalProperties
    {
        get { return globalProperties ?? (globalProperties = new GlobalProperties(Intf)); }
    }
}
