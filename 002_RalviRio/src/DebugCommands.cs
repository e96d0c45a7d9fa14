/*
 * Registers four debug console commands by name; three open diagnostic windows and ignore their
 * arguments, and the fourth prepares default sent-items folders in the current session and shows
 * them on an Archive page.
 */
using System.Windows.Forms;

using RalviRio.Common.DebugUI;

internal static class DebugCommands
{
	//------------------------------------------------------------------------------------------
	public static void Initialize()
	{
		DebugCommandRegistry.Register("x-mailbox-ui", CmdMailboxUI);
		DebugCommandRegistry.Register("x-server-worker-ui", CmdServerWorkerUI);
		DebugCommandRegistry.Register("x-html-sanitizer-ui", CmdHtmlSanitizerUI);
		DebugCommandRegistry.Register("x-create-datev-ema-profile", CmdDebugCreateDatevProfile);
	}

	//------------------------------------------------------------------------------------------
	private static void CmdMailboxUI(ConsoleOutput console, CommandLineArguments args)
	{
		new MailboxUI().Show();
	}

	//------------------------------------------------------------------------------------------
	private static void CmdServerWorkerUI(ConsoleOutput console, CommandLineArguments args)
	{
		new ServerWorkerUI().Show();
	}

	//------------------------------------------------------------------------------------------
	private static void CmdHtmlSanitizerUI(ConsoleOutput console, CommandLineArguments args)
	{
		new HtmlSanitizerUI().Show();
	}

	//------------------------------------------------------------------------------------------
	private static void CmdDebugCreateDatevProfile(ConsoleOutput console, CommandLineArguments args)
	{
		// Needs an active ClientSession.Current and expects the first open form to be the main
		// form; the page receives the character 'I' and the prepared setup object as arguments.
		SentItemsFolderSetup provider = new SentItemsFolderSetup(new ClientSessionAdapter(ClientSession.Current));
		provider.AddDefaultSentItemsFolders();
		(Application.OpenForms[0] as RalviRio.Client.MainForm).OpenPage(PageKind.Archive, new object[] { 'I', provider });
	}
}
