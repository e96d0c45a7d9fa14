/*
 * Each message becomes one timestamped line. It is appended to the log file and copied to the one
 * extra writer, if set, and a lock keeps lines from different threads whole.
 */
using System;
using System.IO;

namespace RalviRio.Core
{
    /// <summary>
    /// Appends errors and notes to RalviRio.log in the user's local application data, and to any
    /// output added.
    /// </summary>
    internal static class ErrorLogger
    {
        private static readonly object sync = new object();
        private static TextWriter extraOutput;

        public static string LogFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "RalviRio", "RalviRio.log");

        public static void AddOutput(TextWriter output)
        {
            // A later call replaces the earlier writer; only one extra output is kept.
            extraOutput = output;
        }

        public static void Info(string text)
        {
            Write("INFO " + text);
        }

        public static void Exception(Exception ex)
        {
            Write("ERROR " + ex);
        }

        public static void Exception(string where, Exception ex)
        {
            Write("ERROR " + where + ": " + ex);
        }

        private static void Write(string text)
        {
            string line = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss ") + text + Environment.NewLine;
            lock (sync)
            {
                // Only IOException is swallowed, so a locked log file loses the line but the extra
                // output still gets it. Other exceptions, such as UnauthorizedAccessException,
                // reach the caller.
                try
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(LogFile));
                    File.AppendAllText(LogFile, line);
                }
                catch (IOException)
                {
                }
                if (extraOutput != null)
                    extraOutput.Write(line);
            }
        }
    }
}
