namespace RalviRio.Home
{
    /// <summary>
    /// Start-up of the report components. The reports of this build need no set-up before the
    /// archive is open, so there is nothing to do.
    /// </summary>
    internal static class ReportBootstrap
    {
        public static void Initialize()
        {
        }
    }
}
