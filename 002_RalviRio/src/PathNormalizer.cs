using System.Globalization;

/// <summary>
/// Tidies strings read from arguments, settings and the server: trimmed, and null where nothing
/// is left.
/// </summary>
internal static class PathNormalizer
{
    public static string Normalize(string value)
    {
        if (value == null)
        {
            return null;
        }
        value = value.Trim();
        return value.Length == 0 ? null : value;
    }

    /// <summary>
    /// Null where the normalized value is null.
    /// </summary>
    public static int? ToInt32(string value)
    {
        value = Normalize(value);
        if (value == null)
        {
            return null;
        }
        return int.Parse(value, CultureInfo.InvariantCulture);
    }
}
