/*
 * Entry point that chooses a mode from the first argument: "gui" or "cmd" gets the remaining
 * arguments, while no argument or an unknown one exits with code 1.
 */
using System;
using RalviRio.Core;

sealed class Program2
{
    [STAThread]
    public static int Main(string[] args_)
    {
        NativeMethods.SetErrorMode(NativeMethods.ErrorMode.SEM_FAILCRITICALERRORS);
        MSEnv.Initialize();

        if (args_.Length == 0)
            return 1;

        string subcommand = args_[0];
        // Drops the subcommand, so ["cmd","x"] gives ["x"] and a lone subcommand gives an empty
        // array.
        string[] subargs = new string[args_.Length - 1];
        Array.Copy(args_, 1, subargs, 0, subargs.Length);

        switch (subcommand)
        {
            case "gui":
                return GuiApp.GuiMain(subargs);
            case "cmd":
                return Program3.Main_(subargs);
            default:
                return 1;
        }
    }
}
