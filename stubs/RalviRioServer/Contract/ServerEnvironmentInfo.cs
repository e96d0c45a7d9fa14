// Stand-in for the archive server's description of itself, sent to the client at logon.
using System;

namespace RalviRio.Common.Types
{
    [Serializable]
    public class ServerEnvironmentInfo
    {
        public ProductType ProductType { get; set; }

        /// <summary>
        /// Null where the server is no cloud instance.
        /// </summary>
        public string CloudInstanceID { get; set; }

        public AuditLogType AuditLogType { get; set; }
    }
}
