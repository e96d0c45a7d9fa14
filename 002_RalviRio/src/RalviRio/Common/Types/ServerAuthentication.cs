namespace RalviRio.Common.Types
{
    public static class ServerAuthentication
    {
        public enum AuthenticationMode
        {
            Standard = 0,
            Windows = 1
        }
    }

    /// <summary>
    /// The logon kind kept in the client's registry settings.
    /// </summary>
    public enum AuthType
    {
        Standard = 0,
        Windows = 1
    }
}
