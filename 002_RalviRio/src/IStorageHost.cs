/*
 * Describes a storage location: its unique id, full path, key manager and database properties,
 * plus a legacy master key and folder list.
 */
using System.Collections.Generic;

internal interface IStorageHost
{
    string UniqueID { get; }

    string FullPath { get; }


    KeyManager KeyManagement { get; }


    string GetLegacyMasterKey();

    Dictionary<long, string> GetLegacyFolderList();

    DatabaseProperties Properties { get; }

}
