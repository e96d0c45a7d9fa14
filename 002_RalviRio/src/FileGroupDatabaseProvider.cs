/*
 * Supplies file-group databases by pointing the properties' index and content paths at the
 * database path before creating or opening one, and hands recovery straight to
 * DatabaseRecovery.Run.
 */
using System;
using System.Collections.Generic;

sealed class FileGroupDatabaseProvider : DatabaseProvider {
    public void Create(DatabaseHost host, DatabaseProperties properties) {
        // Index and content share the database folder; any paths the caller set are overwritten on
        // the passed properties object itself.
        properties.IndexPath = properties.DatabasePath;
        properties.ContentPath = properties.DatabasePath;
        properties.DatabaseName = "RalviRioFileGroup";
        FileGroupDatabase.InnerCreate(host, properties, true);
    }
    public void Recover(
        DatabaseHost host, DatabaseProperties properties, string encryptionKey,
        RecoveryProperties recoveryProperties, bool recoverDeletedMessages,
        out List<string> filesWithError, out List<Int64> mailsWithError,
        out Int64 recoveredMailsCount,
        out List<string> archivesWithoutIndex) {
        DatabaseRecovery.Run(host, properties, encryptionKey, recoveryProperties, true, recoverDeletedMessages,
            out filesWithError, out mailsWithError, out recoveredMailsCount, out archivesWithoutIndex);
    }
    public Database Get(DatabaseHost host, int fileGroupID, string name, bool isCurrent, bool isReadOnly, DatabaseProperties properties) {
        // This repeats the path rewrite from Create, so a database opened here reads from the same
        // folder Create wrote to.
        properties.IndexPath = properties.DatabasePath;
        properties.ContentPath = properties.DatabasePath;
        return new FileGroupDatabase(host, fileGroupID, name, isCurrent, isReadOnly, true, properties);
    }
    /// <summary>
    /// No check is made, and nothing is thrown for any properties.
    /// </summary>
    public void CheckConnectivity(DatabaseProperties properties) {
    }
    public string[] ListOfKnownDatabases(DatabaseProperties properties) {
        // This always returns an empty array, never null.
        return new string[] { };
    }
}
