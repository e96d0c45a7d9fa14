// Stand-in for the archive server's interface: the scheduled jobs (admin tools, Jobs).
using RalviRio.Common.Types;

namespace RalviRio.Common.Interfaces
{
    public partial interface IServerInterface
    {
        ScheduledJob[] JobList();

        /// <summary>
        /// Keeps a new job (JobID 0) or replaces the one of its JobID; returns the JobID.
        /// </summary>
        long JobSave(ScheduledJob job);

        void JobDelete(long[] jobIDs);
    }
}
