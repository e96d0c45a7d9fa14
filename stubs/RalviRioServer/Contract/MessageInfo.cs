// Stand-in for the archive server's description of an archived message.
using System;

namespace RalviRio.Common.Types
{
    [Serializable]
    public class MessageInfo
    {
        public int MessageStore { get; set; }

        public long MessageID { get; set; }

        public string FolderFullName { get; set; }

        public string Subject { get; set; }

        public string Sender { get; set; }

        public DateTime? Received { get; set; }

        public long Size { get; set; }
    }
}
