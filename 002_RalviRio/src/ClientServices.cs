/// <summary>
/// The session that client services use while no server session is there (null: none).
/// </summary>
internal static class ClientServices
{
    public static ClientSession OfflineSession { get; private set; }

    public static void Initialize(ClientSession offlineSession)
    {
        OfflineSession = offlineSession;
    }
}
