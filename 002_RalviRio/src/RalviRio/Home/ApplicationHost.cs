namespace RalviRio.Home
{
    /// <summary>
    /// The Home application's own session: the in-process one, once the archive is open.
    /// </summary>
    internal static class ApplicationHost
    {
        public static ClientSession Instance
        {
            get { return ClientSession.Current; }
        }
    }
}
