// Stand-in for the archive engine: archived messages in the MESSAGES table of the file group
// database (the archive's one message store, ID 1).
using System;
using FirebirdSql.Data.FirebirdClient;
using RalviRio.Common.Interfaces;
using RalviRio.Common.Types;

namespace RalviRio
{
    internal sealed partial class ServerSession
    {
        public const int MessageStoreID = 1;

        public MessageInfo MessageGetInfo(int messageStore, long messageID)
        {
            MessageInfo message = null;
            if (messageStore == MessageStoreID)
            {
                using (FbConnection connection = Database.OpenFileGroup())
                using (FbCommand command = Database.CreateCommand(connection, "SELECT FOLDERID, SUBJECT, SENDER, RECEIVED, OCTET_LENGTH(CONTENT) FROM MESSAGES WHERE ID = @p0", messageID))
                using (FbDataReader reader = command.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        message = new MessageInfo
                        {
                            MessageStore = messageStore,
                            MessageID = messageID,
                            Subject = reader.IsDBNull(1) ? null : reader.GetString(1),
                            Sender = reader.IsDBNull(2) ? null : reader.GetString(2),
                            Received = reader.IsDBNull(3) ? (DateTime?)null : reader.GetDateTime(3),
                            Size = reader.IsDBNull(4) ? 0 : reader.GetInt64(4)
                        };
                        long folderID = reader.GetInt64(0);
                        using (FbConnection master = Database.OpenMaster())
                            message.FolderFullName = Database.Scalar(master, "SELECT FULLNAME FROM FOLDERS WHERE ID = @p0", folderID) as string;
                    }
                }
            }
            if (message == null || message.FolderFullName == null)
                throw new ServerException("There is no message " + messageStore + ":" + messageID + ".");
            RequireAccess(message.FolderFullName);
            return message;
        }

        public long MessageStoreContent(string folderFullName, byte[] content)
        {
            throw new NotImplementedException();
        }

        public MessageInfo[] MessageList(string folderFullName)
        {
            throw new NotImplementedException();
        }

        public MessageInfo[] MessageSearch(MessageSearchCriteria criteria)
        {
            throw new NotImplementedException();
        }

        public void MessageMove(int messageStore, long[] messageIDs, string targetFolderFullName)
        {
            throw new NotImplementedException();
        }

        public byte[] MessageGetContent(int messageStore, long messageID)
        {
            throw new NotImplementedException();
        }
    }
}
