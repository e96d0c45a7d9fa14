namespace RalviRio.Core
{
    /// <summary>
    /// Whether connectors log their connections (the environment variable RALVIRIO_CONNECTION_LOG=1, or set on).
    /// </summary>
    internal static class ConnectionLog
    {
        private static bool enabled = System.Environment.GetEnvironmentVariable("RALVIRIO_CONNECTION_LOG") == "1";

        public static bool Enabled
        {
            get { return enabled; }
            set { enabled = value; }
        }

        /// <summary>
        /// The directory connection logs go to instead of the default one (null: the default).
        /// </summary>
        public static string OverrideDirectory { get; private set; }

        public static void SetOverrideDirectory(string directory)
        {
            OverrideDirectory = directory;
        }
    }
}
