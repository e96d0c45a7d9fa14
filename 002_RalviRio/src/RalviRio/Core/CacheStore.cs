using System;
using System.IO;

namespace RalviRio.Core
{
    /// <summary>
    /// Files the client fetches to show them (message content, attachments), kept in a folder of
    /// its own under the temporary folder until DeleteAll.
    /// </summary>
    public sealed class CacheStore
    {
        public CacheStore()
        {
            Directory = Path.Combine(Path.GetTempPath(), "RalviRio", "Cache", Guid.NewGuid().ToString("N"));
            System.IO.Directory.CreateDirectory(Directory);
        }

        public string Directory { get; private set; }

        public void DeleteAll()
        {
            if (System.IO.Directory.Exists(Directory))
                System.IO.Directory.Delete(Directory, true);
        }
    }
}
