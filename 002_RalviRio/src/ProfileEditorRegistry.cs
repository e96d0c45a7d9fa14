/*
 * Maps each profile type to the editor type that edits it. The static constructor fills the table
 * before the class is first used, and Register replaces any earlier entry for the same type.
 */
using RalviRio.Client.Profiles;

internal static class ProfileEditorRegistry
{
    public static System.Collections.Generic.Dictionary<System.Type, System.Type> Table = new System.Collections.Generic.Dictionary<System.Type, System.Type>();

    static ProfileEditorRegistry()
    {
        Register(typeof(ThunderbirdImportProfile), typeof(ThunderbirdImportProfileEditor));
    }

    private static void Register(System.Type profileType, System.Type profileEditorType)
    {
        Table[profileType] = profileEditorType;
    }
}
