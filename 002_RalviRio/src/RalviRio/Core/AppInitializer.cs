/*
 * Registers one handler that sends every unhandled exception of the process to ErrorLogger.
 */
using System;

namespace RalviRio.Core
{
    /// <summary>
    /// Process-wide start-up: unhandled exceptions go to the error log.
    /// </summary>
    internal static class AppInitializer
    {
        private static bool initialized;

        public static void Initialize()
        {
            // Without this check a second call would add a second handler and log each exception
            // twice.
            if (initialized)
                return;
            initialized = true;
            AppDomain.CurrentDomain.UnhandledException += delegate (object sender, UnhandledExceptionEventArgs e)
            {
                ErrorLogger.Exception("Unhandled", e.ExceptionObject as Exception ?? new Exception(Convert.ToString(e.ExceptionObject)));
            };
        }
    }
}
