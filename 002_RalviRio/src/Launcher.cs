/*
 * Entry point that sets the error mode and initializes the environment, then dispatches on the
 * first argument: "gui" or "cmd" receive the remaining arguments, while no argument or any other
 * command returns exit code 1.
 */
using RalviRio;
using RalviRio.Client;
using RalviRio.Common;
using RalviRio.Client.AdminTools;
using System;
using System.Windows.Forms;

sealed class Launcher
{
	[STAThread]
	public static int Main(string[] args_)
	{
		NativeMethods.SetErrorMode(NativeMethods.ErrorModes.SEM_FAILCRITICALERRORS);
		RalviRio.Core.MSEnv.Initialize();

		if (args_.Length == 0) return 1;

		string command = args_[0];
		string[] args = new string[args_.Length - 1];
		Array.Copy(args_, 1, args, 0, args.Length);

		switch (command) {
		case "gui": return AppStartup.GuiMain(args);
		case "cmd": return CommandLineProgram.Main_(args);
		default: return 1;
		}
	}
}
