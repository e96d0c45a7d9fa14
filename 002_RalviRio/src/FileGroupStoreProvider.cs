/*
 * Backs a file-group store whose index and content share the database folder. Create and Get
 * rewrite the paths on the passed properties before calling FileGroupStore, while Recover hands
 * all its arguments to DatabaseRecovery.Run with an added fixed true flag. CheckConnectivity does
 * nothing and no known databases are ever listed.
 */
using System.Collections.Generic;

internal sealed class FileGroupStoreProvider : StoreProviderBase
{
    public void Create(DatabaseHost host, DatabaseProperties properties)
    {
        // Changes the caller's properties object and replaces any index or content path it held;
        // Get repeats this so opened stores use the same layout as created ones.
        properties.IndexPath = properties.DatabasePath;
        properties.ContentPath = properties.DatabasePath;
        properties.DatabaseName = "RalviRioFileGroup";
        FileGroupStore.InnerCreate(host, properties, true);
    }

    public void Recover(DatabaseHost host, DatabaseProperties properties, string encryptionKey, RecoveryProperties recoveryProperties, bool recoverDeletedMessages, out List<string> filesWithError, out List<long> mailsWithError, out long recoveredMailsCount, out List<string> archivesWithoutIndex)
    {
        DatabaseRecovery.Run(host, properties, encryptionKey, recoveryProperties, true, recoverDeletedMessages, out filesWithError, out mailsWithError, out recoveredMailsCount, out archivesWithoutIndex);
    }

    public IFileGroup Get(DatabaseHost host, int fileGroupID, string name, bool isCurrent, bool isReadOnly, DatabaseProperties properties)
    {
        properties.IndexPath = properties.DatabasePath;
        properties.ContentPath = properties.DatabasePath;
        return new FileGroupStore(host, fileGroupID, name, isCurrent, isReadOnly, true, properties);
    }

    public void CheckConnectivity(DatabaseProperties properties)
    {
    }

    public string[] ListOfKnownDatabases(DatabaseProperties properties)
    {
        return new string[0];
    }
}
