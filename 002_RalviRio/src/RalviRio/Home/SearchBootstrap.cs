namespace RalviRio.Home
{
    /// <summary>
    /// Start-up of the search components. The search of this build needs no set-up before the
    /// archive is open, so there is nothing to do.
    /// </summary>
    internal static class SearchBootstrap
    {
        public static void Initialize()
        {
        }
    }
}
