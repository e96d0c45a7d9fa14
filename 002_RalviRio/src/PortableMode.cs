/// <summary>
/// Set at startup when the program runs from a portable folder: the archive then lives in
/// the Data folder beside it and nothing is written to the registry.
/// </summary>
internal static class PortableMode
{
    public static bool IsPortable { get; set; }

    public static string PortableBaseDirectory { get; set; }

    public static string PortableDataDirectory { get; set; }
}
