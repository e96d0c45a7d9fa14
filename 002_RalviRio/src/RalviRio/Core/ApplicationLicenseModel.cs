namespace RalviRio.Core
{
    /// <summary>
    /// Where the client's licence comes from: the server client has none of its own and reads the
    /// server's (ClientSession.ValidLicense) once logged on.
    /// </summary>
    internal static class ApplicationLicenseModel
    {
        public static bool LicenseFromServer { get; private set; }

        public static void Initialize()
        {
            LicenseFromServer = true;
        }
    }
}
