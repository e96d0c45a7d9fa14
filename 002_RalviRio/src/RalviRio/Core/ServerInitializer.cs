using System.Net;

namespace RalviRio.Core
{
    /// <summary>
    /// Sets up the components shared with the server before the first connection.
    /// </summary>
    internal static class ServerInitializer
    {
        public static bool CloudServer { get; private set; }

        /// <summary>
        /// For programs that are no cloud server: TLS 1.2 for HTTPS connections.
        /// </summary>
        public static void Initialize_NoCloudServer()
        {
            CloudServer = false;
            ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12;
        }
    }
}
