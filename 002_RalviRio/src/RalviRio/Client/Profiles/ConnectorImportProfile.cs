namespace RalviRio.Client.Profiles
{
    /// <summary>
    /// An archive profile of a connector that keeps no settings beyond its own.
    /// </summary>
    internal class ConnectorImportProfile : ArchiveProfile
    {
        public ConnectorImportProfile(ProfileContext context, ConnectorInstance connector)
            : base(context, connector, 'I')
        {
        }
    }
}
