// Stand-in for the archive server's profile status: how the last run of a profile went.
using System;

namespace RalviRio.Common.Types
{
    [Serializable]
    public class ProfileStatus
    {
        public long ProfileID { get; set; }

        public MSBinaryString RunningWorkerID { get; set; }

        public DateTime? LastRun { get; set; }

        public string LastResult { get; set; }
    }
}
