/// <summary>
/// Abstracts the console that command handlers write to, clear, toggle verbosity on, and run
/// workers or terminal-bound actions through.
/// </summary>
internal interface ConsoleHost
{
    void Clear();

    void WriteLine(string line);

    void WriteLine(string line, params object[] args);

    void RunWorker(AsyncWorker worker, long? profileID);

    object RunWithTerminal(TerminalAction method);

    bool Verbose { get; set; }

}
