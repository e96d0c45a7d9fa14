namespace RalviRio.Core
{
    /// <summary>
    /// Whether connectors log their connections (the environment variable RALVIRIO_CONNECTION_LOG=1).
    /// </summary>
    internal static class ConnectionLog
    {
        public static bool Enabled
        {
            get { return System.Environment.GetEnvironmentVariable("RALVIRIO_CONNECTION_LOG") == "1"; }
        }
    }
}
