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
    }
}
