using System;
using System.Linq;

namespace RalviRio.Common
{
    /// <summary>
    /// Archive folder paths: the parts of a folder's full name joined by "/", each part encoded so
    /// that a "/" typed in a name stays part of that name.
    /// </summary>
    internal static class PathHelper
    {
        public static string EncodePart(string part)
        {
            return part.Replace("%", "%25").Replace("/", "%2F");
        }

        public static string DecodePart(string part)
        {
            return part.Replace("%2F", "/").Replace("%25", "%");
        }

        public static string[] ToPath(string fullName)
        {
            return fullName.Split('/').Select(DecodePart).ToArray();
        }

        public static string FromPath(string[] parts)
        {
            return string.Join("/", parts.Select(EncodePart));
        }
    }
}
