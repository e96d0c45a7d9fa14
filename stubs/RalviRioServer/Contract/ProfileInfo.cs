// Stand-in for the archive server's stored profile: one row of the PROFILES table.
using System;

namespace RalviRio.Common.Types
{
    [Serializable]
    public class ProfileInfo
    {
        public long ProfileID { get; set; }

        public string Owner { get; set; }

        /// <summary>
        /// 'I' for an archive (import) profile, 'E' for an export/backup profile.
        /// </summary>
        public char Type { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// The name of the connector the profile uses.
        /// </summary>
        public string Connector { get; set; }

        /// <summary>
        /// The connector's settings as the client writes them; the server keeps them as they are.
        /// </summary>
        public string Settings { get; set; }

        public bool RunOnServerSide { get; set; }

        public bool Automatic { get; set; }

        public DateTime? LastRun { get; set; }

        public string LastResult { get; set; }
    }
}
