/// <summary>
/// Holds dotted key names for a file group's security key and identity.
/// </summary>
internal static class FileGroupConstants
{
    public const string FileGroupSecurityKey = "fileGroup.securityKey";
    public const string FileGroupIdentity = "fileGroup.identity";
}
