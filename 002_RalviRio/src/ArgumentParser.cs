/// <summary>
/// Reads a command line held as one string, such as a scheduled job's (CommandLineTools).
/// </summary>
internal static class ArgumentParser
{
    /// <summary>
    /// The value of the named parameter ("--id=4", "-id 4"), or null where the command line has
    /// none.
    /// </summary>
    public static string ExtractParameterValue(string commandLine, string name)
    {
        return new ArgumentParser2(RalviRio.CommandLineTools.Split(commandLine))[name];
    }
}
