/*
 * Registers three console commands that each open a debug window. Every handler ignores the
 * console and arguments it receives and builds a new window on each call, so running a command
 * twice shows two windows.
 */
using RalviRio.Common;
using RalviRio.Common.DebugUI;

static class DebugUIRegistration
{
    public static void Initialize()
    {
        CommandRegistry.Register("x-mailbox-ui", new ConsoleCommandHandler(DoXMailboxUI));
        CommandRegistry.Register("x-server-worker-ui", new ConsoleCommandHandler(DoXServerWorkerUI));
        CommandRegistry.Register("x-html-sanitizer-ui", new ConsoleCommandHandler(DoXHtmlSanitizerUI));
    }

    private static void DoXMailboxUI(IConsoleOutput console, CommandArgs args)
    {
        new MailboxUI().Show();
    }

    private static void DoXServerWorkerUI(IConsoleOutput console, CommandArgs args)
    {
        new ServerWorkerUI().Show();
    }

    private static void DoXHtmlSanitizerUI(IConsoleOutput console, CommandArgs args)
    {
        new HtmlSanitizerUI().Show();
    }
}
