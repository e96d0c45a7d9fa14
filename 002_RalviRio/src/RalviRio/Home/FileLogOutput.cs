using System;
using System.IO;

namespace RalviRio.Home
{
    /// <summary>
    /// An error log output that appends to a dated log file in a directory.
    /// </summary>
    internal sealed class FileLogOutput : StreamWriter
    {
        public FileLogOutput(string directory)
            : base(Path.Combine(directory, "RalviRio Home " + DateTime.Now.ToString("yyyy-MM-dd") + ".log"), true)
        {
            AutoFlush = true;
        }
    }
}
