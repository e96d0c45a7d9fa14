// Stand-in for the archive server's interface: the archive and export/backup profiles and their
// runs on the server.
using RalviRio.Common.Types;

namespace RalviRio.Common.Interfaces
{
    public partial interface IServerInterface
    {
        /// <summary>
        /// The owner's profiles of the type ('I' archive, 'E' export/backup).
        /// </summary>
        ProfileInfoList ProfileList(string owner, char type);

        /// <summary>
        /// Starts the profile on the server and returns the ID of its worker at once.
        /// </summary>
        MSBinaryString ServerWorkerRunProfile(long profileID, bool reserved, bool log);

        /// <summary>
        /// Stores the profile, a new one (ProfileID 0) under a new ID; returns its ID.
        /// </summary>
        long ProfileSave(ProfileInfo profile);

        void ProfileDelete(long profileID);

        /// <summary>
        /// Keeps the result of a run (ProfileID null for a temporary export); it becomes its
        /// profile's last result.
        /// </summary>
        void WorkerResultAdd(WorkerResultInfo result);

        /// <summary>
        /// The kept results of the runs, newest first: all for an administrator, else the user's.
        /// </summary>
        WorkerResultInfo[] WorkerResultList();
    }
}
