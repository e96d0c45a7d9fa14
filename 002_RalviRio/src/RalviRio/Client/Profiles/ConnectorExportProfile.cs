namespace RalviRio.Client.Profiles
{
    /// <summary>
    /// An export/backup profile of a connector.
    /// </summary>
    internal sealed class ConnectorExportProfile : ExportProfile
    {
        public ConnectorExportProfile(ProfileContext context, ConnectorInstance connector)
            : base(context, connector)
        {
        }
    }
}
