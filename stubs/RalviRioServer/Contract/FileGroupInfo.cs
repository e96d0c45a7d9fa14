// Stand-in for the archive server's file group and search index state: what the Home edition
// checks on start (HomeApplication) before it runs upgrades, index rebuilds or maintenance.
using System;

namespace RalviRio.Common.Interfaces
{
    public enum FileGroupErrorKind
    {
        None,
        /// <summary>
        /// The key file's master key could not be opened: no or a wrong password.
        /// </summary>
        NoEncryptionKey,
        /// <summary>
        /// The file group belongs to another archive.
        /// </summary>
        Foreign,
        /// <summary>
        /// The file group database is missing or can't be opened.
        /// </summary>
        Unavailable
    }

    [Serializable]
    public class FileGroupInfo
    {
        public int FileGroupID { get; set; }

        /// <summary>
        /// Why the file group can't be used; null where it can.
        /// </summary>
        public string Error { get; set; }

        public FileGroupErrorKind ErrorKind { get; set; }

        /// <summary>
        /// Whether FileGroupUpgrade has work to do; null where the file group can't be opened.
        /// </summary>
        public bool? NeedsUpgrade { get; set; }
    }

    /// <summary>
    /// The search index of one archive (a top-level folder).
    /// </summary>
    [Serializable]
    public class IndexInfo
    {
        public string FolderFullName { get; set; }

        public int FileGroupID { get; set; }

        public bool FileExists { get; set; }

        /// <summary>
        /// The index format; 0 where there is no index file.
        /// </summary>
        public int Version { get; set; }

        /// <summary>
        /// Messages have been added or removed since the index was built.
        /// </summary>
        public bool RebuildRecommended { get; set; }

        /// <summary>
        /// The index file can't be read.
        /// </summary>
        public bool RebuildRequired { get; set; }
    }
}
