/*
 * Checks whether the system can pin to the task bar and, when asked to configure pinning, only
 * writes a note to standard error in either case.
 */
using System;

/// <summary>
/// Pins the program to the Windows task bar; not there on other systems.
/// </summary>
internal static class TaskBarPinning
{
    public const string Client = "zaldatix.RalviRio.Client";

    public static bool IsAvailable
    {
        // True only on the Windows NT platform with a major version of 6 or higher.
        get { return Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version.Major >= 6; }
    }

    public static void ConfigureApplicationTaskBarPinning(string appId, string displayName, string executablePath, string relaunchCommand)
    {
        if (!IsAvailable)
        {
            Console.Error.WriteLine("Note: task bar pinning is not there on this system.");
            return;
        }
        Console.Error.WriteLine("Note: task bar pinning of " + displayName + " is not done: the Windows shell call is not built in.");
    }
}
