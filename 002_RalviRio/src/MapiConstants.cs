/// <summary>
/// Constants matching MAPI values; they must not change.
/// </summary>
internal static class MapiConstants
{
    public const int STORE_PUBLIC_FOLDERS = 0x4000;

    // Message state flags (PR_MESSAGE_FLAGS "it's a bit flag property"!)
    public const int MSGFLAG_READ = 0x01;
}
