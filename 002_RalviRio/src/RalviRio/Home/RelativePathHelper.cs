namespace RalviRio.Home
{
    internal static class RelativePathHelper
    {
        /// <summary>
        /// The folder, relative to a file group's Content folder, that held a content file in the
        /// nested archive layout: one folder per thousand content IDs, e.g. 42 gives "0\" and
        /// 12345 gives "12\".
        /// </summary>
        public static string GenerateRelativePath(long contentID)
        {
            return (contentID / 1000).ToString() + "\\";
        }
    }
}
