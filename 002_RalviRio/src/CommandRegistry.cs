/// <summary>
/// Registers the console commands of the command-line client.
/// </summary>
internal static class CommandRegistry
{
    public static void Initialize()
    {
        DebugUiCommands.Initialize();
    }
}
