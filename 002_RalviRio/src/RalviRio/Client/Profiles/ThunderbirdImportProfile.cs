namespace RalviRio.Client.Profiles
{
    /// <summary>
    /// Archives a Thunderbird profile: one named in profiles.ini, or a profile directory.
    /// </summary>
    internal sealed class ThunderbirdImportProfile : ConnectorImportProfile
    {
        public ThunderbirdImportProfile(ProfileContext context)
            : base(context, new ThunderbirdConnector())
        {
        }

        public string ThunderbirdProfile
        {
            get
            {
                string value;
                Settings.TryGetValue("ThunderbirdProfile", out value);
                return PathNormalizer.Normalize(value);
            }
            set { Settings["ThunderbirdProfile"] = value; }
        }
    }
}
