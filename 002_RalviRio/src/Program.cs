/*
 * Entry point that sets the process error mode and environment, then dispatches on the first
 * argument, "gui" or "cmd", passing the rest; no argument or any other mode returns 1.
 */
using System;

internal sealed class Program
{
	//------------------------------------------------------------------------------------------
	[STAThread]
	public static int Main(string[] args_)
	{
		ErrorModeNative.SetErrorMode(ErrorModeNative.ErrorModeFlags.SEM_FAILCRITICALERRORS);
		RalviRio.Core.MSEnv.Initialize();

		if (args_.Length == 0)
		{
			return 1;
		}

		string mode = args_[0];
		string[] remainingArgs = new string[args_.Length - 1];
		Array.Copy(args_, 1, remainingArgs, 0, remainingArgs.Length);

		switch (mode)
		{
			case "gui": return GuiHost.GuiMain(remainingArgs);
			case "cmd": return CommandLineHost.Main_(remainingArgs);
			default: return 1;
		}
	}
}
