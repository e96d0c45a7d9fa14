using System;

/// <summary>
/// Finds a connector by the name that stored profiles keep.
/// </summary>
internal static class ConnectorFactory
{
    private static readonly ConnectorInstance[] connectors =
    {
        new LocalFolderConnector(),
        new ExchangeConnector(),
        new ImapServerConnector(),
        new PopServerConnector(),
        new ThunderbirdConnector(),
        new ApplePostboxConnector(),
        new FileSystemConnector(),
        new ExchangeOnlineConnector(),
        new Microsoft365Connector(),
        new ExchangeServerConnector(),
        new GoogleWorkspaceConnector(),
        new OutlookPstConnector(),
        new EmailFilesConnector(),
        new LotusNotesConnector(),
        new GatewayConnector(),
        new OutlookConnector(),
        new ConfiguredServerConnector(),
        new ZipFileConnector(),
    };

    /// <summary>
    /// Null for an unknown name, or an exception where throwIfUnknown is set.
    /// </summary>
    public static ConnectorInstance GetConnector(string name, bool throwIfUnknown)
    {
        foreach (ConnectorInstance connector in connectors)
        {
            if (connector.Name == name)
            {
                return connector;
            }
        }
        if (throwIfUnknown)
        {
            throw new ArgumentException("Unknown connector '" + name + "'.", "name");
        }
        return null;
    }
}
