namespace RalviRio.Client.Profiles
{
    /// <summary>
    /// Archives Microsoft Outlook: the messages of an Outlook profile, or of PST files where
    /// OutlookProfile is "\".
    /// </summary>
    internal sealed class OutlookImportProfile : ConnectorImportProfile
    {
        public OutlookImportProfile(ProfileContext context)
            : base(context, new OutlookConnector())
        {
        }

        public string OutlookProfile
        {
            get
            {
                string value;
                Settings.TryGetValue("OutlookProfile", out value);
                return value;
            }
            set { Settings["OutlookProfile"] = value; }
        }
    }
}
