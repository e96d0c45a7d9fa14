using System;

namespace RalviRio.Core
{
    internal static class CollectionHelper
    {
        /// <summary>
        /// True where value equals one of the values.
        /// </summary>
        public static bool In<T>(T value, params T[] values)
        {
            return Array.IndexOf(values, value) != -1;
        }

        /// <summary>
        /// True where all bits of flag are set in value.
        /// </summary>
        public static bool IsSet<T>(T value, T flag) where T : Enum
        {
            return value.HasFlag(flag);
        }
    }
}
