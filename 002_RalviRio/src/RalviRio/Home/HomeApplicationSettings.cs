using RalviRio.Common;

namespace RalviRio.Home
{
    /// <summary>
    /// Settings of the Home edition kept in the archive's global properties.
    /// </summary>
    internal sealed class HomeApplicationSettings
    {
        private readonly GlobalProperties properties;

        public HomeApplicationSettings(GlobalProperties properties)
        {
            this.properties = properties;
        }

        /// <summary>
        /// The program version that last ran on this archive (null: none yet).
        /// </summary>
        public string LastKnownMSVersion
        {
            get { return properties.ReadString("LastKnownMSVersion"); }
            set { properties.WriteString("LastKnownMSVersion", value); }
        }
    }
}
