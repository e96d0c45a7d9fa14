/*
 * Maps three command names in CommandLookup to handlers that each create and show one debug UI:
 * the mailbox, server worker or HTML sanitizer view.
 */
using RalviRio.Common.DebugUI;

internal static class DebugUiCommands
{
    public static void Initialize()
    {
        CommandLookup.Register("x-mailbox-ui", new UiCommandHandler(DoXMailboxUI));
        CommandLookup.Register("x-server-worker-ui", new UiCommandHandler(DoXServerWorkerUI));
        CommandLookup.Register("x-html-sanitizer-ui", new UiCommandHandler(DoXHtmlSanitizerUI));
    }

    /// <summary>
    /// The handlers ignore the console and arguments, and each call shows a new UI instance.
    /// </summary>
    private static void DoXMailboxUI(ConsoleHost console, ArgumentParser2 args)
    {
        new MailboxUI().Show();
    }

    private static void DoXServerWorkerUI(ConsoleHost console, ArgumentParser2 args)
    {
        new ServerWorkerUI().Show();
    }

    private static void DoXHtmlSanitizerUI(ConsoleHost console, ArgumentParser2 args)
    {
        new HtmlSanitizerUI().Show();
    }
}
