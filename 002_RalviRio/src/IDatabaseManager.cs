/*
 * Creates, opens, recovers and lists storage databases for a storage host from storage properties,
 * and checks that the database can be reached.
 */
using System.Collections.Generic;

internal interface IDatabaseManager
{
    void Create(IStorageHost host, StorageProperties properties);

    /// <summary>
    /// Recovery reports results only through out parameters: the files that failed, the mail ids
    /// that failed, a recovered count and the archives without an index.
    /// </summary>
    void Recover(IStorageHost host, StorageProperties properties, string encryptionKey, RecoveryProperties recoveryProperties, bool recoverDeletedMessages, out List<string> filesWithError, out List<long> mailsWithError, out long recoveredMailsCount, out List<string> archivesWithoutIndex);

    void CheckConnectivity(StorageProperties properties);

    StorageDatabase Get(IStorageHost host, int fileGroupID, string name, bool isCurrent, bool isReadOnly, StorageProperties properties);

    string[] ListOfKnownDatabases(StorageProperties properties);
}
