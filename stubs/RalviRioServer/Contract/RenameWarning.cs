// Stand-in for the archive server's warnings about renaming an archive.
using System;

namespace RalviRio.Common.Types
{
    [Flags]
    public enum RenameWarning
    {
        None = 0,

        /// <summary>
        /// An archive of the new name exists: the two are merged.
        /// </summary>
        TargetExists = 1,

        /// <summary>
        /// The archive is a user's own: the user no longer finds it under the user name.
        /// </summary>
        ArchiveOfUser = 2
    }
}
