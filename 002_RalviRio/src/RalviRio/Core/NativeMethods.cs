using System;
using System.Runtime.InteropServices;

namespace RalviRio.Core
{
    /// <summary>
    /// Windows calls of the process; where kernel32 is not there (Mono on Linux) they are
    /// skipped, and the error mode says so once.
    /// </summary>
    internal static class NativeMethods
    {
        [Flags]
        public enum ErrorMode : uint
        {
            SEM_FAILCRITICALERRORS = 0x0001,
            SEM_NOGPFAULTERRORBOX = 0x0002,
            SEM_NOOPENFILEERRORBOX = 0x8000
        }

        [DllImport("kernel32.dll", EntryPoint = "SetErrorMode")]
        private static extern ErrorMode NativeSetErrorMode(ErrorMode mode);

        [DllImport("kernel32.dll", EntryPoint = "SetDllDirectory", CharSet = CharSet.Unicode)]
        private static extern bool NativeSetDllDirectory(string path);

        private static bool IsWindows
        {
            get { return Environment.OSVersion.Platform == PlatformID.Win32NT; }
        }

        public static void SetErrorMode(ErrorMode mode)
        {
            if (IsWindows)
                NativeSetErrorMode(mode);
            else
                Console.Error.WriteLine("Note: the Windows error mode can't be set on this system.");
        }

        public static void SetDllDirectory(string path)
        {
            if (IsWindows)
                NativeSetDllDirectory(path);
        }
    }
}
