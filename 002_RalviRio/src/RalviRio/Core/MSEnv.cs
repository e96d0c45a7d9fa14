using System;
using System.IO;
using System.Reflection;

namespace RalviRio.Core
{
    /// <summary>
    /// Facts of the running program: its file, folder and version, and the website environment.
    /// </summary>
    internal static class MSEnv
    {
        public static string AppFileName { get; private set; }

        public static string AppDir { get; private set; }

        public static string AppVersion { get; private set; }

        /// <summary>
        /// The website environment ("env" argument, else the environment variable), or null.
        /// </summary>
        public static string WebsiteEnvironment { get; private set; }

        public static void Initialize()
        {
            Assembly entry = Assembly.GetEntryAssembly() ?? typeof(MSEnv).Assembly;
            AppFileName = entry.Location;
            AppDir = Path.GetDirectoryName(AppFileName);
            AppVersion = entry.GetName().Version.ToString();
        }

        public static void InitializeWebsiteEnvironment(string environment, string environmentVariable)
        {
            WebsiteEnvironment = environment ?? Environment.GetEnvironmentVariable(environmentVariable);
        }
    }
}
