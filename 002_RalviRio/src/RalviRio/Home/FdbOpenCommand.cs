using System;
using System.IO;

namespace RalviRio.Home
{
    /// <summary>
    /// "/openfdb FILE", the start for an archive database file opened from the shell: the
    /// file's directory becomes the archive to use, and the program starts again on it.
    /// </summary>
    internal static class FdbOpenCommand
    {
        public static void Run(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                throw new ArgumentException("No database file was given.", nameof(fileName));
            }
            HomeApplication.WriteDataDirectoryToRegistry(Path.GetDirectoryName(Path.GetFullPath(fileName)));
            GuiApp.Restart = true;
            GuiApp.RestartArguments = "";
        }
    }
}
