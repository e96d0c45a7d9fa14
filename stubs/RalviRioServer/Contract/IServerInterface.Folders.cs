// Stand-in for the archive server's interface: archive folders. A folder's full name is its path
// from the archive root, the parts joined by "/" (each part encoded with PathHelper.EncodePart).
using System;
using RalviRio.Common.Types;

namespace RalviRio.Common.Interfaces
{
    public partial interface IServerInterface
    {
        bool FolderExists(string fullName);

        /// <summary>
        /// Creates the folder; its parent must exist.
        /// </summary>
        void FolderCreate(string fullName);

        /// <summary>
        /// Moves or renames the folder with its subfolders; an archive root is renamed.
        /// </summary>
        void FolderMove(Guid terminalID, string fromFullName, string toFullName);

        /// <summary>
        /// Deletes the folder with its subfolders and messages.
        /// </summary>
        void FolderDelete(Guid terminalID, string fullName);

        RenameWarning ArchiveGetRenameWarnings(string fromFullName, string toFullName);
    }
}
