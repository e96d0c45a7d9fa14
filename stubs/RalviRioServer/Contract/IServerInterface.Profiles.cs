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
    }
}
