// Stand-in for the archive server's interface: archived messages.
using RalviRio.Common.Types;

namespace RalviRio.Common.Interfaces
{
    public partial interface IServerInterface
    {
        /// <summary>
        /// The message of that ID in the message store (file group) of that ID.
        /// </summary>
        MessageInfo MessageGetInfo(int messageStore, long messageID);

        /// <summary>
        /// Stores a message (its raw MIME bytes) in the folder, which the user must be allowed to
        /// write; subject, sender and date are taken from its headers. Returns its ID.
        /// </summary>
        long MessageStoreContent(string folderFullName, byte[] content);

        /// <summary>
        /// The messages of the folder (without its subfolders).
        /// </summary>
        MessageInfo[] MessageList(string folderFullName);

        /// <summary>
        /// The messages that the criteria find within the folders that the user may read.
        /// </summary>
        MessageInfo[] MessageSearch(MessageSearchCriteria criteria);

        /// <summary>
        /// Moves the messages to the folder, which the user must be allowed to write.
        /// </summary>
        void MessageMove(int messageStore, long[] messageIDs, string targetFolderFullName);

        /// <summary>
        /// The raw MIME bytes of the message.
        /// </summary>
        byte[] MessageGetContent(int messageStore, long messageID);
    }
}
