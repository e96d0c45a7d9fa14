using System;
using System.Collections.Generic;

/// <summary>
/// The console commands by name; a command is found only after it has been registered.
/// </summary>
internal static class CommandLookup
{
    private static readonly Dictionary<string, UiCommandHandler> commands = new Dictionary<string, UiCommandHandler>(StringComparer.OrdinalIgnoreCase);

    public static void Register(string name, UiCommandHandler handler)
    {
        commands[name] = handler;
    }

    public static UiCommandHandler GetCommand(string name)
    {
        UiCommandHandler handler;
        if (!commands.TryGetValue(name, out handler))
            throw new ArgumentException("Unknown command '" + name + "'.", "name");
        return handler;
    }
}
