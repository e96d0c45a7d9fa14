// Stand-in for the archive server's kept result of a profile run: one row of the WORKERRESULTS
// table.
using System;

namespace RalviRio.Common.Types
{
    [Serializable]
    public class WorkerResultInfo
    {
        /// <summary>
        /// Null for a temporary export, which is not kept as a profile.
        /// </summary>
        public long? ProfileID { get; set; }

        public string ProfileName { get; set; }

        public string UserName { get; set; }

        public DateTime Started { get; set; }

        public DateTime Ended { get; set; }

        /// <summary>
        /// "Succeeded", "Cancelled" or "Failed: " and the error.
        /// </summary>
        public string Result { get; set; }

        public int MessageCount { get; set; }
    }
}
