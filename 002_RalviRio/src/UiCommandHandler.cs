/// <summary>
/// Handler for a console command, given the console host and the parsed arguments.
/// </summary>
internal delegate void UiCommandHandler(ConsoleHost console, ArgumentParser2 args);
