/// <summary>
/// Handler for one console command, writing through the given console.
/// </summary>
internal delegate void ConsoleCommandHandler(IConsoleOutput console, CommandArgs args);
