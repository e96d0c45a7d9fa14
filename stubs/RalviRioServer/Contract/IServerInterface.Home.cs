// Stand-in for the archive server's interface: the file group, search index, maintenance and
// setting calls that the Home edition makes on start (HomeApplication, HomeFirstRunConfigDialog).
using System;

namespace RalviRio.Common.Interfaces
{
    public partial interface IServerInterface
    {
        FileGroupInfo[] FileGroupList(bool reserved);

        /// <summary>
        /// Brings the file group's database to the current schema.
        /// </summary>
        void FileGroupUpgrade(Guid terminalID, int fileGroupID);

        /// <summary>
        /// One search index per archive the user sees.
        /// </summary>
        IndexInfo[] IndexList();

        void IndexRebuild(Guid terminalID, string folderFullName, int fileGroupID);

        /// <summary>
        /// Validates the file group database and mends what the database engine can mend.
        /// </summary>
        void StoreRepairDatabase(Guid terminalID, int fileGroupID);

        /// <summary>
        /// Writes the file group's recovery record: the folder names of the messages it holds.
        /// </summary>
        void StoreRecreateRecoveryRecord(Guid terminalID, int fileGroupID);

        /// <summary>
        /// Gives messages whose folder is missing from the master database a folder again, named
        /// from the recovery record.
        /// </summary>
        void StoreRecoverHome(Guid terminalID, byte[] masterKeyPassword);

        /// <summary>
        /// The automatic update check setting; null where it has never been set.
        /// </summary>
        bool? UpdateCheckGetEnabled();

        void UpdateCheckSetEnabled(bool enabled);

        /// <summary>
        /// Whether a newer version is available.
        /// </summary>
        bool ServerCheckForUpdates();

        bool TelemetryGetEnabled();

        void TelemetrySetEnabled(bool enabled);
    }
}
